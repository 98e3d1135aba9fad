/*
 * Holds one disk's reported attributes as a serializable record built on BaseTable: location,
 * model text, state, usage, size, sector, encryption, lock and acceleration values. Every public
 * setter calls CheckLock before storing, and no setter raises a change notification. Update
 * refreshes an existing record from a newer snapshot. It copies only the fields that differ and
 * passes each changed property's name to OnPropertyChanged. It also passes Status whenever State
 * or Usage changes, since Status is computed from those two. Equals matches records by the
 * inherited Id alone.
 */
using System;

namespace IAStorUtil
{
    [Serializable]
    public class DiskTable : BaseTable
    {
        #region Member Properties

        #region Access

        /// <summary>
        /// Location identifiers. Update checks each one on its own, so if only the port changes,
        /// only PortId is raised.
        /// </summary>
        private uint mArrayId;
        private uint mPortId;
        private uint mControllerId;

        /// <summary>
        /// These strings may be null. Update compares them with string inequality, which compares
        /// contents. An equal string from a new snapshot raises nothing, while null against an
        /// empty string counts as a change.
        /// </summary>
        private string mSerialNo;
        private string mAltSerialNo;
        private string mDiskModel;
        private string mFirmwareVersion;

        /// <summary>
        /// State and Usage are the only inputs to Status. Changing either one through Update also
        /// raises Status.
        /// </summary>
        private DiskState mState;
        private DiskUsage mUsage;

        /// <summary>
        /// Status does not read these, so a change here alone raises RawState or RawUsage but not
        /// Status.
        /// </summary>
        private RawDiskState mRawState;
        private RawDiskUsage mRawUsage;

        /// <summary>
        /// TotalMB and SizeInBytes are separate fields, one uint and one ulong. This class never
        /// derives one from the other, so each is copied and notified on its own.
        /// </summary>
        private uint mTotalMb;

        private bool mWriteCacheEnabled;
        private bool mAtapiDevice;

        private bool mSystemDisk;
        private bool mNcqSupport;
        private bool mMasterDisk;
        private bool mIsSsd;
        private bool mIsIntelSsd;
        private uint mDiskIndex;

        private uint mCurrentSpeed;
        private uint mNcqDepth;
        private uint mPhysSectorSize;
        private uint mLogSectorSize;

        /// <summary>
        /// EncryptState and EncryptStateChanging are independent values; one Update call may raise
        /// either, both or neither.
        /// </summary>
        private DiskEncryptionState mEncryptState;
        private bool mEncryptStateChanging;

        private DiskLockSecurity mLockSecuritySettings;
        private bool mPasswordLimitReached;

        private PartitionType mDiskPartitionType;
        private bool mHasPartition;
        private bool mHasSpaceForMetadata;
        private bool mIsAccelerated;
        /// <summary>
        /// Update compares this with exact double inequality, so any small difference in progress
        /// raises AccelModeChangePercentDone, for example 41.5 becoming 41.6.
        /// </summary>
        private double mAccelModeChangePercentDone;
        private NVCacheMode mAccelerationMode;
        private ulong mSizeInBytes;

        #endregion

        #region Property Implementation

        /// <summary>
        /// Every property follows this pattern. The getter returns the field, and the setter calls
        /// CheckLock before assigning, so whatever that check enforces happens before any value
        /// changes. Setters never call OnPropertyChanged, so listeners learn of changes only
        /// through Update.
        /// </summary>
        public uint ArrayId
        {
            get
            {
                return mArrayId;
            }
            set
            {
                CheckLock();
                mArrayId = value;
            }
        }

        public uint PortId
        {
            get
            {
                return mPortId;
            }
            set
            {
                CheckLock();
                mPortId = value;
            }
        }

        public uint ControllerId
        {
            get
            {
                return mControllerId;
            }
            set
            {
                CheckLock();
                mControllerId = value;
            }
        }

        public string SerialNo
        {
            get
            {
                return mSerialNo;
            }
            set
            {
                CheckLock();
                mSerialNo = value;
            }
        }

