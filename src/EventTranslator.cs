/*
 * Compares each new SystemData snapshot with the previously stored one and raises typed events for
 * the differences. TranslateEvent is the entry point. Under a lock it builds disk, volume and
 * cache event lists by diffing the new data against mData. It then fires each typed handler once
 * per event, raises one comprehensive summary, and finally stores the new snapshot as the next
 * baseline. The generate methods read mData directly, so they depend on being called inside that
 * lock after the null check.
 */
using System;
using System.Collections.Generic;
using IAStorUtil.Events;

namespace IAStorUtil
{
    /// <summary>
    /// Translate a generic Storage event into a specific event.
    /// </summary>
    public class EventTranslator
    {
        /// <summary>
        /// Event triggered for Disk Events
        /// </summary>
        public event EventHandler<DiskEventArgs> DiskHandler;

        /// <summary>
        /// Event triggered for Volume Events
        /// </summary>
        public event EventHandler<VolumeEventArgs> VolumeHandler;

        /// <summary>
        /// Event triggered for Nvc Events
        /// </summary>
        public event EventHandler<NvcEventArgs> NvcHandler;

        /// <summary>
        /// Event triggered for a Comprehensive Event
        /// </summary>
        public event EventHandler<ComprehensiveEventArgs> ComprehensiveHandler;

        /// <summary>
        /// Baseline snapshot that each incoming SystemData is diffed against. It is replaced at the
        /// end of every TranslateEvent call that carries non-null data, and it may start out null
        /// when the constructor receives null.
        /// </summary>
        SystemData mData;

        /// <summary>
        /// Serializes TranslateEvent so that diffing against mData and replacing it happen as one
        /// step. Handlers are invoked while this lock is held, so a slow handler delays the next
        /// translation.
        /// </summary>
        private readonly object mDataLock = new object();

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="data">initial system data.</param>
        public EventTranslator(SystemData data)
        {
            //mData can be null
            mData = data;
        }

        /// <summary>
        /// Leaves mData null, so the first TranslateEvent on an instance built this way only
        /// records the snapshot.
        /// </summary>
        EventTranslator()
        { }

        /// <summary>
        /// Handler for a RemoteEventListener, will compare events and send out specific events.
        /// </summary>
        /// <param name="sender">unused</param>
        /// <param name="e">StorageEventArgs containing new SystemData</param>
        public void TranslateEvent(object sender, StorageEventArgs e)
        {
            // A null snapshot is ignored, and mData is not touched. The next non-null snapshot is
            // therefore still compared against the last good baseline.
            if (e.Data == null)
                return;
            List<DiskEventArgs> diskList;
            List<VolumeEventArgs> volumeList;
            List<NvcEventArgs> nvcList;
            lock (mDataLock)
            {
            // With no baseline there is nothing to compare, so no events fire. The incoming data
            // is still stored below and becomes the baseline for the next call.
            if (mData != null)
            {            
    
                // All three lists are built before any handler runs, so the comprehensive event
                // below can carry every change from this snapshot.
                diskList = generateDiskEvent(e.Data);
                volumeList = generateVolumeEvent(e.Data);
                nvcList = generateNvcEvent(e.Data);            
                foreach (DiskEventArgs diskEvent in diskList)
                {
                    if (DiskHandler != null)
                    {
                        // Sender is passed as null rather than this translator, and each event is
                        // delivered as a separate invocation.
                        DiskHandler(null, diskEvent);
                    }
                }
                foreach (VolumeEventArgs volumeEvent in volumeList)
                {
                    if (VolumeHandler != null)
                    {
                        VolumeHandler(null, volumeEvent);
                    }
                }
                foreach (NvcEventArgs nvcEvent in nvcList)
                {
                    if (NvcHandler != null)
                    {
                        NvcHandler(null, nvcEvent);
                    }
                }
                // The summary fires only when there is at least one disk or volume event. For
                // example, a snapshot whose only change is a cache going to Failed raises
                // NvcHandler but no comprehensive event. The nvc list is still included whenever
                // the summary does fire.
                if ((volumeList.Count + diskList.Count) > 0)
                {
                    if (ComprehensiveHandler != null)
                        ComprehensiveHandler(null, createComprehensiveEvent(e.Data, diskList, volumeList, nvcList));
                }
            }

            // Stored after dispatch and also when mData was null, so the first non-null snapshot
            // becomes the baseline without raising events.
            mData = e.Data;
            }
        }

