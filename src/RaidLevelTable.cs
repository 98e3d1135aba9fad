/*
 * Holds one RAID level's capabilities on a controller: default strip sizes and the supported
 * migrations, disk counts and strip sizes. Redundancy, a sort rank used by SortRaidLevels and
 * capacity estimates from EstimateVolumeSize all derive from RaidLevel alone. The disk-count
 * helpers check whether a count is allowed and which allowed count comes next. Update merges a
 * freshly read table into this one field by field and raises a property-change notification only
 * for values that differ.
 */
using System;
using System.Collections.ObjectModel;
using IAStorUtil;
using IAStorCommon;

namespace IAStorUtil
{
    // Data container class for table of RAID level data.
    [Serializable]
    public class RaidLevelTable : BaseTable
    {
        private uint mControllerId;
        private StripSize mDefaultStripSize;
        private RaidType mRaidLevel;
        private StripSize mDefaultIntelSsdStripSize;
        /// <summary>
        /// The collections start empty and are exposed only through getters, so callers fill them
        /// in place; Update may swap in another table's instances.
        /// </summary>
        private Collection<RaidType> mMigrationsSupported = new Collection<RaidType>();
        private Collection<RaidType> mMigrationsDiskAdd = new Collection<RaidType>();
        private Collection<uint> mDiskCountsSupported = new Collection<uint>();
        private Collection<StripSize> mStripSizesSupported = new Collection<StripSize>();

        public RaidLevelTable()
        {
        }

        /// <summary>
        /// Each setter calls CheckLock from BaseTable before storing, but Update assigns the fields
        /// directly and does not go through it.
        /// </summary>
        public uint ControllerId
        {
            get { return mControllerId; }
            set { CheckLock(); mControllerId = value; }
        }

        public StripSize DefaultStripSize
        {
            get { return mDefaultStripSize; }
            set { CheckLock(); mDefaultStripSize = value; }
        }

        public RaidType RaidLevel
        {
            get { return mRaidLevel; }
            set { CheckLock(); mRaidLevel = value; }
        }

        public Collection<RaidType> MigrationsSupported
        {
            get { return mMigrationsSupported; }
        }

        public Collection<RaidType> MigrationsDiskAdd
        {
            get { return mMigrationsDiskAdd; }
        }

        public Collection<uint> DiskCountsSupported
        {
            get { return mDiskCountsSupported; }
        }

        public StripSize DefaultIntelSsdStripSize
        {
            get { return mDefaultIntelSsdStripSize; }
            set { CheckLock(); mDefaultIntelSsdStripSize = value; }
        }


        public Collection<StripSize> StripSizesSupported
        {
            get { return mStripSizesSupported; }
        }

        // Ture if this level contains blocks for mirror copy (redundant)
        public bool IsRedundant
        {
            get
            {
                // Only Raid0 and RaidSdr0 report false; Raid10 and any type not listed fall to the
                // default case and report true.
                switch (mRaidLevel)
                {
                    case RaidType.Raid0:
                    case RaidType.RaidSdr0:
                        return false;

                    case RaidType.Raid1:
                    case RaidType.Raid1E:
                    case RaidType.Raid5:
                    case RaidType.Irrt:
                    default:
                        return true;
                }
            }
        }

        public int SortOrder
        {
            get
            {
                // Types without a case, such as RaidSdr0, keep 10 and sort after the six listed
                // levels.
                int sortOrder = 10;

                switch (mRaidLevel)
                {
                    case RaidType.Irrt:
                        sortOrder = 1;
                        break;

                    case RaidType.Raid1:
                        sortOrder = 2;
                        break;

                    case RaidType.Raid1E:
                        sortOrder = 3;
                        break;

                    case RaidType.Raid0:
                        sortOrder = 4;
                        break;

                    case RaidType.Raid5:
                        sortOrder = 5;
                        break;

                    case RaidType.Raid10:
                        sortOrder = 6;
                        break;
                }

                return sortOrder;
            }
        }

        public static bool SupportsStripSize(RaidType type)
        {
            return (type == (RaidType.Raid0) ||
                    type == (RaidType.Raid5) ||
                    type == (RaidType.Raid10) ||
                    type == (RaidType.RaidSdr0));
        }

        /// <summary>
        /// Shaped as a Comparison&lt;RaidLevelTable&gt; that orders by ascending SortOrder; for
        /// example, Raid1 (rank 2) against Raid0 (rank 4) gives -1. A null on either side returns
        /// 0.
        /// </summary>
        public static int SortRaidLevels(RaidLevelTable level1,
                                         RaidLevelTable level2)
        {
            int compare = 0;
            if (level1 != null && level2 != null)
            {
                if (level1.SortOrder == level2.SortOrder)
                {
                    compare = 0;
                }
                else if (level1.SortOrder > level2.SortOrder)
                {
                    compare = 1;
                }
                else
                {
                    compare = -1;
                }
            }
            return compare;
        }

