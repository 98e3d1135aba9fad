/*
 * Serializable table of cache state: serial number, accelerated volume and disk handles, the
 * volume used as cache, size, mode, health and mode-change progress. Each public setter calls the
 * inherited CheckLock before storing its value. Update instead copies values from another table
 * straight into the backing fields and raises OnPropertyChanged only for the fields whose value
 * actually differs, so one merge can produce anywhere from zero to eight notifications.
 */
using System;

namespace IAStorUtil {
    [Serializable]
    public class NVCacheTable : BaseTable {

        #region Fields

        private string mSerialNo;
        private uint mAccelVolHandle;
        private uint mAccelDiskHandle;
        private uint mVolUsedAsCache;
        private uint mCacheSize;
        private NVCacheMode mNvcacheMode;
        private NVCacheHealth mCacheHealth;
        private double mModeChangePercentComplete;

        #endregion

        #region Properties

        public string SerialNo {
            get {
                return mSerialNo;
            }
            set {
                // Every setter runs CheckLock before the assignment, so whatever it enforces
                // applies equally to all eight properties.
                CheckLock();
                mSerialNo = value;
            }
        }

        public uint AcceleratedVolHandle {
            get {
                return mAccelVolHandle;
            }
            set {
                CheckLock();
                mAccelVolHandle = value;
            }
        }
        
        public uint AcceleratedDiskHandle {
            get {
                return mAccelDiskHandle;
            }
            set {
                CheckLock();
                mAccelDiskHandle = value;
            }
        }
        
        public uint VolUsedAsCache {
            get {
                return mVolUsedAsCache;
            }
            set {
                CheckLock();
                mVolUsedAsCache = value;
            }
        }

        public uint CacheSize {
            get {
                return mCacheSize;
            }
            set {
                CheckLock();
                mCacheSize = value;
            }
        }

        public NVCacheMode NvcacheMode {
            get {
                return mNvcacheMode;
            }
            set {
                CheckLock();
                mNvcacheMode = value;
            }
        }

        public NVCacheHealth CacheHealth {
            get {
                return mCacheHealth;
            }
            set {
                CheckLock();
                mCacheHealth = value;
            }
        }

        public double ModeChangePercentComplete {
            get {
                return mModeChangePercentComplete;
            }
            set {
                CheckLock();
                mModeChangePercentComplete = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Merges another table into this one field by field; a null argument throws
        /// NullReferenceException on the first access. Writes go to the fields, not the properties,
        /// so CheckLock is not called here. Each event fires after its field is assigned, so
        /// handlers already read the new value.
        /// </summary>
        public void Update(NVCacheTable updatedTable) {
            // String != compares contents, so an equal serial number held in a different string
            // instance raises no event.
            if (mSerialNo != updatedTable.SerialNo) {
                mSerialNo = updatedTable.SerialNo;
                OnPropertyChanged("SerialNo");
            }
            if( mAccelVolHandle != updatedTable.AcceleratedVolHandle)
            {
                mAccelVolHandle = updatedTable.AcceleratedVolHandle;
                OnPropertyChanged("AcceleratedVolHandle");
            }
            if (mAccelDiskHandle != updatedTable.AcceleratedDiskHandle) {
                mAccelDiskHandle = updatedTable.AcceleratedDiskHandle;
                OnPropertyChanged("AcceleratedDiskHandle");
            }
            if (mVolUsedAsCache != updatedTable.VolUsedAsCache) {
                mVolUsedAsCache = updatedTable.VolUsedAsCache;
                OnPropertyChanged("VolUsedAsCache");
            }
            if( mCacheSize != updatedTable.CacheSize )
            {
                mCacheSize = updatedTable.CacheSize;
                OnPropertyChanged("CacheSize");
            }
            // Health is compared before mode here, so when both change, the CacheHealth
            // notification arrives before the NvcacheMode one.
            if( mCacheHealth != updatedTable.CacheHealth)
            {
                mCacheHealth = updatedTable.CacheHealth;
                OnPropertyChanged("CacheHealth");
            }
            if( mNvcacheMode != updatedTable.NvcacheMode)
            {
                mNvcacheMode = updatedTable.NvcacheMode;
                OnPropertyChanged("NvcacheMode");
            }
            // Exact double comparison: 42.5 against 42.5 raises nothing, 42.5001 raises, and NaN
            // never equals itself, so an incoming NaN raises every time.
            if(mModeChangePercentComplete != updatedTable.ModeChangePercentComplete)
            {
                mModeChangePercentComplete = updatedTable.ModeChangePercentComplete;
                OnPropertyChanged("ModeChangePercentComplete");
            }
        }

        #endregion


    }
}