        public string AltSerialNo
        {
            get
            {
                return mAltSerialNo;
            }
            set
            {
                CheckLock();
                mAltSerialNo = value;
            }
        }

        public string DiskModel
        {
            get
            {
                return mDiskModel;
            }
            set
            {
                CheckLock();
                mDiskModel = value;
            }
        }

        public string FirmwareVersion
        {
            get
            {
                return mFirmwareVersion;
            }
            set
            {
                CheckLock();
                mFirmwareVersion = value;
            }
        }

        /// <summary>
        /// Setting State here does not raise State or Status, even though Status reads this value.
        /// Only a change made through Update reaches listeners.
        /// </summary>
        public DiskState State
        {
            get
            {
                return mState;
            }
            set
            {
                CheckLock();
                mState = value;
            }
        }

        public DiskUsage Usage
        {
            get
            {
                return mUsage;
            }
            set
            {
                CheckLock();
                mUsage = value;
            }
        }

        public RawDiskState RawState
        {
            get
            {
                return mRawState;
            }
            set
            {
                CheckLock();
                mRawState = value;
            }
        }

        public RawDiskUsage RawUsage
        {
            get
            {
                return mRawUsage;
            }
            set
            {
                CheckLock();
                mRawUsage = value;
            }
        }

        /// <summary>
        /// The property is TotalMB while its field is mTotalMb. Update passes the string TotalMB,
        /// which matches the property. When renaming a property, the string passed in Update must
        /// be changed to the new name.
        /// </summary>
        public uint TotalMB
        {
            get
            {
                return mTotalMb;
            }
            set
            {
                CheckLock();
                mTotalMb = value;
            }
        }

        public bool WriteCacheEnabled
        {
            get
            {
                return mWriteCacheEnabled;
            }
            set
            {
                CheckLock();
                mWriteCacheEnabled = value;
            }
        }

        public bool AtapiDevice
        {
            get
            {
                return mAtapiDevice;
            }
            set
            {
                CheckLock();
                mAtapiDevice = value;
            }
        }

        public bool SystemDisk
        {
            get
            {
                return mSystemDisk;
            }
            set
            {
                CheckLock();
                mSystemDisk = value;
            }
        }

        public bool NcqSupport
        {
            get
            {
                return mNcqSupport;
            }
            set
            {
                CheckLock();
                mNcqSupport = value;
            }
        }

        public bool MasterDisk
        {
            get
            {
                return mMasterDisk;
            }
            set
            {
                CheckLock();
                mMasterDisk = value;
            }
        }

        public uint DiskIndex
        {
            get
            {
                return mDiskIndex;
            }
            set
            {
                CheckLock();
                mDiskIndex = value;
            }
        }

        public uint CurrentSpeed
        {
            get
            {
                return mCurrentSpeed;
            }
            set
            {
                CheckLock();
                mCurrentSpeed = value;
            }
        }

        public uint NcqDepth
        {
            get
            {
                return mNcqDepth;
            }
            set
            {
                CheckLock();
                mNcqDepth = value;
            }
        }

        public uint PhysSectorSize
        {
            get
            {
                return mPhysSectorSize;
            }
            set
            {
                CheckLock();
                mPhysSectorSize = value;
            }
        }

        public uint LogSectorSize
        {
            get
            {
                return mLogSectorSize;
            }
            set
            {
                CheckLock();
                mLogSectorSize = value;
            }
        }

        public DiskEncryptionState EncryptState
        {
            get
            {
                return mEncryptState;
            }
            set
            {
                CheckLock();
                mEncryptState = value;
            }
        }

        public bool EncryptStateChanging
        {
            get
            {
                return mEncryptStateChanging;
            }
            set
            {
                CheckLock();
                mEncryptStateChanging = value;
            }
        }

        public DiskLockSecurity LockSecuritySettings
        {
            get
            {
                return mLockSecuritySettings;
            }
            set
            {
                CheckLock();
                mLockSecuritySettings = value;
            }
        }

