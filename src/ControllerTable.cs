/*
 * Holds one controller's version strings, capacity limits and feature-support flags as a
 * serializable table built on BaseTable. Each setter calls CheckLock before storing, while Update
 * copies values from another instance straight into the fields. Update calls OnPropertyChanged
 * only for fields whose value differs, so a listener gets one notification per changed property.
 * Four cache-related getters also read the CacheSizeTuningSupport application setting, and when it
 * reads "true" in any letter case it overrides their stored values. Every other member simply
 * returns what was stored.
 */
using System;

namespace IAStorUtil
{
    /// <summary>
    /// Structure for containing the controller data
    /// </summary>
    [Serializable]
    public class ControllerTable : BaseTable
    {
        #region private
        private string mHardwareVersion;
        private string mOromVersion;
        private string mDriverVersion;
        private string mMiddlewareVersion;
        private string mControllerName;
        private uint mMaxDisksPerArray;
        private uint mMaxDisksSupported;
        private uint mMaxVolumesPerArray;
        private uint mMaxVolumes;
        private bool mRaidSupport;
		private bool mLocateLedSupport;
        private bool mItmSupport;
		private bool mTwoTBVolumeSupport;
        private bool mTwoTBDiskSupport;
        private bool mNvcacheSupport;
        private bool mPortMultiplierBootSupport;
        private bool mDisableEsataSpanningSupport;
        private bool mLockedDiskUnlockSupport;
        /// <summary>
        /// Stored flag. The CacheSizeTuningSupport getter returns it only when the application
        /// setting of the same name is absent, empty or not "true".
        /// </summary>
        private bool mCacheSizeTuningSupport;
        /// <summary>
        /// Stored current cache size. While the application setting is on, the getter returns
        /// VolCacheSize.Size4MB instead.
        /// </summary>
        private VolCacheSize mCurrentVolCacheSize;
        /// <summary>
        /// Unlike the current size, this value is never replaced by the configuration override.
        /// </summary>
        private VolCacheSize mUpdatedVolCacheSize;
        /// <summary>
        /// While the setting is on, both size-support getters return true whatever these two fields
        /// hold.
        /// </summary>
        private bool mVolCacheSize4MBSupported;
        private bool mVolCacheSize16MBSupported;
        private bool mAllow2TBMigration;
        #endregion

        #region properties
        public string HardwareVersion
        {
            get { return mHardwareVersion; }
            set { CheckLock(); mHardwareVersion = value; }
        }

        public string OromVersion
        {
            get { return mOromVersion; }
            set { CheckLock(); mOromVersion = value; }
        }

        public string DriverVersion
        {
            get { return mDriverVersion; }
            set { CheckLock(); mDriverVersion = value; }
        }

        public string MiddlewareVersion
        {
            get { return mMiddlewareVersion; }
            set { CheckLock(); mMiddlewareVersion = value; }
        }

        public string ControllerName
        {
            get { return mControllerName; }
            set { CheckLock(); mControllerName = value; }
        }

        public uint MaxDisksPerArray
        {
            get { return mMaxDisksPerArray; }
            set { CheckLock(); mMaxDisksPerArray = value; }
        }

        public uint MaxDisksSupported
        {
            get { return mMaxDisksSupported; }
            set { CheckLock(); mMaxDisksSupported = value; }
        }

        public uint MaxVolumesPerArray
        {
            get { return mMaxVolumesPerArray; }
            set { CheckLock(); mMaxVolumesPerArray = value; }
        }

        public uint MaxVolumes
        {
            get { return mMaxVolumes; }
            set { CheckLock(); mMaxVolumes = value; }
        }

        public bool RaidSupport
        {
            get { return mRaidSupport; }
            set { CheckLock(); mRaidSupport = value; }
        }

		public bool LocateLedSupport
		{
			get { return mLocateLedSupport; }
			set { CheckLock(); mLocateLedSupport = value; }
		}

        public bool ItmSupport
        {
            get { return mItmSupport; }
            set { CheckLock(); mItmSupport = value; }
        }

		public bool TwoTBVolumeSupport
		{
			get { return mTwoTBVolumeSupport; }
			set { CheckLock(); mTwoTBVolumeSupport = value; }
		}

        public bool TwoTBDiskSupport
        {
            get { return mTwoTBDiskSupport; }
            set { CheckLock(); mTwoTBDiskSupport = value; }
        }

        public bool NvcacheSupport
        {
            get { return mNvcacheSupport; }
            set { CheckLock(); mNvcacheSupport = value; }
        }
        public bool PortMultiplierBootSupport
        {
            get { return mPortMultiplierBootSupport; }
            set { CheckLock(); mPortMultiplierBootSupport = value; }
        }
        public bool DisableEsataSpanningSupport
        {
            get { return mDisableEsataSpanningSupport; }
            set { CheckLock(); mDisableEsataSpanningSupport = value; }
        }

