/*
 * Serializable action holding only a volume handle, set once by the constructor.
 */
namespace IAStorUtil.StorageAction
{
    [System.SerializableAttribute()]
    public sealed class VolumeDelete : BaseAction
    {
        public uint Handle { get; private set; }
        public VolumeDelete(uint handle)
        {
            Handle = handle;
        }
    }
}
