/*
 * Checks that each table converter returns the expected English text for the Sample snapshot. It
 * then changes single fields to push the converters into their other branches: a size in TB, a
 * strip size outside the enum, progress and degraded texts, disk roles on a recovery volume, and a
 * cache changing mode. Sample.English is the culture passed to the formatting converters, and the
 * expected strings assume its group separator and texts.
 */
using IAStorCommon;
using IAStorUtil.TableConverters;
using Xunit;

namespace IAStorUtil.Tests
{
    public class DisplayConversionTests
    {
        [Fact]
        public void EachConverterGivesItsText()
        {
            SystemData data = Sample.Create();
            ArrayTable array = data.Arrays[0];
            DiskTable disk = data.Disks[0];
            VolumeTable volume = data.Volumes[0];
            // The Safe cache mode is expected to display as "Acceleration mode: Enhanced".
            NVCacheTable nvc = new NVCacheTable { NvcacheMode = NVCacheMode.NVCacheModeSafe, CacheSize = 20000 };

            Assert.Equal("Idle", ArrayTableConverters.GetArrayStatus(array, Sample.English));
            // For example, 476,940 MB / 1024 is about 465.8, and the GB text shows 466, so whole
            // gigabytes are rounded, not truncated; 238,470 MB likewise gives 233 GB.
            Assert.Equal("476,940 MB", ArrayTableConverters.GetDisplayTotalSizeMB(array, Sample.English));
            Assert.Equal("466 GB", ArrayTableConverters.GetDisplayTotalSize(array, Sample.English));
            Assert.Equal("0 MB", ArrayTableConverters.GetDisplayFreeSizeMB(array, Sample.English));
            Assert.Equal("0 GB", ArrayTableConverters.GetDisplayFreeSize(array, Sample.English));
            Assert.Equal("Write through", ArrayTableConverters.GetWriteCacheDisplay(array, Sample.English));
            Assert.Equal("No", ArrayTableConverters.GetEncryptionDisplay(array, Sample.English));
            Assert.Equal(2, ArrayTableConverters.GetArrayDisksNumber(data, array));
            Assert.Equal(1, ArrayTableConverters.GetArrayVolumesNumber(data, array));

            Assert.Equal("Disk on port 0", DiskTableConverters.GetDiskName(data, disk, Sample.English));
            Assert.Equal("Internal", DiskTableConverters.GetDiskLocation(data, disk));
            Assert.Equal("No", DiskTableConverters.GetSystemDiskDisplay(disk));
            Assert.Equal("Yes", DiskTableConverters.GetDiskNcqDisplay(disk));
            Assert.Equal("512 bytes", DiskTableConverters.GetPhysSectorSizeDisplay(disk, Sample.English));
            Assert.Equal("512 bytes", DiskTableConverters.GetLogSectorSizeDisplay(disk, Sample.English));
            Assert.Equal("476,940 MB", DiskTableConverters.GetDisplaySizeMB(disk, Sample.English));
            Assert.Equal("466 GB", DiskTableConverters.GetDisplaySize(disk, Sample.English));
            Assert.Equal("Normal", DiskTableConverters.GetDiskStatusDisplay(disk));
            Assert.Equal("Hard disk drive", DiskTableConverters.GetDiskTypeDisplay(disk));
            // Usage depends on the snapshot as well as the disk, which is why data is passed; the
            // second test shows this same disk becoming Master disk.
            Assert.Equal("Array member", DiskTableConverters.GetDiskUsageDisplay(data, disk));
            Assert.Equal("No", DiskTableConverters.GetDiskEncryptionStateDisplay(disk));
            Assert.Equal("No", DiskTableConverters.GetDiskPasswordProtectedStateDisplay(disk));
            Assert.Equal("Write back", DiskTableConverters.GetDiskWCDisplay(disk));
            Assert.Equal("SN-A", DiskTableConverters.GetDiskSerialNumberDisplay(disk));

            Assert.Equal("RAID 1", VolumeTableConverters.GetVolumeRaidLevel(data, volume, Sample.English));
            Assert.Equal("238,470 MB", VolumeTableConverters.GetDisplayTotalSizeMB(volume, Sample.English));
            Assert.Equal("233 GB", VolumeTableConverters.GetDisplaySize(volume, Sample.English));
            Assert.Equal("Normal", VolumeTableConverters.GetVolumeStatusDisplay(volume, Sample.English));
            Assert.Equal("Unknown", VolumeTableConverters.GetVolumeUsageDisplay(data, volume));
            Assert.Equal("Yes", VolumeTableConverters.GetSystemVolumeDisplay(volume));
            Assert.Equal("Yes", VolumeTableConverters.GetInitializedDisplay(volume));
            Assert.Equal("512 bytes", VolumeTableConverters.GetPhysicalSectorSizeDisplay(volume, Sample.English));
            Assert.Equal("512 bytes", VolumeTableConverters.GetLogicalSectorSizeDisplay(volume, Sample.English));
            Assert.Equal("Array_0000", VolumeTableConverters.GetParentArrayNameDisplay(data, volume, Sample.English));
            // A name containing "{1}" must come back literally, because passing it to
            // string.Format as the format would throw FormatException.
            array.ArrayName = "Array {1}";
            Assert.Equal("Array {1}", VolumeTableConverters.GetParentArrayNameDisplay(data, volume, Sample.English));
            Assert.Equal("No", VolumeTableConverters.GetVolumeEncryptionDisplay(data, volume, Sample.English));
            Assert.Equal("Write through", VolumeTableConverters.GetVolumeCacheDisplay(volume, Sample.English));
            // Size64KB is stored as 32 and doubled back to 64 KB.
            Assert.Equal("64 KB", VolumeTableConverters.GetVolumeStripSizeDisplay(volume, Sample.English));
            Assert.Equal("Update mode: Continuous", VolumeTableConverters.GetVolumeUpdateMode(volume, Sample.English));
            Assert.Equal(2, VolumeTableConverters.GetVolumeDisksNumber(data, volume));

            Assert.Equal("Acceleration mode: Enhanced", NvcacheTableConverters.GetCacheModeString(nvc, Sample.English));
            Assert.Equal("20 GB", NvcacheTableConverters.GetCacheTotalSizeGB(nvc, Sample.English));

            // The third sample port is external; the text matches the one used for disk location.
            Assert.Equal("External", PortTableConverters.GetPortLocation(data.Ports[2], Sample.English));
        }