        /// <summary>
        /// Linear scan; int and uint are both widened to long for the comparison, so a negative
        /// count never matches.
        /// </summary>
        public bool SupportDiskCount(int count)
        {
            bool answer = false;
            foreach (uint support in mDiskCountsSupported)
            {
                if (count == support)
                {
                    answer = true;
                    break;
                }
            }

            return answer;
        }

        // uint.MaxValue isn't in CF, use this equivilent
        public int GetNextSupportedCount(int current)
        {
            // Finds the smallest supported count strictly greater than current, in any list order.
            // For example, with supported counts {2, 3, 4}, current 2 gives 3 and current 4 gives
            // 0.
            int count = int.MaxValue;
            int min = int.MaxValue;
            foreach (uint support in mDiskCountsSupported)
            {
                count = (int)support;
                if (count > current
                    && count < min)
                {
                    min = count;
                }
            }

            // returning 0 to indicate none supported
            return (min != int.MaxValue) ? min : 0;
        }

        // it is left to the caller to ensure minSizeMB is proper for raid level
        public static uint EstimateVolumeSize(RaidType type,
                                              uint diskCount,
                                              uint minSizeMB)
        {
            // Capacity in MB from the smallest member's size: Raid0 gives n*size, Raid10 half of
            // that, Raid5 (n-1)*size, and Raid1 and Irrt one member. For example, Raid5 with 4
            // disks of 1000 MB gives 3000. Zero disks, or types with no case such as Raid1E and
            // RaidSdr0, give 0.
            uint volumeSize = 0;
            if (diskCount > 0)
            {
                // int's sufficient, <=~1000 disks on StorMgmt. MAX_VDISKS_IN_CFG
                switch (type)
                {
                    case RaidType.Raid0:
                        volumeSize = minSizeMB * diskCount;
                        break;

                    case RaidType.Raid10:
                        // Integer division rounds down, for example 3 disks of 1001 MB give 3003 /
                        // 2 = 1501.
                        volumeSize = (minSizeMB * diskCount) / 2;
                        break;

                    case RaidType.Raid5:
                        volumeSize = minSizeMB * (diskCount - 1);
                        break;

                    case RaidType.Irrt:
                    case RaidType.Raid1:
                        volumeSize = minSizeMB;
                        break;
                }
            }

            return volumeSize;
        }

        public uint EstimateVolumeSize(uint diskCount,
                                       uint minSizeMB)
        {
            // Applies the static estimate to this table's own RaidLevel.
            return EstimateVolumeSize(RaidLevel, diskCount, minSizeMB);
        }

        /// <summary>
        /// Copies each value that differs from updatedTable and raises OnPropertyChanged with that
        /// property's name, so unchanged properties raise nothing. updatedTable must not be null.
        /// </summary>
        public void Update(RaidLevelTable updatedTable)
        {
            // Controller Id
            if (this.mControllerId != updatedTable.ControllerId)
            {
                this.mControllerId = updatedTable.ControllerId;
                OnPropertyChanged("ControllerId");
            }

            // Default strip size
            if (this.mDefaultStripSize != updatedTable.DefaultStripSize)
            {
                this.mDefaultStripSize = updatedTable.DefaultStripSize;
                OnPropertyChanged("DefaultStripSize");
            }

            // Raid level
            if (this.mRaidLevel != updatedTable.RaidLevel)
            {
                this.mRaidLevel = updatedTable.RaidLevel;
                OnPropertyChanged("RaidLevel");
            }

            // Migrations supported
            if (this.mMigrationsSupported != updatedTable.MigrationsSupported)
            {
                this.mMigrationsSupported = updatedTable.MigrationsSupported;
                OnPropertyChanged("MigrationsSupported");
            }

            // Migrations with new disk added
            if (this.mMigrationsDiskAdd != updatedTable.MigrationsDiskAdd)
            {
                this.mMigrationsDiskAdd = updatedTable.MigrationsDiskAdd;
                OnPropertyChanged("MigrationsDiskAdd");
            }

            // Disk counts supported
            if (this.mDiskCountsSupported != updatedTable.DiskCountsSupported)
            {
                this.mDiskCountsSupported = updatedTable.DiskCountsSupported;
                OnPropertyChanged("DiskCountsSupported");
            }

            // Strip sizes supported
            if (this.mStripSizesSupported != updatedTable.StripSizesSupported)
            {
                this.mStripSizesSupported = updatedTable.StripSizesSupported;
                OnPropertyChanged("StripSizesSupported");
            }

            if (this.mDefaultIntelSsdStripSize
                != updatedTable.DefaultIntelSsdStripSize)
            {
                this.mDefaultIntelSsdStripSize
                    = updatedTable.DefaultIntelSsdStripSize;
                OnPropertyChanged("DefaultIntelSsdStripSize");
            }
        }

        public override string ToString()
        {
            // Returns the enum name of RaidLevel, for example Raid5.
            return mRaidLevel.ToString();
        }
    }
}