        private static ComprehensiveEventArgs createComprehensiveEvent(SystemData data, List<DiskEventArgs> diskEventList, List<VolumeEventArgs> volumeEventList, List<NvcEventArgs> nvcEventList)
        {
            // Severity starts at Info and is raised to any larger value found in the three lists,
            // compared by the enum's underlying value. With empty lists the summary reports Info.
            EventSeverity highestLevel = EventSeverity.Info;

            foreach (DiskEventArgs diskItem in diskEventList)
            {
                if (diskItem.Severity > highestLevel)
                {
                    highestLevel = diskItem.Severity;
                }
            }

            foreach (VolumeEventArgs volumeItem in volumeEventList)
            {
                if (volumeItem.Severity > highestLevel)
                {
                    highestLevel = volumeItem.Severity;
                }
            }
            foreach (NvcEventArgs nvcEventItem in nvcEventList)
            {
                if (nvcEventItem.Severity > highestLevel)
                {
                    highestLevel = nvcEventItem.Severity;
                }
            }
            // The read-only wrappers are views over the same lists that were already dispatched to
            // the individual handlers.
            return new ComprehensiveEventArgs(highestLevel, data, diskEventList.AsReadOnly(), volumeEventList.AsReadOnly(), nvcEventList.AsReadOnly());
        }


        private List<NvcEventArgs> generateNvcEvent(SystemData data)
        {
            List<NvcEventArgs> nvcList = new List<NvcEventArgs>();

            // Only caches present in both snapshots are compared. A cache that appears or
            // disappears produces no event.
            foreach (NVCacheTable nvc in data.Nvcs)
            {
                NVCacheTable oldNvc = mData.GetNvcById(nvc.Id);
                if (oldNvc != null)
                {
                    // Health and mode are checked independently, so one cache whose health and
                    // mode both changed yields up to two events, health first.
                    if (!(oldNvc.CacheHealth == nvc.CacheHealth))
                    {
                        nvcList.AddRange(addNvcHealthChange(nvc, data));
                    }
                    if (!(oldNvc.NvcacheMode == nvc.NvcacheMode))
                    {
                        nvcList.AddRange(addNvcCacheModeChangeEvent(nvc, data));
                    }
                }
            }

            return nvcList;
        }

        private static List<NvcEventArgs> addNvcHealthChange(NVCacheTable nvc, SystemData data)
        {
            List<NvcEventArgs> nvcL = new List<NvcEventArgs>();

            // Only a change into Failed or Failing is reported, and both are Warning. A change
            // back to any other health value adds nothing.
            switch (nvc.CacheHealth)
            {
                case NVCacheHealth.Failed:
                    nvcL.Add(new NvcEventArgs(EventSeverity.Warning, data, NvcEventType.NvcFailed, nvc));
                    break;
                case NVCacheHealth.Failing:
                    nvcL.Add(new NvcEventArgs(EventSeverity.Warning, data, NvcEventType.NvcFailing, nvc));
                    break;
                default:
                    break;
            }
            return nvcL;
        }

        private static List<NvcEventArgs> addNvcCacheModeChangeEvent(NVCacheTable nvc, SystemData data)
        {
            List<NvcEventArgs> nvcL = new List<NvcEventArgs>();

            // The event reflects the new mode only. A mode value not listed here produces no event
            // even though the mode changed.
            switch (nvc.NvcacheMode)
            {
                case NVCacheMode.NVCacheModeOff:
                    nvcL.Add(new NvcEventArgs(EventSeverity.Info, data, NvcEventType.NvcOff, nvc));
                    break;
                case NVCacheMode.NVCacheModeSafe:
                    nvcL.Add(new NvcEventArgs(EventSeverity.Info, data, NvcEventType.NvcEnhanced, nvc));
                    break;
                case NVCacheMode.NVCacheModePerformance:
                    nvcL.Add(new NvcEventArgs(EventSeverity.Info, data, NvcEventType.NvcMaximized, nvc));
                    break;
                case NVCacheMode.NVCacheModePerformanceToOff:
                    nvcL.Add(new NvcEventArgs(EventSeverity.Info, data, NvcEventType.NvcMaximizeToOff, nvc));
                    break;
                case NVCacheMode.NVCacheModePerformanceToSafe:
                    nvcL.Add(new NvcEventArgs(EventSeverity.Info, data, NvcEventType.NvcMaximizeToEnhanced, nvc));
                    break;
            }
            return nvcL;
        }


