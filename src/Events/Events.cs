using IAStorUtil.Events;

namespace IAStorUtil.Events
{
    /// <summary>
    /// Values are implicit, numbered from zero in declaration order, so inserting or reordering a
    /// member shifts every later value.
    /// </summary>
    public enum VolumeEventType
    {
        VolumeDetected,          // First push
        VolumeRebuildStarted,
        VolumeRebuildComplete,
	    VolumeVerifyStarted,
		VolumeVerifyStop,
        VolumeVerifyAndFixStarted,
        VolumeVerifyAndFixStop,
        VolumeMigrationStarted,
        VolumeMigrationComplete,
        VolumeInitializeStarted,
        VolumeInitializeComplete,
        VolumeDegraded,
        VolumeFailed,
        VolumeUnlocked,
        VolumeNotPresent,
        VolumeSyncingStarted,
        VolumeSyncingComplete,
        VolumeRecoveryDiskDataInvalid,
        VolumeMasterDiskDataInvalid,
        VolumeMasterDiskFailed,
        VolumeRecoverDiskFailed,
        VolumeReverseSyncStarted,
        VolumeReverseSyncComplete
	}

    /// <summary>
    /// Only DiskSmart is pinned to 0. The others follow in order, so new members belong at the end.
    /// </summary>
    public enum DiskEventType
    {
        DiskSmart = 0,          // Member disk has SMART event raised
        DiskFailed,             // Member/Pass-thru disk failed
        DiskUnlocked,           // Disk password unlocked
        DiskAdded,              // Disk has been added to the system
        DiskRemoved,            // Disk has been removed from the system
        DiskMissing             // Disk has been marked Missing
    }

    /// <summary>
    /// Implicit values from zero. Reordering changes the number every existing member stands for.
    /// </summary>
    public enum NvcEventType
    {
        NvcOff,
        NvcEnhanced,
        NvcMaximized,
        NvcHotPlugged,
        NvcMaximizeToEnhanced,
        NvcMaximizeToOff,
        NvcFailing,
        NvcFailed
    }
}
