/*
 * Checks that a VolumeModify action keeps its settings across a BinaryFormatter round trip, and
 * which values its size setters store.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using IAStorCommon;
using IAStorUtil.StorageAction;
using Xunit;

namespace IAStorUtil.Tests
{
    public class StorageActionTests
    {
        [Fact]
        public void ActionSurvivesRemotingSerializationNotYetExecuted()
        {
            VolumeModify action = new VolumeModify { VolumeName = "Vol", StripSize = StripSize.Size128KB, RaidLevel = RaidType.Raid5 };
            action.NonSourceDisks.Add(7);
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, action);
            stream.Position = 0;

            VolumeModify copy = (VolumeModify)formatter.Deserialize(stream);
            Assert.Equal("Vol", copy.VolumeName);
            Assert.Equal(StripSize.Size128KB, copy.StripSize);
            Assert.Equal(RaidType.Raid5, copy.RaidLevel);
            Assert.Equal(7u, Assert.Single(copy.NonSourceDisks));
            // The copy reports NotExecuted as its Error, the state of an action that has not been
            // run.
            Assert.Equal(SdiError.NotExecuted, copy.Error);
        }

        [Fact]
        public void VolumeModifySizeSettersMarkTheirRequests()
        {
            VolumeModify action = new VolumeModify();
            action.SetSizeToNoModify();
            // Each size request is stored as a value in Size: no change is uint.MaxValue, maximum
            // is 134217727, and validate-expansion is uint.MaxValue − 1.
            Assert.Equal(uint.MaxValue, action.Size);
            action.SetSizeToMaximum();
            Assert.Equal(134217727u, action.Size);
            Assert.False(action.ValidateOnly);
            // Only the validate-expansion request also sets ValidateOnly, since SetSizeToMaximum
            // left it false.
            action.SetValidateExpansion();
            Assert.Equal(uint.MaxValue - 1, action.Size);
            Assert.True(action.ValidateOnly);
        }
    }
}