        private List<DiskEventArgs> generateDiskEvent(SystemData data)
        {
            List<DiskEventArgs> diskList = new List<DiskEventArgs>();
            // Disks are matched across snapshots by Id, so a disk whose Id changes appears as one
            // removal plus one addition.
            foreach (DiskTable disk in data.Disks)
            {
                DiskTable oldDisk = mData.GetDiskById(disk.Id);
                if (oldDisk != null)
                {
                    // Any state change is examined. Leaving Locked adds DiskUnlocked first, and
                    // then the new state may add a failure or SMART event. For example, Locked to
                    // Failed yields DiskUnlocked (Info) followed by DiskFailed (Error). A change
                    // to any other state adds nothing beyond the unlock.
                    if (!(oldDisk.State == disk.State))
                    {
                        if (oldDisk.State == DiskState.Locked)
                        {
                            diskList.Add(new DiskEventArgs(EventSeverity.Info, data, DiskEventType.DiskUnlocked, disk));
                        }
                        diskList.AddRange(addDiskNonNormalEventArgs(data, disk));

                    }
                }
                else
                {
                    //new disk detected disk
                    if (disk.State != DiskState.Missing)
                    {
                        // A newly seen disk is reported only if it is not Missing. Its current
                        // state may add a failure or SMART event right after DiskAdded.
                        diskList.Add(new DiskEventArgs(EventSeverity.Info, data, DiskEventType.DiskAdded, disk));
                        diskList.AddRange(addDiskNonNormalEventArgs(data, disk));
                    }
                }
            }
            // Disks in the old snapshot but absent from the new one are reported as removed,
            // unless they were already Missing. A disk that stays listed but changes to Missing
            // goes through the state-change path above, which adds no event for Missing.
            foreach (DiskTable oldDisk in mData.Disks)
            {
                if (!data.ContainsDisk(oldDisk.Id)&&(oldDisk.State != DiskState.Missing))
                {
                    diskList.Add(new DiskEventArgs(EventSeverity.Info, data, DiskEventType.DiskRemoved, oldDisk));
                }
            }

            return diskList;
        }

        private static List<DiskEventArgs> addDiskNonNormalEventArgs(SystemData data, DiskTable newDisk)
        {
            List<DiskEventArgs> diskL = new List<DiskEventArgs>();

            // Only Failed (Error) and SmartEventTriggered (Warning) produce events. Every other
            // state yields an empty list.
            if (newDisk.State == DiskState.Failed)
            {
                diskL.Add(new DiskEventArgs(EventSeverity.Error, data, DiskEventType.DiskFailed, newDisk));
            }
            else if (newDisk.State == DiskState.SmartEventTriggered)
            {
                diskL.Add(new DiskEventArgs(EventSeverity.Warning, data, DiskEventType.DiskSmart, newDisk));
            }

            return diskL;
        }


