/*
 * Event data that carries one user name string, set once at construction.
 */
using System;
namespace IAStorUtil.Events
{
    [Serializable]
    public class UserSettingsEventArgs : EventArgs
    {
        public string User { get; private set; }

        public UserSettingsEventArgs(string user)
        {
            User = user;
        }
    }
}
