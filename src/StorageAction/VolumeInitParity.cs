/*
 * Serializable action holding only a volume handle, set once by the constructor.
 */
namespace IAStorUtil.StorageAction
{
    [System.SerializableAttribute()]
    public sealed class VolumeInitParity : BaseAction
    {
        public uint Handle { get; private set; }

        public VolumeInitParity(uint handle)
        {
            Handle = handle;
        }
    }
}
