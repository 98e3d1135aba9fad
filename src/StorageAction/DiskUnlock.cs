/*
 * Serializable action carrying a disk handle and a password, both set once by the constructor.
 */
namespace IAStorUtil.StorageAction
{
    [System.SerializableAttribute()]
    public sealed class DiskUnlock : BaseAction
    {
        public uint Handle { get; private set; }

        public string Password { get; private set; }

        public DiskUnlock(uint handle, string password)
        {
            Handle = handle;
            Password = password;
        }
    }
}
