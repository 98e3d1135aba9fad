/*
 * Serializable action that bundles a volume handle with a read and a write cache policy. The
 * constructor sets all three together, and code outside the class cannot reassign them.
 */
namespace IAStorUtil.StorageAction
{
    [System.SerializableAttribute()]
    public sealed class VolumeSetCachePolicy : BaseAction
    {
        public uint Handle { get; private set; }

        public CacheReadPolicy ReadPolicy { get; private set; }

        public CacheWritePolicy WritePolicy { get; private set; }

        public VolumeSetCachePolicy(uint handle, CacheReadPolicy readPolicy, CacheWritePolicy writePolicy)
        {
            Handle = handle;
            ReadPolicy = readPolicy;
            WritePolicy = writePolicy;
        }
    }
}
