/*
 * Serializable BaseAction carrying a single uint Handle, which only the constructor can set.
 */
using System;

namespace IAStorUtil.StorageAction
{
    [Serializable]
    public sealed class ArrayEnableWriteCache : BaseAction
    {
        public ArrayEnableWriteCache(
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
