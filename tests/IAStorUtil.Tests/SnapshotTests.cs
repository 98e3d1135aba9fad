/*
 * Checks that SavedSystemState writes the sample system to SystemData.xml and reads it back with
 * its ids and links intact, and that an unreadable file reads as null. Saving is gated on an
 * earlier read: a save made before any read leaves no file.
 */
using System.IO;
using Xunit;

namespace IAStorUtil.Tests
{
    [Collection("Working folder files")]
    public class SnapshotTests
    {
        // Under Mono the common program files folder is empty text, so the snapshot is this file
        // in the working folder.
        private const string FilePath = "SystemData.xml";

        [Fact]
        public void SavesOnlyAfterAReadAndReadsBackWhatWasSaved()
        {
            // Starting without a file means the first read has nothing to load.
            File.Delete(FilePath);
            SystemData data = Sample.Create();
            SavedSystemState.SaveSystemState(data);
            // This first save comes before any read and writes nothing.
            Assert.False(File.Exists(FilePath));
            Assert.Null(SavedSystemState.ReadSystemState());

            try
            {
                // After the read above, the same save now writes the file.
                SavedSystemState.SaveSystemState(data);
                SystemData read = SavedSystemState.ReadSystemState();
                Assert.Equal(new[] { "SN-A", "SN-B" }, new[] { read.Disks[0].SerialNo, read.Disks[1].SerialNo });
                Assert.Equal(data.Disks[1].PortId, read.GetDiskById(2).PortId);
                VolumeTable volume = read.GetVolumeById(1);
                Assert.Equal("Volume_0000", volume.VolumeName);
                Assert.Equal(data.Volumes[0].StripSize, volume.StripSize);
                // Links survive the round trip: the volume's RaidLevelId still resolves to the
                // RAID 1 entry.
                Assert.Equal(RaidType.Raid1, read.GetRaidLevelById(volume.RaidLevelId).RaidLevel);

                // Truncated XML makes the read return null instead of throwing.
                File.WriteAllText(FilePath, "<SystemData><Disks>");
                Assert.Null(SavedSystemState.ReadSystemState());
            }
            finally
            {
                File.Delete(FilePath);
            }
        }
    }
}
