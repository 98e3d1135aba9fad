/*
 * Stores the per-volume fields of a snapshot, each behind a property whose setter first calls
 * CheckLock from BaseTable. It also derives a health status from the volume state alone. ArrayId
 * and RaidLevelId hold Ids of other records, not references to them.
 */
using System;
using IAStorCommon;

namespace IAStorUtil
{
    /// <summary>
    /// Per-volume record. Every public setter calls CheckLock before it writes.
    /// </summary>
    [Serializable]
    public class VolumeTable : BaseTable
    {
        #region private
        private uint mArrayId;
        /// <summary>
        /// Only an Id is held; to reach the RAID level, callers resolve it with
        /// SystemData.GetRaidLevelById.
        /// </summary>
        private uint mRaidLevelId;
        private VolumeState mState;
        private string mVolumeName;
        /// <summary>
        /// Size in MB, like ArrayTable.TotalSize.
        /// </summary>
        private uint mTotalSize;
        /// <summary>
        /// Progress of a running operation. GetVolumeStatusDisplay rounds it, so 42.4 during
        /// Rebuilding shows as "42% complete".
        /// </summary>
        private double mPercentComplete;
        private bool mIsNVCache;
        private bool mIsExtraSpaceVol;
        private bool mIsAccelerated;
        private bool mSystemVolume;
        private bool mInitialized;
        private bool mIsManualSync;
        private uint mVerifyErrors;
        private uint mVerifyBadBlocks;
        private uint mPhysicalSectorSize;
        private uint mLogicalSectorSize;
        private VolumeCacheState mCacheState;
        /// <summary>
        /// Kept in the half-kilobyte encoding of StripSize: Size64KB is 32 and is shown as 64 KB. A
        /// value outside the enum such as 1024 still displays, as 2 MB.
        /// </summary>
        private StripSize mStripSize;
        #endregion

        #region properties
        public uint ArrayId
        {
            get { return mArrayId; }
            // CheckLock runs before the assignment, so if it throws, the field keeps its old
            // value; every setter below uses the same order.
            set { CheckLock(); mArrayId = value; }
        }

        public uint RaidLevelId
        {
            get { return mRaidLevelId; }
            set { CheckLock(); mRaidLevelId = value; }
        }

        public VolumeState State
        {
            get { return mState; }
            set { CheckLock(); mState = value; }
        }

        public string VolumeName
        {
            get { return mVolumeName; }
            set { CheckLock(); mVolumeName = value; }
        }

        public uint TotalSize
        {
            get { return mTotalSize; }
            set { CheckLock(); mTotalSize = value; }
        }

        public double PercentComplete
        {
            get { return mPercentComplete; }
            set { CheckLock(); mPercentComplete = value; }
        }

        public bool IsNVCache
        {
            get { return mIsNVCache; }
            set { CheckLock(); mIsNVCache = value; }
        }

        public bool IsExtraSpaceVol
        {
            get { return mIsExtraSpaceVol; }
            set { CheckLock(); mIsExtraSpaceVol = value; }
        }

        public bool IsAccelerated
        {
            get { return mIsAccelerated; }
            set { CheckLock(); mIsAccelerated = value; }
        }

        public bool SystemVolume
        {
            get { return mSystemVolume; }
            set { CheckLock(); mSystemVolume = value; }
        }

        public bool Initialized
        {
            get { return mInitialized; }
            set { CheckLock(); mInitialized = value; }
        }

        public bool IsManualSync
        {
            get { return mIsManualSync; }
            set { CheckLock(); mIsManualSync = value; }
        }

        public uint VerifyErrors
        {
            get { return mVerifyErrors; }
            set { CheckLock(); mVerifyErrors = value; }
        }

        public uint VerifyBadBlocks
        {
            get { return mVerifyBadBlocks; }
            set { CheckLock(); mVerifyBadBlocks = value; }
        }

        public uint PhysicalSectorSize
        {
            get { return mPhysicalSectorSize; }
            set { CheckLock(); mPhysicalSectorSize = value; }
        }

        public uint LogicalSectorSize
        {
            get { return mLogicalSectorSize; }
            set { CheckLock(); mLogicalSectorSize = value; }
        }

        public VolumeCacheState CacheState
        {
            get { return mCacheState; }
            set { CheckLock(); mCacheState = value; }
        }

        public StripSize StripSize
        {
            get { return mStripSize; }
            set { CheckLock(); mStripSize = value; }
        }

        /// <summary>
        /// Derived health status: the states that EventTranslator reports as failed are Error,
        /// those it reports as degraded or as invalid or failed recovery data are Warning, and
        /// every other state is Normal.
        /// </summary>
        public StorageStatus Status
        {
            get
            {
                // Only State is consulted; PercentComplete, CacheState and the verify counts play
                // no part. For example, Degraded gives Warning, while Rebuilding is not listed and
                // gives Normal.
                switch (State)
                {
                    // These are the failed states and the states in which the recovery master
                    // failed. For example, EventTranslator reports RecoveryInUseMasterFailed as
                    // VolumeMasterDiskFailed with Error severity.
                    case VolumeState.Failed:
                    case VolumeState.NonRedundantVolumeFailedDisk:
                    case VolumeState.ManualRecoveryInUseMasterFailed:
                    case VolumeState.RecoveryInUseMasterFailed:
                        return StorageStatus.Error;

                    // Degraded, the recovery states that lack a backup or a present master, and
                    // the failed recovery states all map to Warning.
                    case VolumeState.Degraded:
                    case VolumeState.ManualNoBackup:
                    case VolumeState.RecoveryNotPresentNoBackup:
                    case VolumeState.ManualRecoveryNotPresentNoBackup:
                    case VolumeState.RecoveryInUseMasterNotPresentNoBackup:
                    case VolumeState.ManualRecoveryInUseNoBackup:
                    case VolumeState.ManualRecoveryInUseMasterNotPresentNoBackup:
                    case VolumeState.RecoveryFailed:
                    case VolumeState.ManualRecoveryFailed:
                        return StorageStatus.Warning;

                    // Any state not listed, including values later added to VolumeState, counts as
                    // Normal, so a new unhealthy state must be placed in one of the cases above.
                    default:
                        return StorageStatus.Normal;
                }
            }
        }
        #endregion
    }
}