        public bool LockedDiskUnlockSupport
        {
            get { return mLockedDiskUnlockSupport; }
            set { CheckLock(); mLockedDiskUnlockSupport = value; }
        }

        public bool CacheSizeTuningSupport
        {
            get
            {
                // The setting is read on every get. Null or empty means no override, and only
                // "true" in any case (for example "TRUE") enables it. Values such as "1" or "yes"
                // fall through to the stored field.
                string cacheSizeTuningSupport = System.Configuration.ConfigurationManager.AppSettings["CacheSizeTuningSupport"];
                if ((!String.IsNullOrEmpty(cacheSizeTuningSupport)) &&
                    (cacheSizeTuningSupport.Equals("true", StringComparison.OrdinalIgnoreCase)))
                {
                    // With the override on, support is reported even if the stored field is false.
                    return true;
                }
                return mCacheSizeTuningSupport;
            }
            set { CheckLock(); mCacheSizeTuningSupport = value; }
        }

        public VolCacheSize CurrentVolCacheSize
        {
            get
            {
                string cacheSizeTuningSupport = System.Configuration.ConfigurationManager.AppSettings["CacheSizeTuningSupport"];
                if ((!String.IsNullOrEmpty(cacheSizeTuningSupport)) &&
                    (cacheSizeTuningSupport.Equals("true", StringComparison.OrdinalIgnoreCase)))
                {
                    // With the override on, the current size is reported as 4MB whatever was
                    // stored or set.
                    return VolCacheSize.Size4MB;
                }
                return mCurrentVolCacheSize;
            }
            // The setter still stores the value, and the getter returns it whenever the override
            // is off.
            set { CheckLock(); mCurrentVolCacheSize = value; }
        }

        public VolCacheSize UpdatedVolCacheSize
        {
            get { return mUpdatedVolCacheSize; }
            set { CheckLock(); mUpdatedVolCacheSize = value; }
        }

        public bool VolCacheSize4MBSupported
        {
            get
            {
                // Same test as in CacheSizeTuningSupport. It is repeated in all four overriding
                // getters, so changing the rule means editing each copy.
                string cacheSizeTuningSupport = System.Configuration.ConfigurationManager.AppSettings["CacheSizeTuningSupport"];
                if ((!String.IsNullOrEmpty(cacheSizeTuningSupport)) &&
                    (cacheSizeTuningSupport.Equals("true", StringComparison.OrdinalIgnoreCase)))
                {
                    return true;
                }
                return mVolCacheSize4MBSupported;
            }
            set { CheckLock(); mVolCacheSize4MBSupported = value; }
        }

        public bool VolCacheSize16MBSupported
        {
            get
            {
                string cacheSizeTuningSupport = System.Configuration.ConfigurationManager.AppSettings["CacheSizeTuningSupport"];
                if ((!String.IsNullOrEmpty(cacheSizeTuningSupport)) &&
                    (cacheSizeTuningSupport.Equals("true", StringComparison.OrdinalIgnoreCase)))
                {
                    return true;
                }
                return mVolCacheSize16MBSupported;
            }
            set { CheckLock(); mVolCacheSize16MBSupported = value; }
        }

        public bool Allow2TBMigration
        {
            get { return mAllow2TBMigration; }
            set { CheckLock(); mAllow2TBMigration = value; }
        }
        #endregion

        #region constructor
        /// <summary>
        /// All fields start at their defaults: null strings, zero limits, false flags and the
        /// default VolCacheSize value.
        /// </summary>
        public ControllerTable() { }

        #endregion

