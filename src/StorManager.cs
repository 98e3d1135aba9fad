/*
 * Declares storage utility enums for volume cache state and cache size, event severity, Irrt
 * substates, non-volatile cache health and mode, and partition type; none of them holds behaviour.
 */
using System;
using System.ComponentModel;
using System.Resources;

using IAStorCommon;

namespace IAStorUtil
{
    #region Enums
    #region VolumeCacheState
    public enum VolumeCacheState
    {
        Disabled = 0,
        WriteCache,
        WriteThroughCache,
    }
    #endregion // VolumeCacheState

    #region EventSeverity
    public enum EventSeverity
    {
        /// <summary>
        /// The implicit values run 0 to 3 in this order.
        /// </summary>
        None, Info, Warning, Error
    }
    #endregion

    #region VolCacheSize
    /// <summary>
    /// Type of shutdown to use when using the SHUTDOWN_VOLUME_CACHE command.
    /// </summary>
    public enum VolCacheSize
    { 
        /// <summary>
        /// Only Size4MB and Size16MB carry their size as the number; SafeMode and Inbox are modes
        /// with the small codes 1 and 2.
        /// </summary>
        Size0 = 0,
        SafeMode = 1,
        Inbox = 2, 
        Size4MB = 4,
        Size16MB = 16
    };
	#endregion // VolCacheSize

    #region IrrtSubstate
    public enum IrrtSubstate
    {
        Unknown,
        Normal,
        Syncing,
        PartnerMounted,
        InvalidPartner,
        FastSyncing,
        FastSyncLost,
        ReverseSyncing
    }
    #endregion

    #region NVCacheHealth
    public enum NVCacheHealth
    {
        Healthy = 0,
        Failing = 1,
        ReadOnly = 2,
        Failed = 3,
        Invalid = 4,
        Removed = 5,
    }
    #endregion

    #region NVCacheMode
    public enum NVCacheMode
    {
        /// <summary>
        /// Each mode after Unknown is its own single bit, so a mode can be tested with a bitwise
        /// AND; transitional states such as OffToSafe get their own bits.
        /// </summary>
        NVCacheModeUnknown = 0x0,
        NVCacheModeOff = 0x1,
        NVCacheModeOffToSafe = 0x2,
        NVCacheModeOffToPerformance = 0x4,
        NVCacheModeSafe = 0x8,
        NVCacheModePerformance = 0x10,
        NVCacheModePerformanceToOff = 0x20,
        NVCacheModePerformanceToSafe = 0x40,
        NVCacheModeInconsistent = 0x80,
    }
    #endregion

    #region PartitionType
    public enum PartitionType
    {
        Unknown = 0,
        GptPartitionType = 1,
        MbrPartitionType = 2,
    }
    #endregion
    #endregion // Enums
}