        private List<VolumeEventArgs> generateVolumeEvent(SystemData data)
        {
            List<VolumeEventArgs> volumeList = new List<VolumeEventArgs>();
            // Unlike disks, a volume seen for the first time is reported as detected whatever its
            // state. It may also get a start or health event for that state.
            foreach (VolumeTable volume in data.Volumes)
            {
                VolumeTable oldVolume = mData.GetVolumeById(volume.Id);
                if (oldVolume != null)
                {

                    if (!(oldVolume.State == volume.State))
                    {
                        // Leaving Locked adds VolumeUnlocked ahead of whatever the four-argument
                        // overload adds for the new state and status.
                        if (oldVolume.State == VolumeState.Locked)
                        {
                            
                            volumeList.Add(new VolumeEventArgs(EventSeverity.Info, data, VolumeEventType.VolumeUnlocked, volume));
                        }
                        // Passes the old State together with the new Status. Completion events
                        // depend on the new Status being Normal, not on the new State.
                        volumeList.AddRange(addVolumeEventArgs(data, volume, oldVolume.State, volume.Status));

                    }



                }
                else
                {
                    //new volume detected voluem
                    volumeList.Add(new VolumeEventArgs(EventSeverity.Info, data, VolumeEventType.VolumeDetected, volume));
                    volumeList.AddRange(addVolumeEventArgs(data, volume));
                }
            
            }
            //detect removed volumes
            foreach (VolumeTable oldVolume in mData.Volumes)
            {
                // Every volume missing from the new snapshot is reported, with no exception for
                // earlier states as the disk path has.
                if (!data.ContainsVolume(oldVolume.Id))
                {
                    volumeList.Add(new VolumeEventArgs(EventSeverity.Info, data, VolumeEventType.VolumeNotPresent, oldVolume));
                }
            }
            return volumeList;
        }

        private static List<VolumeEventArgs> addVolumeEventArgs(SystemData data, VolumeTable newVolume)
        {
            List<VolumeEventArgs> volumeL = new List<VolumeEventArgs>();
            // Two chains are tested, one for activities starting and one for unhealthy states.
            // Both test the single State value and list different values, so at most one event
            // results. A state matching neither, such as Normal, yields an empty list.
            if (newVolume.State == VolumeState.Rebuilding)
            {
                volumeL.Add(new VolumeEventArgs(EventSeverity.Info, data, VolumeEventType.VolumeRebuildStarted, newVolume));

            }
            else if (newVolume.State == VolumeState.Verifying)
            {
                volumeL.Add(new VolumeEventArgs(EventSeverity.Info, data, VolumeEventType.VolumeVerifyStarted, newVolume));
            }
            else if (newVolume.State == VolumeState.VerifyAndFixing)
            {
                volumeL.Add(new VolumeEventArgs(EventSeverity.Info, data, VolumeEventType.VolumeVerifyAndFixStarted, newVolume));
            }
            else if ((newVolume.State == VolumeState.GeneralMigration) || (newVolume.State == VolumeState.UnknownMigrationType) || (newVolume.State == VolumeState.DiskReplace) )
            {
                volumeL.Add(new VolumeEventArgs(EventSeverity.Info, data, VolumeEventType.VolumeMigrationStarted, newVolume));
            }
            else if (newVolume.State == VolumeState.Initializing)
            {
                volumeL.Add(new VolumeEventArgs(EventSeverity.Info, data, VolumeEventType.VolumeInitializeStarted, newVolume));
            }
            else if ((newVolume.State == VolumeState.ManualSyncing) || (newVolume.State == VolumeState.Syncing))
            {
                volumeL.Add(new VolumeEventArgs(EventSeverity.Info, data, VolumeEventType.VolumeSyncingStarted, newVolume));
            }
            else if ((newVolume.State == VolumeState.ManualReverseSyncing) || (newVolume.State == VolumeState.ReverseSyncing))
            {
                volumeL.Add(new VolumeEventArgs(EventSeverity.Info, data, VolumeEventType.VolumeReverseSyncStarted, newVolume));
            }
            // This second chain is not an else of the first one; it is separate because it covers
            // health states rather than activities.
            if (newVolume.State == VolumeState.Degraded)
            {
                volumeL.Add(new VolumeEventArgs(EventSeverity.Warning, data, VolumeEventType.VolumeDegraded, newVolume));
            }
            else if ((newVolume.State == VolumeState.Failed) || (newVolume.State == VolumeState.NonRedundantVolumeFailedDisk))
            {
                volumeL.Add(new VolumeEventArgs(EventSeverity.Error, data, VolumeEventType.VolumeFailed, newVolume));
            }
            else if (
                    (newVolume.State == VolumeState.ManualNoBackup) ||
                    (newVolume.State == VolumeState.RecoveryNotPresentNoBackup) ||
                    (newVolume.State == VolumeState.ManualRecoveryNotPresentNoBackup))
            {
                volumeL.Add(new VolumeEventArgs(EventSeverity.Warning, data, VolumeEventType.VolumeRecoveryDiskDataInvalid, newVolume));
            }
            else if ((newVolume.State == VolumeState.RecoveryInUseMasterNotPresentNoBackup) ||
                    (newVolume.State == VolumeState.ManualRecoveryInUseNoBackup) ||
                    (newVolume.State == VolumeState.ManualRecoveryInUseMasterNotPresentNoBackup))
            {
                volumeL.Add(new VolumeEventArgs(EventSeverity.Warning, data, VolumeEventType.VolumeMasterDiskDataInvalid, newVolume));
            }
            else if ((newVolume.State == VolumeState.ManualRecoveryInUseMasterFailed) || (newVolume.State == VolumeState.RecoveryInUseMasterFailed))
            {
                volumeL.Add(new VolumeEventArgs(EventSeverity.Error, data, VolumeEventType.VolumeMasterDiskFailed, newVolume));
            }
            else if ((newVolume.State == VolumeState.RecoveryFailed) || (newVolume.State == VolumeState.ManualRecoveryFailed))
            {
                volumeL.Add(new VolumeEventArgs(EventSeverity.Warning, data, VolumeEventType.VolumeRecoverDiskFailed, newVolume));
            }

            return volumeL;
        }

