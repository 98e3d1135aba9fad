/*
 * Exercises the data model. It covers SystemData lookups by Id and resolving a volume's
 * RaidLevelId to its RAID level. It also checks that DiskTable.Update raises PropertyChanged for
 * each changed property and for the derived Status. Finally it checks that a locked table refuses
 * its setters yet still accepts Update.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace IAStorUtil.Tests
{
    public class DataModelTests
    {
        [Fact]
        public void LookupsFindTablesAndUpdateRaisesChangesAndLockRefusesSetters()
        {
            SystemData data = new SystemData();
            data.Disks.Add(new DiskTable { Id = 3, SerialNo = "A", State = DiskState.Normal, Usage = DiskUsage.ArrayMember });
            data.RaidLevels.Add(new RaidLevelTable { Id = 5, RaidLevel = RaidType.Raid1 });
            data.Volumes.Add(new VolumeTable { Id = 7, RaidLevelId = 5, VolumeName = "Vol" });

            Assert.Equal("A", data.GetDiskById(3).SerialNo);
            Assert.Null(data.GetDiskById(4));
            Assert.True(data.ContainsDisk(3));
            Assert.False(data.ContainsVolume(3));
            VolumeTable volume = data.GetVolumeById(7);
            Assert.Equal(RaidType.Raid1, data.GetRaidLevelById(volume.RaidLevelId).RaidLevel);

            DiskTable disk = data.GetDiskById(3);
            List<string> changed = new List<string>();
            disk.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            // The table is locked before Update, and Update still applies the change, while the
            // direct setter at the end throws.
            disk.LockTable();
            disk.Update(new DiskTable { Id = 3, SerialNo = "A", State = DiskState.Failed, Usage = DiskUsage.ArrayMember });
            // Only State differs, so only State and the derived Status are raised; SerialNo and
            // Usage match and raise nothing.
            Assert.Equal(new[] { "State", "Status" }, changed);
            Assert.Equal(StorageStatus.Error, disk.Status);
            Assert.Throws<InvalidOperationException>(() => disk.SerialNo = "B");
        }

        [Fact]
        public void UpdateRaisesEachChangedPropertysOwnNameAndCopiesEncryption()
        {
            DiskTable disk = new DiskTable { TotalMB = 100 };
            List<string> changed = new List<string>();
            disk.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            // For example, TotalMB going from 100 to 200 plus both encryption fields give three
            // notifications, in that order, each named after its own property.
            disk.Update(new DiskTable { TotalMB = 200, EncryptState = DiskEncryptionState.Encrypted, EncryptStateChanging = true });
            Assert.Equal(new[] { "TotalMB", "EncryptState", "EncryptStateChanging" }, changed);
            Assert.Equal(DiskEncryptionState.Encrypted, disk.EncryptState);
            Assert.True(disk.EncryptStateChanging);

            RaidLevelTable level = new RaidLevelTable();
            changed.Clear();
            level.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            RaidLevelTable updated = new RaidLevelTable();
            updated.MigrationsSupported.Add(RaidType.Raid5);
            // An empty MigrationsSupported that gains Raid5 raises MigrationsSupported and also
            // MigrationsDiskAdd, and the list ends up with exactly that one entry.
            level.Update(updated);
            Assert.Contains("MigrationsSupported", changed);
            Assert.Contains("MigrationsDiskAdd", changed);
            Assert.Equal(RaidType.Raid5, Assert.Single(level.MigrationsSupported));
        }
    }
}
