/*
 * Action request that holds a single handle value, fixed when the action is constructed.
 */
using System;

namespace IAStorUtil.StorageAction
{
    [Serializable]
    public sealed class DiskMarkOffline : BaseAction
    {
        public DiskMarkOffline(uint handle)
        {
            Handle = handle;
        }

        public uint Handle { get; private set; }
    }
}