        /// <summary>
        /// Represents that this user has exceeded the password attempt limit.
        /// </summary>
        public bool PasswordLimitReached
        {
            get
            {
                return mPasswordLimitReached;
            }
            set
            {
                CheckLock();
                mPasswordLimitReached = value;
            }
        }

        public bool IsSsd
        {
            get
            {
                return mIsSsd;
            }
            set
            {
                CheckLock();
                mIsSsd = value;
            }
        }

        public bool IsIntelSsd
        {
            get
            {
                return mIsIntelSsd;
            }
            set
            {
                CheckLock();
                mIsIntelSsd = value;
            }
        }

        public PartitionType DiskPartitionType
        {
            get
            {
                return mDiskPartitionType;
            }
            set
            {
                CheckLock();
                mDiskPartitionType = value;
            }
        }

        public bool HasSpaceForMetadata
        {
            get
            {
                return mHasSpaceForMetadata;
            }
            set
            {
                CheckLock();
                mHasSpaceForMetadata = value;
            }
        }

        public bool HasPartition
        {
            get
            {
                return mHasPartition;
            }
            set
            {
                CheckLock();
                mHasPartition = value;
            }
        }

        public bool IsAccelerated
        {
            get
            {
                return mIsAccelerated;
            }
            set
            {
                CheckLock();
                mIsAccelerated = value;
            }
        }

        public ulong SizeInBytes
        {
            get
            {
                return mSizeInBytes;
            }
            set
            {
                CheckLock();
                mSizeInBytes = value;
            }
        }

        /// <summary>
        /// Nothing here limits the range, so any value that is set or copied is kept as given.
        /// </summary>
        public double AccelModeChangePercentDone
        {
            get
            {
                return mAccelModeChangePercentDone;
            }
            set
            {
                CheckLock();
                mAccelModeChangePercentDone = value;
            }
        }

        public NVCacheMode AccelerationMode
        {
            get
            {
                return mAccelerationMode;
            }
            set
            {
                CheckLock();
                mAccelerationMode = value;
            }
        }

        #endregion
        #endregion //Member Properties

        #region Member Functions

