using IAStorCommon;

namespace IAStorUtil.StorageAction
{
    #region Support Enums
    #region ReadPolicy
    /// <summary>
    /// NA (-1) marks that no read policy applies. It lies outside the 0 and 1 range of real
    /// policies.
    /// </summary>
    public enum CacheReadPolicy
    {
        NA = -1,
        Off = 0,        // RSD_CACHE_READ_POLICY_OFF Disable the startup cache's read policy.
        Normal = 1,     // RSD_CACHE_READ_POLICY_NORMAL Normal startup cache read policy.
    };
    #endregion // ReadPolicy

    #region WritePolicy
    public enum CacheWritePolicy
    {
        /// <summary>
        /// NA (-1) marks that no write policy applies. It lies outside the 0 to 3 range of real
        /// policies.
        /// </summary>
        NA = -1,
        Off = 0,        // RSD_CACHE_WRITE_POLICY_OFF Disable the startup cache's write policy.
        WriteToCache = 1,// RSD_CACHE_WRITE_TO_CACHE Write data to the startup cache; an OS "flush" will write all dirty data from the startup cache to disk.
        DriverWriteThru = 2, // RSD_CACHE_WRITE_NOFLUSH Write data to disk and startup cache.  Data might sit in caches awaiting flush or be lost on failure.
        WriteThruCache = 3,     // RSD_CACHE_WRITE_THRU_CACHE Write data to disk and the startup cache, and the device flushes data to media before returning.
    };
    #endregion // WritePolicy
    #endregion // Support Enums
    /// <summary>
    /// Defines the service layer interface.  This allows the data
    /// model to be granular, meaning that it is really a list
    /// of action templates that can be used to interact with the
    /// data model (a functional model).  It also makes the service
    /// intelligent allowing the service to avoid synchronizing
    /// on data model changes that do not affect the volumes
    /// it is mapped to specifically by rules.
    /// </summary>
    /// <remarks>
    /// The service is intelligent because it can evaluate rules to
    /// determine whether the intent of the data model call is
    /// appropriate for the service layer (verb).
    /// 
    /// The service layer is stateless.  The request, target scope,
    /// and completion notification is all that is necessary to
    /// make the call functional.
    /// </remarks>
    #region IStorageAction
    public interface IStorageAction
    {
        /// <summary>
        /// Takes the action by value, unlike IServer.ApplyAction, which takes it by ref. Returns
        /// whether the action was applied.
        /// </summary>
        bool ApplyAction(BaseAction action);
    }
    #endregion // IStorageAction
}