        private static List<VolumeEventArgs> addVolumeEventArgs(SystemData data, VolumeTable newVolume, VolumeState oldState, StorageStatus newStatus)
        {
            // Start and health events for the new state come first, followed by a completion event
            // for the old state when one applies.
            List<VolumeEventArgs> volumeL = addVolumeEventArgs(data, newVolume);

            // Completion is reported only when the new Status is Normal, and it is chosen by the
            // old state. For example, old state Verifying with new state Rebuilding and Status
            // Normal yields VolumeRebuildStarted and then VolumeVerifyStop. The same change with a
            // non-Normal Status yields only VolumeRebuildStarted.
            if (newStatus == StorageStatus.Normal)
            {
                if (oldState == VolumeState.Rebuilding)
                {
                    volumeL.Add(new VolumeEventArgs(EventSeverity.Info, data, VolumeEventType.VolumeRebuildComplete, newVolume));
                }
                else if (oldState == VolumeState.Verifying)
                {
                    volumeL.Add(new VolumeEventArgs(EventSeverity.Info, data, VolumeEventType.VolumeVerifyStop, newVolume));
                }
                else if (oldState == VolumeState.VerifyAndFixing)
                {
                    volumeL.Add(new VolumeEventArgs(EventSeverity.Info, data, VolumeEventType.VolumeVerifyAndFixStop, newVolume));
                }
                else if ((oldState == VolumeState.GeneralMigration) || (oldState == VolumeState.UnknownMigrationType) || (oldState == VolumeState.DiskReplace))
                {
                    volumeL.Add(new VolumeEventArgs(EventSeverity.Info, data, VolumeEventType.VolumeMigrationComplete, newVolume));
                }
                else if (oldState == VolumeState.Initializing)
                {
                    volumeL.Add(new VolumeEventArgs(EventSeverity.Info, data, VolumeEventType.VolumeInitializeComplete, newVolume));
                }
                else if ((oldState == VolumeState.ManualSyncing) || (oldState == VolumeState.Syncing))
                {
                    volumeL.Add(new VolumeEventArgs(EventSeverity.Info, data, VolumeEventType.VolumeSyncingComplete, newVolume));
                }
                else if ((oldState == VolumeState.ManualReverseSyncing) || (oldState == VolumeState.ReverseSyncing))
                {
                    volumeL.Add(new VolumeEventArgs(EventSeverity.Info, data, VolumeEventType.VolumeReverseSyncComplete, newVolume));
                }
            }

            return volumeL;
        }
    }
}
