/*
 * Serializable BaseAction whose only data is a uint Handle fixed by its constructor.
 */
using System;

namespace IAStorUtil.StorageAction
{
    [Serializable]
    public sealed class DiskSetSmart : BaseAction
    {
        public DiskSetSmart(
            uint handle)
        {
            this.Handle = handle;
        }

        public uint Handle
        {
            get;
            private set;
        }
    }
}
