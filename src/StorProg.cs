/*
 * Defines the storage state enums whose numbers are passed to and from the storage engine. Each
 * Raw enum carries engine values, with All = -1 (every bit set) as a match-everything mask. The
 * matching public enums reuse the same bit values, so a cast keeps each bit's meaning, and they
 * add UI-level states outside the raw range. VolumeState widens to 64 bits: its low 32 bits mirror
 * RawVolumeState, and bit 32 opens a second range of codes.
 */
using System;
using System.Management;
using System.Reflection;
using System.Resources;

using IAStorCommon;

namespace IAStorUtil
{
    // All enums values must match the low level data structures

    #region StorageStatus
    /// <summary>
    /// The status differs depending on where it is used and the context.
    /// </summary>
    public enum StorageStatus
    {
        /// <summary>
        /// The implicit values are 0, 1 and 2, in this order.
        /// </summary>
        Normal,
        Warning,
        Error,
    };
    #endregion

    #region DiskUsage
    /// <summary>
    /// The usage differs depending on where it is used and the context.
    /// </summary>
    public enum DiskUsage
    {
        Invalid = 0x0,
        Unknown = 0x1,
        /// <summary>
        /// The values are single bits matching RawDiskUsage up to 0x80, so a combined value can be
        /// tested bit by bit.
        /// </summary>
        ArrayMember = 0x2,
        None = 0x4,
        PassThru = 0x8,
        OfflineArray = 0x10,
        Spare = 0x20,
        ArrayMemberReadOnlyMount = 0x40,
        PassThruReadOnlyMount = 0x80,
        /// <summary>
        /// This member has no RawDiskUsage counterpart and takes the next free bit, 0x100.
        /// </summary>
        DiskUsageUnsupported = 0x100,
        /// <summary>
        /// Bit 30 sits far above the usage bits, so it can be ORed onto any usage: ArrayMember |
        /// Accelerated gives 0x40000002.
        /// </summary>
        Accelerated = 0x40000000,
    };
    #endregion

    #region RawDiskUsage
    /// <summary>
    /// For internal use (in the storage engine).
    /// </summary>
    public enum RawDiskUsage
    {
        /// <summary>
        /// -1 sets every bit, so as a filter mask it matches any usage.
        /// </summary>
        All = -1,
        Invalid = 0x0,
        Unknown = 0x1,
        ArrayMember = 0x2,
        None = 0x4,
        PassThru = 0x8,
        OfflineArray = 0x10,
        Spare = 0x20,
        ArrayMemberReadOnlyMount = 0x40,
        PassThruReadOnlyMount = 0x80,
    };
    #endregion

    #region DiskState
    /// <summary>
    /// The state differs depending on where it is used and the context.
    /// </summary>
    public enum DiskState
    {
        /// <summary>
        /// Unlike RawDiskState, there is no Invalid (0) member, so a value of 0 cast to DiskState
        /// has no name.
        /// </summary>
        Unknown = 0x1,
        Offline = 0x2,
        Missing = 0x4,
        Formatting = 0x8,
        Failed = 0x10,
        SmartEventTriggered = 0x20,
        /// <summary>
        /// This shares bit 0x40 with RawDiskState.MetadataVersionNotRecognized, so a cast from the
        /// raw value lands on this member.
        /// </summary>
        ConfigIsUprev  = 0x40,
        Normal = 0x80,
        Locked = 0x100,
        /// <summary>
        /// DiskStateNvcDevice and Unsupported use bits above the raw range (0x200 and 0x400), so no
        /// raw value can produce them.
        /// </summary>
        DiskStateNvcDevice = 0x200,
        Unsupported = 0x400,
    };
    #endregion