        #region public methods
        /// <summary>
        /// updatedTable must not be null, because its properties are read without a check. Fields
        /// are compared in declaration order, and each differing value is copied before its
        /// notification fires. A handler therefore sees that field's new value, while fields later
        /// in the list may still hold old values.
        /// </summary>
        public void Update(ControllerTable updatedTable)
        {
            // String fields use C# string equality, which compares contents. Two nulls count as
            // equal, and null against an empty string counts as a change.
            if (mHardwareVersion != updatedTable.HardwareVersion)
            {
                mHardwareVersion = updatedTable.HardwareVersion;
                OnPropertyChanged("HardwareVersion");
            }
            if (mOromVersion != updatedTable.OromVersion)
            {
                mOromVersion = updatedTable.OromVersion;
                OnPropertyChanged("OromVersion");
            }
            if (mDriverVersion != updatedTable.DriverVersion)
            {
                mDriverVersion = updatedTable.DriverVersion;
                OnPropertyChanged("DriverVersion");
            }
            if (mMiddlewareVersion != updatedTable.MiddlewareVersion)
            {
                mMiddlewareVersion = updatedTable.MiddlewareVersion;
                OnPropertyChanged("MiddlewareVersion");
            }
            if (mControllerName != updatedTable.ControllerName)
            {
                mControllerName = updatedTable.ControllerName;
                OnPropertyChanged("ControllerName");
            }
            if (mMaxDisksPerArray != updatedTable.MaxDisksPerArray)
            {
                mMaxDisksPerArray = updatedTable.MaxDisksPerArray;
                OnPropertyChanged("MaxDisksPerArray");
            }
            if (mMaxDisksSupported != updatedTable.MaxDisksSupported)
            {
                mMaxDisksSupported = updatedTable.MaxDisksSupported;
                OnPropertyChanged("MaxDisksSupported");
            }
            if (mMaxVolumesPerArray != updatedTable.MaxVolumesPerArray)
            {
                mMaxVolumesPerArray = updatedTable.MaxVolumesPerArray;
                OnPropertyChanged("MaxVolumesPerArray");
            }
            if (mMaxVolumes != updatedTable.MaxVolumes)
            {
                mMaxVolumes = updatedTable.MaxVolumes;
                OnPropertyChanged("MaxVolumes");
            }
            if (mRaidSupport != updatedTable.RaidSupport)
            {
                mRaidSupport = updatedTable.RaidSupport;
                OnPropertyChanged("RaidSupport");
            }
			if (mLocateLedSupport != updatedTable.LocateLedSupport)
			{
				mLocateLedSupport = updatedTable.LocateLedSupport;
				OnPropertyChanged("LocateLedSupport");
			}
            if (mItmSupport != updatedTable.ItmSupport)
            {
                mItmSupport = updatedTable.ItmSupport;
                OnPropertyChanged("ItmSupport");
            }
			if (mTwoTBVolumeSupport != updatedTable.TwoTBVolumeSupport)
			{
				mTwoTBVolumeSupport = updatedTable.TwoTBVolumeSupport;
				OnPropertyChanged("TwoTBVolumeSupport");
			}
            if (mTwoTBDiskSupport != updatedTable.TwoTBDiskSupport)
            {
                mTwoTBDiskSupport = updatedTable.TwoTBDiskSupport;
                OnPropertyChanged("TwoTBDiskSupport");
            }
            if (mNvcacheSupport != updatedTable.NvcacheSupport)
            {
                mNvcacheSupport = updatedTable.NvcacheSupport;
                OnPropertyChanged("NvcacheSupport");
            }
            if (mPortMultiplierBootSupport != updatedTable.PortMultiplierBootSupport)
            {
                mPortMultiplierBootSupport = updatedTable.PortMultiplierBootSupport;
                OnPropertyChanged("PortMultiplierBootSupport");
            }
            if (mDisableEsataSpanningSupport != updatedTable.DisableEsataSpanningSupport)
            {
                mDisableEsataSpanningSupport = updatedTable.DisableEsataSpanningSupport;
                OnPropertyChanged("DisableEsataSpanningSupport");
            }
            if (mLockedDiskUnlockSupport != updatedTable.LockedDiskUnlockSupport)
            {
                mLockedDiskUnlockSupport = updatedTable.LockedDiskUnlockSupport;
                OnPropertyChanged("LockedDiskUnlockSupport");
            }
            // The source's getter is read here, so with the override on the copied value is true
            // even if the source's stored field is false. The comparison is against this
            // instance's raw field, not its overridden getter.
            if (mCacheSizeTuningSupport != updatedTable.CacheSizeTuningSupport)
            {
                mCacheSizeTuningSupport = updatedTable.CacheSizeTuningSupport;
                OnPropertyChanged("CacheSizeTuningSupport");
            }
            // Under the override the source also reports Size4MB, and that value gets stored.
            // Because the raw field is compared, a notification fires when the stored size
            // differs, even though this instance's getter already returned Size4MB.
            if (mCurrentVolCacheSize != updatedTable.CurrentVolCacheSize)
            {
                mCurrentVolCacheSize = updatedTable.CurrentVolCacheSize;
                OnPropertyChanged("CurrentVolCacheSize");
            }
            if (mUpdatedVolCacheSize != updatedTable.UpdatedVolCacheSize)
            {
                mUpdatedVolCacheSize = updatedTable.UpdatedVolCacheSize;
                OnPropertyChanged("UpdatedVolCacheSize");
            }
            // The two support flags follow the same pattern: with the override on, both stored
            // fields become true after an Update.
            if (mVolCacheSize4MBSupported != updatedTable.VolCacheSize4MBSupported)
            {
                mVolCacheSize4MBSupported = updatedTable.VolCacheSize4MBSupported;
                OnPropertyChanged("VolCacheSize4MBSupported");
            }
            if (mVolCacheSize16MBSupported != updatedTable.VolCacheSize16MBSupported)
            {
                mVolCacheSize16MBSupported = updatedTable.VolCacheSize16MBSupported;
                OnPropertyChanged("VolCacheSize16MBSupported");
            }
            // Last comparison. A field added to the class needs its own block here, or Update will
            // leave that field unchanged.
            if (mAllow2TBMigration != updatedTable.Allow2TBMigration)
            {
                mAllow2TBMigration = updatedTable.Allow2TBMigration;
                OnPropertyChanged("Allow2TBMigration");
            }
        }

        #endregion
    }
}
