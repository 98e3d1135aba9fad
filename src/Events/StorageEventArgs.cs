/*
 * Wraps a SystemData object in EventArgs; Data is set only by the constructor.
 */
using System;

namespace IAStorUtil.Events
{
    [Serializable]
    public class StorageEventArgs : EventArgs
    {
        public SystemData Data { get; private set; }
        public StorageEventArgs(SystemData data)
        {
            Data = data;
        }
    }
}