    #region RawDiskState
    /// <summary>
    /// For internal use (in the storage engine).
    /// </summary>
    public enum RawDiskState
    {
        All = -1,
        Invalid = 0x0,
        Unknown = 0x1,
        Offline = 0x2,
        Missing = 0x4,
        Formatting = 0x8,
        Failed = 0x10,
        SmartEventTriggered = 0x20,
        MetadataVersionNotRecognized = 0x40,
        Normal = 0x80,
        Locked = 0x100,
    };
    #endregion

    #region VolumeState
    /// <summary>
    /// The state differs depending on where it is used and the context.
    /// </summary>
    public enum VolumeState : UInt64
    {
        /// <summary>
        /// Bits 0x1 through 0x4000 match RawVolumeState one for one, so a raw state carries over
        /// with the same meaning.
        /// </summary>
        Invalid = (0x00000000),
        Normal = (0x00000001),
        Uninitialized = (0x00000002),
        Degraded = (0x00000004),
        Failed = (0x00000008),
        UnknownMapState = (0x00000010),
        Initializing = (0x00000020),
        Rebuilding = (0x00000040),
        Verifying = (0x00000080),
        GeneralMigration = (0x00000100),
        StateChanging = (0x00000200),
        DiskReplace = (0x00000400),
        UnknownMigrationType = (0x00000800),
        VerifyAndFixing = (0x00001000),
        BrokenClone = (0x00002000),
        Locked = (0x00004000),

        /// <summary>
        /// Bit 32 lies outside every raw value.
        /// </summary>
        DCPowerSave = (0x100000000),

        /// <summary>
        /// From here on, each value is a sequential code with bit 32 set, not a separate bit, so
        /// compare these with ==. ManualNoBackup is 0x100000001, the same bits as DCPowerSave |
        /// Normal. ManualRecoveryMounted (0x10000000A) holds the Failed and Uninitialized bits.
        /// </summary>
        ManualNoBackup = (0x100000001),
        ManualNormal = (0x100000002),
        ManualRecoveryFailed = (0x100000003),
        ManualRecoveryInUse = (0x100000004),
        ManualRecoveryInUseMasterFailed = (0x100000005),
        ManualRecoveryInUseMasterNotPresent = (0x100000006),
        ManualRecoveryInUseMasterMounted = (0x100000007),
        ManualRecoveryInUseNoBackup = (0x100000008),
        ManualRecoveryNotPresent = (0x100000009),
        ManualRecoveryMounted = (0x10000000A),
        ManualRecoveryNotPresentNoBackup = (0x10000000B),
        ManualRecoveryInUseMasterNotPresentNoBackup = (0x10000000C),
        ManualReverseSyncing = (0x10000000D),
        ManualSyncing = (0x10000000E),
        RecoveryFailed = (0x10000000F),
        RecoveryInUse = (0x100000010),
        RecoveryInUseDCPowerSave = (0x100000011),
        RecoveryInUseMasterFailed = (0x100000012),
        RecoveryInUseMasterNotPresent = (0x100000013),
        RecoveryInUseMasterNotPresentNoBackup = (0x100000014),
        RecoveryNotPresent = (0x100000015),
        RecoveryNotPresentNoBackup = (0x100000016),
        ReverseSyncing = (0x100000017),
        Syncing = (0x100000018),
        SyncPausedDCPowerSave = (0x100000019),
        IrrtUnknown = (0x10000001A),
        NonRedundantVolumeFailedDisk = (0x10000001B),
        Incompatible = (0x10000001C),
        Offline = (0x10000001D),
        RecoveryVolumeFailed = (0x10000001E),
        RecoveryOffline = (0x10000001F),
        RecoveryNormal = (0x100000020),
        RecoveryInSync = (0x100000021),
        RecoveryOutOfSync = (0x100000022),
        RecoveryUpdatePending = (0x100000023),
        RecoveryUpdating = (0x100000024),
        RecoveryDegraded = (0x100000025),
        MasterDiskMissing = (0x100000026),
        RecoveryDiskMissing = (0x100000027),
        MasterDiskFailed = (0x100000028),
        RecoveryDiskFailed = (0x100000029),
        RecoveryDegradedInSync = (0x10000002A),
        RecoveryDegradedOutOfSync = (0x10000002B),
        RecoveryDegradedUpdating = (0x10000002C),
        ParityMigration = (0x10000002D),
        ParityMigrationPaused = (0x10000002E),
        ParityMigrationResumed = (0x10000002F),
        ParityMigrationDegraded = (0x100000030),
        MigrationQueued = (0x100000031),
        WaitingForSwap = (0x100000032),
        RecoveryMasterFailed = (0x100000033),
        RecoveryBothFailed = (0x100000034),
        StartVerifyOnDegradedArray = (0x100000035),
        StartVerifyOnDegradedRecovery = (0x100000036),
        VerifyOnDegradedArray = (0x100000037),
        /// <summary>
        /// This last code, 0x100000038, is the 56th after DCPowerSave.
        /// </summary>
        VerifyOnDegradedRecovery = (0x100000038)
    };
    #endregion

