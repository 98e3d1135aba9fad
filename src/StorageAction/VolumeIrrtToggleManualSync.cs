/*
 * A serializable BaseAction that only carries a UInt32 handle, which is set once in the
 * constructor and can't be changed afterwards.
 */
using System;

namespace IAStorUtil.StorageAction
{
    [Serializable]
    public sealed class VolumeIrrtToggleManualSync : BaseAction
    {
        public VolumeIrrtToggleManualSync(UInt32 handle)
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
