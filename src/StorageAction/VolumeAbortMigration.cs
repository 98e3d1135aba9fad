/*
 * Serializable action holding only a volume handle, set once by the constructor.
 */
namespace IAStorUtil.StorageAction
{
    [System.SerializableAttribute()]
    public sealed class VolumeAbortMigration : BaseAction
    {
        public uint Handle { get; private set; }

        public VolumeAbortMigration(uint handle)
        {
            Handle = handle;
        }
    }
}