        /// <summary>
        /// Copies every differing field from updatedTable and raises a notification named after
        /// that field. Unchanged values raise nothing, so listeners can react to each event without
        /// filtering. Fields are written directly, so CheckLock is not applied here. A null
        /// updatedTable throws on the first comparison, before any field has changed.
        /// </summary>
        public void Update(DiskTable updatedTable)
        {
            // Fields are compared and notified in this fixed order. For example, if only PortId
            // and IsSsd differ, PortId is raised first and IsSsd second. Each string passed to
            // OnPropertyChanged is the property name, not the field name.
            if (mArrayId != updatedTable.ArrayId)
            {
                mArrayId = updatedTable.ArrayId;
                OnPropertyChanged("ArrayId");
            }

            if (mPortId != updatedTable.PortId)
            {
                mPortId = updatedTable.PortId;
                OnPropertyChanged("PortId");
            }

            if (mControllerId != updatedTable.ControllerId)
            {
                mControllerId = updatedTable.ControllerId;
                OnPropertyChanged("ControllerId");
            }

            if (mSerialNo != updatedTable.SerialNo)
            {
                mSerialNo = updatedTable.SerialNo;
                OnPropertyChanged("SerialNo");
            }

            if (mAltSerialNo != updatedTable.AltSerialNo)
            {
                mAltSerialNo = updatedTable.AltSerialNo;
                OnPropertyChanged("AltSerialNo");
            }

            if (mDiskModel != updatedTable.DiskModel)
            {
                mDiskModel = updatedTable.DiskModel;
                OnPropertyChanged("DiskModel");
            }

            if (mFirmwareVersion != updatedTable.FirmwareVersion)
            {
                mFirmwareVersion = updatedTable.FirmwareVersion;
                OnPropertyChanged("FirmwareVersion");
            }

            // Status has no field of its own, so raising it here signals that the computed value
            // may differ. The notification comes before Usage is compared. A handler that reads
            // Status at that moment combines the new State with the old Usage.
            if (mState != updatedTable.State)
            {
                mState = updatedTable.State;
                OnPropertyChanged("State");
                OnPropertyChanged("Status");
            }

            // When State and Usage both differ in one call, Status is raised twice, once after
            // each.
            if (mUsage != updatedTable.Usage)
            {
                mUsage = updatedTable.Usage;
                OnPropertyChanged("Usage");
                OnPropertyChanged("Status");
            }

            if (mRawState != updatedTable.RawState)
            {
                mRawState = updatedTable.RawState;
                OnPropertyChanged("RawState");
            }

            if (mRawUsage != updatedTable.RawUsage)
            {
                mRawUsage = updatedTable.RawUsage;
                OnPropertyChanged("RawUsage");
            }

            if (mTotalMb != updatedTable.TotalMB)
            {
                mTotalMb = updatedTable.TotalMB;
                OnPropertyChanged("TotalMB");
            }

            if (mWriteCacheEnabled != updatedTable.WriteCacheEnabled)
            {
                mWriteCacheEnabled = updatedTable.WriteCacheEnabled;
                OnPropertyChanged("WriteCacheEnabled");
            }

            if (mAtapiDevice != updatedTable.AtapiDevice)
            {
                mAtapiDevice = updatedTable.AtapiDevice;
                OnPropertyChanged("AtapiDevice");
            }

            if (mSystemDisk != updatedTable.SystemDisk)
            {
                mSystemDisk = updatedTable.SystemDisk;
                OnPropertyChanged("SystemDisk");
            }

            if (mNcqSupport != updatedTable.NcqSupport)
            {
                mNcqSupport = updatedTable.NcqSupport;
                OnPropertyChanged("NcqSupport");
            }

            if (mMasterDisk != updatedTable.MasterDisk)
            {
                mMasterDisk = updatedTable.MasterDisk;
                OnPropertyChanged("MasterDisk");
            }

            if (mDiskIndex != updatedTable.DiskIndex)
            {
                mDiskIndex = updatedTable.DiskIndex;
                OnPropertyChanged("DiskIndex");
            }

            if (mCurrentSpeed != updatedTable.CurrentSpeed)
            {
                mCurrentSpeed = updatedTable.CurrentSpeed;
                OnPropertyChanged("CurrentSpeed");
            }

            if (mNcqDepth != updatedTable.NcqDepth)
            {
                mNcqDepth = updatedTable.NcqDepth;
                OnPropertyChanged("NcqDepth");
            }

            if (mPhysSectorSize != updatedTable.PhysSectorSize)
            {
                mPhysSectorSize = updatedTable.PhysSectorSize;
                OnPropertyChanged("PhysSectorSize");
            }

            if (mLogSectorSize != updatedTable.LogSectorSize)
            {
                mLogSectorSize = updatedTable.LogSectorSize;
                OnPropertyChanged("LogSectorSize");
            }

            if (mEncryptState != updatedTable.EncryptState)
            {
                mEncryptState = updatedTable.EncryptState;
                OnPropertyChanged("EncryptState");
            }

            if (mEncryptStateChanging != updatedTable.EncryptStateChanging)
            {
                mEncryptStateChanging = updatedTable.EncryptStateChanging;
                OnPropertyChanged("EncryptStateChanging");
            }

            // This uses the != operator of DiskLockSecurity, so what counts as a change depends on
            // how that type defines inequality.
            if (mLockSecuritySettings != updatedTable.LockSecuritySettings)
            {
                mLockSecuritySettings = updatedTable.LockSecuritySettings;
                OnPropertyChanged("LockSecuritySettings");
            }

            if (mPasswordLimitReached != updatedTable.PasswordLimitReached)
            {
                mPasswordLimitReached = updatedTable.PasswordLimitReached;
                OnPropertyChanged("PasswordLimitReached");
            }

            if (mIsIntelSsd != updatedTable.IsIntelSsd)
            {
                mIsIntelSsd = updatedTable.IsIntelSsd;
                OnPropertyChanged("IsIntelSsd");
            }

            if (mIsSsd != updatedTable.IsSsd)
            {
                mIsSsd = updatedTable.IsSsd;
                OnPropertyChanged("IsSsd");
            }

            if (mIsAccelerated != updatedTable.IsAccelerated)
            {
                mIsAccelerated = updatedTable.IsAccelerated;
                OnPropertyChanged("IsAccelerated");
            }

            if (mDiskPartitionType != updatedTable.DiskPartitionType)
            {
                mDiskPartitionType = updatedTable.DiskPartitionType;
                OnPropertyChanged("DiskPartitionType");
            }

            if (mHasPartition != updatedTable.HasPartition)
            {
                mHasPartition = updatedTable.HasPartition;
                OnPropertyChanged("HasPartition");
            }

            if (mHasSpaceForMetadata != updatedTable.HasSpaceForMetadata)
            {
                mHasSpaceForMetadata = updatedTable.HasSpaceForMetadata;
                OnPropertyChanged("HasSpaceForMetadata");
            }

            if (mSizeInBytes != updatedTable.SizeInBytes)
            {
                mSizeInBytes = updatedTable.SizeInBytes;
                OnPropertyChanged("SizeInBytes");
            }

            if (mAccelModeChangePercentDone != updatedTable.AccelModeChangePercentDone)
            {
                mAccelModeChangePercentDone = updatedTable.AccelModeChangePercentDone;
                OnPropertyChanged("AccelModeChangePercentDone");
            }

            // This is the last comparison. The inherited Id is never copied, so a record keeps its
            // identity across updates.
            if (mAccelerationMode != updatedTable.AccelerationMode)
            {
                mAccelerationMode = updatedTable.AccelerationMode;
                OnPropertyChanged("AccelerationMode");
            }


        }

