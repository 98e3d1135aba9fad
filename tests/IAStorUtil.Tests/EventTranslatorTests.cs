/*
 * Tests EventTranslator by feeding it successive snapshots and recording each disk, volume and
 * cache event as its type followed by a name, plus the last comprehensive event. The first
 * snapshot given to a translator built with null only sets the baseline and raises nothing. Each
 * later snapshot is compared with the previous one. Snapshot builds variants of the sample with
 * chosen disks, a chosen state for the first volume, a second volume and two caches.
 */
using System.Collections.Generic;
using System.Linq;
using IAStorUtil.Events;
using Xunit;

namespace IAStorUtil.Tests
{
    public class EventTranslatorTests
    {
        /// <summary>
        /// Events are kept in the order they are raised, so the assertions also pin down the order
        /// in which EventTranslator raises them.
        /// </summary>
        private readonly List<string> mEvents = new List<string>();
        /// <summary>
        /// Holds only the latest comprehensive event, and stays null until a translation produces
        /// one.
        /// </summary>
        private ComprehensiveEventArgs mComprehensive;

        private EventTranslator Subscribe(EventTranslator translator)
        {
            translator.DiskHandler += (s, e) => mEvents.Add(e.EventType + " " + e.Disk.SerialNo);
            translator.VolumeHandler += (s, e) => mEvents.Add(e.EventType + " " + e.Volume.VolumeName);
            translator.NvcHandler += (s, e) => mEvents.Add(e.EventType + " " + e.Nvc.SerialNo);
            translator.ComprehensiveHandler += (s, e) => mComprehensive = e;
            return translator;
        }

        /// <summary>
        /// Each call starts from a fresh Sample.Create, so snapshots share no tables except disks
        /// passed in. The Data volume (Id 2) and the caches C1 and C2 are identical in every
        /// snapshot unless a test changes them.
        /// </summary>
        private static SystemData Snapshot(VolumeState state, params DiskTable[] disks)
        {
            SystemData data = Sample.Create();
            data.Disks.Clear();
            foreach (DiskTable disk in disks)
            {
                data.Disks.Add(disk);
            }
            data.Volumes[0].State = state;
            data.Volumes.Add(new VolumeTable { Id = 2, ArrayId = 1, RaidLevelId = 1, VolumeName = "Data" });
            data.Nvcs.Add(new NVCacheTable { Id = 1, SerialNo = "C1", NvcacheMode = NVCacheMode.NVCacheModeSafe });
            data.Nvcs.Add(new NVCacheTable { Id = 2, SerialNo = "C2", NvcacheMode = NVCacheMode.NVCacheModeSafe });
            return data;
        }

        [Fact]
        public void SuccessiveSnapshotsGiveDiskVolumeAndCacheEvents()
        {
            EventTranslator translator = Subscribe(new EventTranslator(null));
            translator.TranslateEvent(null, new StorageEventArgs(Snapshot(VolumeState.Normal, Sample.Disk(1, 1, "SN-A"), Sample.Disk(2, 2, "SN-B"))));
            Assert.Empty(mEvents);
            Assert.Null(mComprehensive);

            DiskTable failed = Sample.Disk(2, 2, "SN-B");
            failed.State = DiskState.Failed;
            // Disk 1 is gone, disk 3 is new and disk 2 is now failed. The events come as added,
            // failed, removed, then the volume's rebuild start, with severity Error and three disk
            // events counted.
            translator.TranslateEvent(null, new StorageEventArgs(Snapshot(VolumeState.Rebuilding, Sample.Disk(3, 3, "SN-C"), failed)));
            Assert.Equal(new[] { "DiskAdded SN-C", "DiskFailed SN-B", "DiskRemoved SN-A", "VolumeRebuildStarted Volume_0000" }, mEvents);
            Assert.Equal(EventSeverity.Error, mComprehensive.Severity);
            Assert.Equal(3, mComprehensive.DiskEvents.Count);

            mEvents.Clear();
            SystemData later = Snapshot(VolumeState.Normal, Sample.Disk(3, 3, "SN-C"), failed);
            // Removing the Data volume gives VolumeNotPresent. C1 turning Failing gives NvcFailing
            // and C2 switching to Performance gives NvcMaximized, with overall severity Warning.
            later.Volumes.RemoveAt(1);
            later.Nvcs[0].CacheHealth = NVCacheHealth.Failing;
            later.Nvcs[1].NvcacheMode = NVCacheMode.NVCacheModePerformance;
            translator.TranslateEvent(null, new StorageEventArgs(later));
            Assert.Equal(new[] { "VolumeRebuildComplete Volume_0000", "VolumeNotPresent Data", "NvcFailing C1", "NvcMaximized C2" }, mEvents);
            Assert.Equal(EventSeverity.Warning, mComprehensive.Severity);
            Assert.Equal(2, mComprehensive.NvcEvents.Count);
        }

        [Fact]
        public void VolumeStatusDecidesWhetherAnOperationCompleted()
        {
            SystemData before = Snapshot(VolumeState.Rebuilding);
            EventTranslator translator = Subscribe(new EventTranslator(before));
            // Rebuilding followed by Degraded reports VolumeDegraded, not a completed rebuild;
            // returning to Normal in the first test gave VolumeRebuildComplete.
            translator.TranslateEvent(null, new StorageEventArgs(Snapshot(VolumeState.Degraded)));
            Assert.Equal(new[] { "VolumeDegraded Volume_0000" }, mEvents);

            mEvents.Clear();
            translator.TranslateEvent(null, new StorageEventArgs(Snapshot(VolumeState.RecoveryInUseMasterFailed)));
            Assert.Equal(new[] { "VolumeMasterDiskFailed Volume_0000" }, mEvents);
            Assert.Equal(EventSeverity.Error, mComprehensive.Severity);
        }
    }
}
