using System;
using System.Runtime.Remoting;

namespace IAStorUtil.Remoting
{
    /// <summary>
    /// Callback contract: a change to the storage data or to a user's settings is pushed through
    /// these members.
    /// </summary>
    public interface IEventSink
    {
        void StorageDataChanged(SystemData data);

        /// <summary>
        /// The string names the user whose settings changed.
        /// </summary>
        void UserSettingsChanged(string user);
    }

    /// <summary>
    /// Service-side contract called by clients. ApplyAction takes the action by ref so an updated
    /// action can return to the caller. Register and Unregister take an ObjRef, a marshaled object
    /// reference, rather than an interface reference.
    /// </summary>
    public interface IServer
    {
        SystemData DataModel { get; }
        Preferences.SystemPreferences Preferences { get; }

        /// <summary>
        /// Called when a call comes into the system data object to change system
        /// preferences
        /// </summary>
        /// <param name="preferences"></param>
        /// <returns></returns>
        bool OnSystemPreferencesChange(Preferences.SystemPreferences preferences);

        /// <summary>
        /// Called when a client makes a request to change an action
        /// </summary>
        /// <param name="action">Action to perform</param>
        /// <returns>true if action was successfully applied. False otherwise.</returns>
        bool ApplyAction(ref IAStorUtil.StorageAction.BaseAction action);

        /// <summary>
        /// Called when a client makes a request to synchronize client GUI with updated service settings.
        /// </summary>
        /// <returns>true if synchronization was indicated.</returns>
        bool OnUserSettingsChange(string user);

        /// <summary>
        /// Called by a client to ping the service to check whether
        /// the service is running.
        /// </summary>
        /// <returns>true if the service acknowledges.</returns>
        bool Ping();

        /// <summary>
        /// Called by a client to register to be informed when the service data model changes.
        /// </summary>
        /// <returns>true if the service accepts the request.</returns>
        bool Register(ObjRef obj);

        /// <summary>
        /// Called by a client to unregister to be informed when the service data model changes.
        /// </summary>
        /// <returns>true if the service accepts the request.</returns>
        bool Unregister(ObjRef obj);
    }
}