        /// <summary>
        /// Computed on each read from State and Usage. Nothing is cached, so it reflects the
        /// current fields.
        /// </summary>
        public StorageStatus Status
        {
            get
            {
                // Normal is the result for any state the switch does not list, and for listed
                // cases that break without assigning.
                StorageStatus result = StorageStatus.Normal;

                switch (State)
                {
                    // Error states, even though may not be marked failed.
                    case DiskState.Failed:
                        result = StorageStatus.Error;
                        break;

                    // For example, Offline with Usage None gives Warning, and Offline with
                    // OfflineArray also gives Warning. With any other usage, the break leaves
                    // Normal.
                    case DiskState.Offline:
                        // Only display offline if not a spare or regular member disk.
                        if ((Usage != DiskUsage.None) && (Usage != DiskUsage.OfflineArray))
                            break;

                        result = StorageStatus.Warning;
                        break;

                    // Warning states
                    case DiskState.Missing:
                    // Missing, Formatting, SmartEventTriggered and ConfigIsUprev give Warning
                    // regardless of Usage.
                    case DiskState.Formatting:
                    case DiskState.SmartEventTriggered:
                    case DiskState.ConfigIsUprev:
                        result = StorageStatus.Warning;
                        break;
                    // A Normal state becomes Warning only when Usage is None. For example, Normal
                    // with OfflineArray stays Normal.
                    case DiskState.Normal:
                        // If the disk has no usage, not all will be normal.
                        if (Usage == DiskUsage.None)
                            result = StorageStatus.Warning;
                        break;
                }

                return result;
            }
        }

        /// <summary>
        /// Two records are equal when they share the inherited Id, whatever their other fields
        /// hold. A null argument yields false without reading Id. This overload takes DiskTable, so
        /// it is chosen only when the argument's static type is DiskTable.
        /// </summary>
        public bool Equals(DiskTable disk)
        {
            return (disk != null) && Id == disk.Id;
        }

        #endregion
    }
}
