using System;

namespace IAStorUtil
{
    /// <summary>
    /// Array object for RST
    /// </summary>
    [Serializable]
    public class ArrayTable : BaseTable
    {
        #region private
        private uint mControllerId;
        private string mArrayName;
        private RawArrayState mRawState;
        /// <summary>
        /// The unit of these sizes is not stated here, and they are uint, unlike
        /// MinDiskSizeInBytes, which is a ulong in bytes.
        /// </summary>
        private uint mTotalSize;
        private uint mFreeSize;
        private bool mWriteCacheState;
        private bool mIsBusy;
        private ArrayEncryptionState mEncrypted;
        private ulong mMinDiskSizeInBytes;
        #endregion

        #region constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ArrayTable(){}
        /// <summary>
        /// Constructor with array id
        /// </summary>
        /// <param name="id"></param>
        public ArrayTable(uint id) { Id = id; }
        #endregion

        #region properties
        public uint ControllerId
        {
            get { return mControllerId; }
            set { CheckLock(); mControllerId = value; }
        }

        public string ArrayName
        {
            get { return mArrayName; }
            set { CheckLock(); mArrayName = value; }
        }

        public RawArrayState RawState
        {
            get { return mRawState; }
            set { CheckLock(); mRawState = value; }
        }

        public uint TotalSize
        {
            get { return mTotalSize; }
            set { CheckLock(); mTotalSize = value; }
        }

        public uint FreeSize
        {
            get { return mFreeSize; }
            set { CheckLock(); mFreeSize = value; }
        }

        public bool WriteCacheEnabled
        {
            get { return mWriteCacheState; }
            set { CheckLock(); mWriteCacheState = value; }
        }

        public bool IsBusy
        {
            get { return mIsBusy; }
            set { CheckLock(); mIsBusy = value; }
        }

        /// <summary>
        /// Status of whether volumes of this array is encrypted or not
        /// </summary>
        public ArrayEncryptionState Encrypted
        {
            get { return mEncrypted; }
            set { CheckLock(); mEncrypted = value; }
        }

        /// <summary>
        /// Minimum disk size within this array.
        /// </summary>
        public ulong MinDiskSizeInBytes
        {
            get { return mMinDiskSizeInBytes; }
            set { CheckLock(); mMinDiskSizeInBytes = value; }
        }
        #endregion

        #region public methods
        /// <summary>
        /// This method is used to update information
        /// </summary>
        /// <param name="updatedTable"></param>
        public void Update(ArrayTable updatedTable)
        {
            if (mControllerId != updatedTable.ControllerId)
            {
                mControllerId = updatedTable.ControllerId;
                OnPropertyChanged("ControllerId");
            }
            if (mArrayName != updatedTable.ArrayName)
            {
                mArrayName = updatedTable.ArrayName;
                OnPropertyChanged("ArrayName");
            }
            if (mRawState != updatedTable.RawState)
            {
                mRawState = updatedTable.RawState;
                OnPropertyChanged("RawState");
            }
            if (mTotalSize != updatedTable.TotalSize)
            {
                mTotalSize = updatedTable.TotalSize;
                OnPropertyChanged("TotalSize");
            }
            if (mFreeSize != updatedTable.FreeSize)
            {
                mFreeSize = updatedTable.FreeSize;
                OnPropertyChanged("FreeSize");
            }
            // The field name differs from the property, and the event carries the property name
            // WriteCacheEnabled so bindings match.
            if (mWriteCacheState != updatedTable.WriteCacheEnabled)
            {
                mWriteCacheState = updatedTable.WriteCacheEnabled;
                OnPropertyChanged("WriteCacheEnabled");
            }
            if (mIsBusy != updatedTable.IsBusy)
            {
                mIsBusy = updatedTable.IsBusy;
                OnPropertyChanged("IsBusy");
            }
            if (mEncrypted != updatedTable.Encrypted)
            {
                mEncrypted = updatedTable.Encrypted;
                OnPropertyChanged("Encrypted");
            }
            if (mMinDiskSizeInBytes != updatedTable.MinDiskSizeInBytes)
            {
                mMinDiskSizeInBytes = updatedTable.MinDiskSizeInBytes;
                OnPropertyChanged("MinDiskSizeInBytes");
            }
        }

        /// <summary>
        /// This function checks whether the array contains a IRRT (Orom Recovery
        /// volume).
        /// </summary>
        /// <returns>True if array contains a IRRT volume, false otherwise.</returns>
        public bool ContainsRecoveryVolume(SystemData sysData)
        {
            // parse list of volumes to see if any is of recovery type
            bool containsRecoveryVol = false;         
            // A null sysData gives false rather than throwing.
            if (sysData != null)
            {
                foreach (VolumeTable vt in sysData.Volumes)
                {
                    // Volumes are matched to this array by ArrayId. A volume whose raid level
                    // can't be resolved is ignored.
                    if (vt.ArrayId == Id)
                    {
                        RaidLevelTable rlt = sysData.GetRaidLevelById(vt.RaidLevelId);
                        if ((rlt != null) && 
                            (rlt.RaidLevel == RaidType.Irrt))
                        {
                            // found
                            containsRecoveryVol = true;
                            break;
                        }
                    }
                }
            }

            return containsRecoveryVol;
        }

        /// <summary>
        /// This function checks whether the array contains a SDR0 (Orom Cache
        /// volume).
        /// </summary>
        /// <returns>True if array contains a SDR0 volume, false otherwise.</returns>
        public bool ContainsCacheVolume(SystemData sysData)
        {
            // parse list of volumes to see if any is of Cache type
            bool containsCacheVol = false;
            // Same scan as ContainsRecoveryVolume, but it matches RaidSdr0 instead of Irrt.
            if (sysData != null)
            {
                foreach (VolumeTable vt in sysData.Volumes)
                {
                    if (vt.ArrayId == Id)
                    {
                        RaidLevelTable rlt = sysData.GetRaidLevelById(vt.RaidLevelId);
                        if ((rlt != null) &&
                            (rlt.RaidLevel == RaidType.RaidSdr0))
                        {
                            // found
                            containsCacheVol = true;
                            break;
                        }
                    }
                }
            }

            return containsCacheVol;
        }
        #endregion
    }
}
