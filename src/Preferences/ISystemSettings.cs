namespace IAStorUtil.Preferences
{
    /// <summary>
    /// Define a setting that applies to the entire system (machine),
    /// set by an admin, and used by the service on machine events.
    /// </summary>
    public interface ISystemSettings
    {
        /// <summary>
        /// Attempt to fix inconsistencies in data member variables.  
        /// Should be called when an in-memory preferences object gets
        /// saved to backing storage.
        /// </summary>
        /// 
        void IntegrityCheck();

        /// <summary>
        /// Set data member variables to default values.  Called when
        /// modified variables are saved.
        /// </summary>
        /// 
        void SetDefaults();
    }
}
