/*
 * Serializable action holding only a disk handle, set once by the constructor.
 */
namespace IAStorUtil.StorageAction
{
    [System.SerializableAttribute()]
    public sealed class DiskResetSmart : BaseAction
    {
        public uint Handle { get; private set; }

        public DiskResetSmart(uint handle)
        {
            Handle = handle;
        }
    }
}
