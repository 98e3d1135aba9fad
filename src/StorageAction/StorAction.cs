using System;
using IAStorCommon;
using System.Collections.ObjectModel;

namespace IAStorUtil.StorageAction
{
    /// <summary>
    ///  Used for serializing Verify Parity Opearation
    ///  inputs from User
    /// </summary>
    [Serializable()]
    public sealed class VolumeVerifyParity : BaseAction
    {
        /// <summary>
        /// Handle and Repair have private setters, so they are fixed once constructed.
        /// </summary>
        public VolumeVerifyParity(uint handle, bool repair)
        {
            Handle = handle;
            Repair = repair;
        }

        public uint Handle { get; private set; }
        public bool Repair { get; private set; }
    }

    /// <summary>
    /// Used for serializing input to Modify
    /// action for a Volume
    /// </summary>
    [Serializable]
    public sealed class VolumeModify : BaseAction
    {
        public VolumeModify()
        {
            // Created here so NonSourceDisks is never null after construction. The private setter
            // means callers add to it rather than replace it.
            NonSourceDisks = new Collection<uint>();
        }

        public uint Source { get; set; }
        public Collection<uint> NonSourceDisks { get; private set; }
        public String VolumeName { get; set; }
        public StripSize StripSize { get; set; }
        public RaidType RaidLevel { get; set; }
        public uint Size { get; set; }

        public void SetSizeToNoModify()
        {
            // uint.MaxValue, 4294967295, marks the size as not to be modified.
            Size = uint.MaxValue;
        }

        public void SetValidateExpansion()
        {
            // One below the no-modify marker, so the two sentinels stay distinct. A later Size
            // assignment overwrites the marker but leaves ValidateOnly set.
            Size = 4294967294;
            ValidateOnly = true;
        }

        /// <summary>
        /// Far below both sentinels at the top of the uint range, so it is never mistaken for
        /// either.
        /// </summary>
        public void SetSizeToMaximum()
        {
            // arbitrary value, expected to be large enough
            // to encompass the full array
            Size = 134217727;
        }

        /// <summary>
        /// Set to true only by SetValidateExpansion; otherwise it stays at its default of false.
        /// </summary>
        public bool ValidateOnly { get; set; }
        public bool ManualSyncMode { get; set; }
    }

    /// <summary>
    /// Action used to serialize Mark as Spare request
    /// to back-end.
    /// </summary>
    [Serializable]
    public sealed class DiskMarkAsSpare : BaseAction
    {
        public DiskMarkAsSpare(uint handle)
        {
            Handle = handle;
        }

        public uint Handle { get; private set; }
    }

    /// <summary>
    /// Action used to serialize claim request
    /// to back-end.
    /// </summary>
    [Serializable]
    public sealed class DiskClaim : BaseAction
    {
        public DiskClaim(uint handle)
        {
            Handle = handle;
        }

        public uint Handle { get; private set; }
    }

    /// <summary>
    /// Action used to serialize mark as normal
    /// request to back-end.
    /// </summary>
    [Serializable]
    public sealed class DiskMarkAsNormal : BaseAction
    {
        public DiskMarkAsNormal(uint handle)
        {
            Handle = handle;
        }

        public uint Handle { get; private set; }
    }

    /// <summary>
    /// Action used to serialize mark as failed
    /// request to back-end.
    /// </summary>
    [Serializable]
    public sealed class DiskMarkAsFailed : BaseAction
    {
        public DiskMarkAsFailed(uint handle)
        {
            Handle = handle;
        }

        public uint Handle { get; private set; }
    }

    [Serializable]
    public sealed class VolumeRebuild : BaseAction
    {
        /// <summary>
        /// Volume handle first, then disk handle. Both are uint, so swapped arguments still
        /// compile.
        /// </summary>
        public VolumeRebuild(uint volumeHandle, uint diskHandle)
        {
            VolumeHandle = volumeHandle;
            DiskHandle = diskHandle;
        }

        public uint VolumeHandle { get; private set; }
        public uint DiskHandle { get; private set; }
    }

    /// <summary>
    /// Action used to serialize Disable Array disk Write Cache
    /// request to the back-end.
    /// </summary>
    [Serializable]
    public sealed class ArrayDisableWriteCache : BaseAction
    {
        public ArrayDisableWriteCache(uint handle)
        {
            Handle = handle;
        }

        public uint Handle { get; private set; }
    }
}
