/*
 * Pins RaidLevelTable's capacity estimates, its set of supported disk counts and the order
 * SortRaidLevels produces. The size estimates are traced from a per-disk size of 1000.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace IAStorUtil.Tests
{
    public class RaidLevelTests
    {
        [Fact]
        public void EstimateVolumeSizeFollowsEachLevelsLayout()
        {
            // RAID 0 adds up every disk, 4 × 1000. RAID 10 gives half the total even for three
            // disks, 3 × 1000 / 2 = 1500. RAID 5 gives up one disk to parity, (4 − 1) × 1000. RAID
            // 1 keeps one disk's size.
            Assert.Equal(4000u, RaidLevelTable.EstimateVolumeSize(RaidType.Raid0, 4, 1000));
            Assert.Equal(1500u, RaidLevelTable.EstimateVolumeSize(RaidType.Raid10, 3, 1000));
            Assert.Equal(3000u, RaidLevelTable.EstimateVolumeSize(RaidType.Raid5, 4, 1000));
            Assert.Equal(1000u, RaidLevelTable.EstimateVolumeSize(RaidType.Raid1, 2, 1000));
            // The instance overload uses the table's own RaidLevel, here Irrt, which also keeps
            // one disk's size.
            Assert.Equal(1000u, new RaidLevelTable { RaidLevel = RaidType.Irrt }.EstimateVolumeSize(2, 1000));
            // RAID 1E has no estimate and gives 0, and so does a count of zero disks.
            Assert.Equal(0u, RaidLevelTable.EstimateVolumeSize(RaidType.Raid1E, 3, 1000));
            Assert.Equal(0u, RaidLevelTable.EstimateVolumeSize(RaidType.Raid0, 0, 1000));
        }

        [Fact]
        public void DiskCountsAreCheckedAndTheNextLargerOneFound()
        {
            RaidLevelTable level = new RaidLevelTable();
            // The counts are added out of order, as 4, 2, 6.
            foreach (uint count in new uint[] { 4, 2, 6 })
            {
                level.DiskCountsSupported.Add(count);
            }
            Assert.True(level.SupportDiskCount(4));
            Assert.False(level.SupportDiskCount(3));
            // GetNextSupportedCount returns the smallest supported count above its argument: 4
            // after 2, 2 after 0, and 0 when nothing is larger than 6.
            Assert.Equal(4, level.GetNextSupportedCount(2));
            Assert.Equal(2, level.GetNextSupportedCount(0));
            Assert.Equal(0, level.GetNextSupportedCount(6));
        }

        [Fact]
        public void SortRaidLevelsPutsRecoveryFirstAndUnlistedLevelsLast()
        {
            List<RaidLevelTable> levels = new[] { RaidType.RaidSdr0, RaidType.Raid10, RaidType.Raid5, RaidType.Raid0, RaidType.Raid1E, RaidType.Raid1, RaidType.Irrt }
                .Select(type => new RaidLevelTable { RaidLevel = type }).ToList();
            // SortRaidLevels fits the Comparison delegate, so List.Sort takes the method group
            // directly.
            levels.Sort(RaidLevelTable.SortRaidLevels);
            Assert.Equal<RaidType>(new[] { RaidType.Irrt, RaidType.Raid1, RaidType.Raid1E, RaidType.Raid0, RaidType.Raid5, RaidType.Raid10, RaidType.RaidSdr0 },
                levels.Select(level => level.RaidLevel).ToArray());
        }
    }
}
