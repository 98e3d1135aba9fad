/*
 * Holds the storage snapshot as seven collections of table records. Each collection is created
 * empty with the object and exposed through a getter only, so callers add to or clear the
 * collection itself instead of replacing it. Lookups by Id walk the matching collection in order
 * through one generic helper, and ContainsDisk and ContainsVolume are built on those lookups.
 */
using System;
using System.Collections.ObjectModel;

namespace IAStorUtil
{
    /// <summary>
    /// Snapshot of the storage system: one collection per table type. It crosses remoting as a
    /// whole and is saved as XML by SavedSystemState.
    /// </summary>
    [Serializable]
    public class SystemData
    {
        #region private
        /// <summary>
        /// Initialising the fields here means a newly constructed snapshot has empty collections,
        /// not null ones.
        /// </summary>
        private Collection<ArrayTable> mArrays = new Collection<ArrayTable>();
        private Collection<ControllerTable> mControllers = new Collection<ControllerTable>();
        private Collection<DiskTable> mDisks = new Collection<DiskTable>();
        private Collection<NVCacheTable> mNvcs = new Collection<NVCacheTable>();
        private Collection<PortTable> mPorts = new Collection<PortTable>();
        private Collection<RaidLevelTable> mRaidLevels = new Collection<RaidLevelTable>();
        private Collection<VolumeTable> mVolumes = new Collection<VolumeTable>();
        #endregion

        #region properties
        public Collection<ArrayTable> Arrays
        {
            get { return mArrays; }
        }

        public Collection<ControllerTable> Controllers
        {
            get { return mControllers; }
        }

        public Collection<DiskTable> Disks
        {
            get { return mDisks; }
        }

        public Collection<NVCacheTable> Nvcs
        {
            get { return mNvcs; }
        }

        public Collection<PortTable> Ports
        {
            get { return mPorts; }
        }

        public Collection<RaidLevelTable> RaidLevels
        {
            get { return mRaidLevels; }
        }

        public Collection<VolumeTable> Volumes
        {
            get { return mVolumes; }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Each lookup returns the first table whose Id matches, or null when none does.
        /// </summary>
        public ArrayTable GetArrayById(uint id)
        {
            return findById(mArrays, id);
        }

        public ControllerTable GetControllerById(uint id)
        {
            return findById(mControllers, id);
        }

        public DiskTable GetDiskById(uint id)
        {
            return findById(mDisks, id);
        }

        public NVCacheTable GetNvcById(uint id)
        {
            return findById(mNvcs, id);
        }

        public RaidLevelTable GetRaidLevelById(uint id)
        {
            return findById(mRaidLevels, id);
        }

        public VolumeTable GetVolumeById(uint id)
        {
            return findById(mVolumes, id);
        }

        /// <summary>
        /// For example, after a disk with Id 3 is added, ContainsDisk(3) is true and
        /// ContainsDisk(4) is false, because GetDiskById(4) returns null.
        /// </summary>
        public bool ContainsDisk(uint id)
        {
            return GetDiskById(id) != null;
        }

        /// <summary>
        /// Only volumes are searched, so an Id that belongs to a disk does not count:
        /// ContainsVolume(3) is false when only disk 3 exists.
        /// </summary>
        public bool ContainsVolume(uint id)
        {
            return GetVolumeById(id) != null;
        }
        #endregion

        #region private methods
        /// <summary>
        /// A linear scan in collection order, so the cost grows with the collection. When Ids are
        /// duplicated, the earliest added table wins, and an empty collection gives null. The
        /// BaseTable constraint supplies Id and makes T a reference type, which lets null be
        /// returned.
        /// </summary>
        private static T findById<T>(Collection<T> tables, uint id) where T : BaseTable
        {
            foreach (T table in tables)
            {
                if (table.Id == id)
                {
                    return table;
                }
            }
            return null;
        }
        #endregion
    }
}