        [Fact]
        public void ConvertersPickTheUnitProgressAndRoleBranches()
        {
            SystemData data = Sample.Create();
            DiskTable disk = data.Disks[0];
            // For example, 1,572,864 MB / 1024 = 1,536 GB, and 1,536 / 1024 = 1.5, so this size is
            // shown in TB with a fraction.
            disk.TotalMB = 1572864;
            Assert.Equal("1.5 TB", DiskTableConverters.GetDisplaySize(disk, Sample.English));

            VolumeTable volume = data.Volumes[0];
            // A value with no enum name still converts: 1024 doubled is 2048 KB, shown as 2 MB.
            volume.StripSize = (StripSize)1024;
            Assert.Equal("2 MB", VolumeTableConverters.GetVolumeStripSizeDisplay(volume, Sample.English));
            volume.State = VolumeState.Rebuilding;
            // With Rebuilding, the progress is appended after rounding, so 42.4 becomes 42.
            volume.PercentComplete = 42.4;
            Assert.Equal("Rebuilding (42% complete)", VolumeTableConverters.GetVolumeStatusDisplay(volume, Sample.English));
            // A recovery state that is degraded but in sync is shown as plain Degraded, and
            // IrrtUnknown as Unknown.
            volume.State = VolumeState.RecoveryDegradedInSync;
            Assert.Equal("Degraded", VolumeTableConverters.GetVolumeStatusDisplay(volume, Sample.English));
            volume.State = VolumeState.IrrtUnknown;
            Assert.Equal("Unknown", VolumeTableConverters.GetVolumeStatusDisplay(volume, Sample.English));

            // A recovery volume on the array makes its member disks master or recovery disks.
            data.RaidLevels[0].RaidLevel = RaidType.Irrt;
            // Once the sample volume's RAID level is Irrt, the member with MasterDisk set is
            // Master disk and the other member is Recovery disk.
            disk.MasterDisk = true;
            Assert.Equal("Master disk", DiskTableConverters.GetDiskUsageDisplay(data, disk));
            Assert.Equal("Recovery disk", DiskTableConverters.GetDiskUsageDisplay(data, data.Disks[1]));
            // Changing is shown as soon as EncryptStateChanging is set, although the encryption
            // state itself was not changed.
            disk.EncryptStateChanging = true;
            Assert.Equal("Changing", DiskTableConverters.GetDiskEncryptionStateDisplay(disk));

            // A mode between Performance and Safe shows as changing mode, with
            // ModeChangePercentComplete as the percentage, 7 here.
            NVCacheTable nvc = new NVCacheTable { NvcacheMode = NVCacheMode.NVCacheModePerformanceToSafe, ModeChangePercentComplete = 7 };
            Assert.Equal("Acceleration mode: Changing mode (7% complete)", NvcacheTableConverters.GetCacheModeString(nvc, Sample.English));
        }
    }
}
