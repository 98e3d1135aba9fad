using System;
using System.Collections.ObjectModel;

namespace IAStorUtil.StorageAction
{
    /// <summary>
    /// This class creates the IRRT by first resetting the disks to be used
    /// as SDR0 volume source and accelerated disk, and then creating the
    /// IRRT via the changes in the system data.
    /// </summary>
    [System.SerializableAttribute()]
    public sealed class VolumeIrrtCreate : BaseAction
    {
        #region public Attributes
        /// <summary>
        /// SourceDisk and MasterDisk are disk handles, and NonSourceDisks lists the remaining
        /// members. The collection is created in the constructor, so callers add to it rather than
        /// replace it.
        /// </summary>
        public uint SourceDisk
        {
            get;
            set;
        }

        public uint MasterDisk
        {
            get;
            set;
        }

        public Collection<uint> NonSourceDisks
        {
            get;
            private set;
        }

        public string VolumeName
        {
            get;
            set;
        }

        public IAStorCommon.StripSize StripSize
        {
            get;
            set;
        }

        public RaidType RaidLevel
        {
            get;
            set;
        }

        public uint Size
        {
            get;
            set;
        }

        public bool ValidateOnly
        {
            get;
            set;
        }

        public bool ManualSyncMode
        {
            get;
            set;
        }
        #endregion

        public VolumeIrrtCreate()
        {
            NonSourceDisks = new Collection<uint>();
            // Defaults to Irrt. Callers may change it through the public setter.
            RaidLevel = IAStorUtil.RaidType.Irrt;

            // size 0 to represent max
            Size = 0;
        }
    }
}
