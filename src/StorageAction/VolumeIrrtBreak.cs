/*
 * A serializable BaseAction that only carries a UInt32 handle, which is set once in the
 * constructor and is read-only afterwards.
 */
using System;

namespace IAStorUtil.StorageAction
{
    [Serializable]
    public sealed class VolumeIrrtBreak : BaseAction
    {
        public VolumeIrrtBreak(UInt32 handle)
        {
            Handle = handle;
        }

        public UInt32 Handle
        {
            get;
            private set;
        }
    }
}