    #region RawVolumeState
    /// <summary>
    /// For internal use (in the storage engine).
    /// </summary>
    public enum RawVolumeState
    {
        All = -1,
        // The values must match the VOLUME_STATE defines in iastor.h
        Invalid = 0x0,
        Normal = 0x1,
        Uninitialized = 0x2,
        Degraded = 0x4,
        Failed = 0x8,
        UnknownMapState = 0x10,
        Initializing = 0x20,
        Rebuilding = 0x40,
        Verifying = 0x80,
        GeneralMigration = 0x100,
        StateChanging = 0x200,
        DiskReplace = 0x400,
        UnknownMigrationType = 0x800,
        VerifyAndFixing = 0x1000,
        BrokenClone = 0x2000,
        Locked = 0x4000,
    };
    #endregion

    #region RawArrayState
    /// <summary>
    /// For internal use (in the storage engine).
    /// </summary>
    public enum RawArrayState
    {
        All = -1,
        Invalid = 0x0,
        /// <summary>
        /// Array states are single bits like the raw volume states, and All = -1 is the match-any
        /// mask.
        /// </summary>
        Stable = 0x1,
        VolumeMigrating = 0x2,
        Rebuilding = 0x4,
        AddingDisks = 0x8,
        DeletingDisks = 0x10,
        Initializing = 0x20,
        ReplacingDisks = 0x40,
    };
    #endregion

    #region ArrayEncryptionState
    /// <summary>
    /// The state differs depending on where it is used and the context.
    /// </summary>
    public enum ArrayEncryptionState
    {
        Unencrypted = 0,
        Encrypted = 1,
        /// <summary>
        /// Mixed (2) is its own value, not a bit combination of Unencrypted and Encrypted.
        /// </summary>
        Mixed = 2,
    };
    #endregion

    #region DiskEncryptionState
    /// <summary>
    /// The state differs depending on where it is used and the context.
    /// </summary>
    public enum DiskEncryptionState
    {
        Unencrypted = 0,
        Encrypted = 1,
    };
    #endregion

    #region DiskLockSecurity
    public enum DiskLockSecurity
    {
        /// <summary>
        /// The values run 0 to 3 in order; Unknown is 0, so a zeroed field reads as Unknown.
        /// </summary>
        Unknown = 0,
        None = 1,
        High = 2,
        Max = 3,
    };
    #endregion // DiskLockSecurity

    #region RaidType
    public enum RaidType
    {
        /// <summary>
        /// Unknown is -1 and Raid0 is 0, so default(RaidType) is Raid0, not Unknown.
        /// </summary>
        Unknown = -1,
        Raid0	= 0,
        Raid1	= 1,
        Raid10	= 2,
        Raid1E	= 3,
        Raid5	= 4,
        Irrt	= 5,
        /// <summary>
        /// RaidSdr0 takes the next value, 6.
        /// </summary>
        RaidSdr0 = 6,
    };
    #endregion RaidType
}
