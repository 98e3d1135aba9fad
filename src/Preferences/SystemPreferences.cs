/*
 * Serializable container of preference groups that forwards IntegrityCheck and SetDefaults to
 * every group it finds through reflection.
 */
using System;
using System.Reflection;

namespace IAStorUtil.Preferences {
    [Serializable]
    public class SystemPreferences : ISystemSettings {
        #region Properties

        public EmailNotificationSettings EmailSettings { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// EmailSettings is created here so the reflective loops below find a non-null group.
        /// </summary>
        public SystemPreferences() {
            EmailSettings                 = new EmailNotificationSettings();

        }

        #endregion

        #region ISystemSettings Members

        public void IntegrityCheck() {
            Type type = this.GetType();
            // GetType returns the runtime type, so public instance properties of a derived class
            // are visited too; each must hold a non-null ISystemSettings, or the following call
            // throws NullReferenceException.
            PropertyInfo[] properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (var p in properties) {
                ISystemSettings systemSetting = p.GetValue(this, null) as ISystemSettings;
                systemSetting.IntegrityCheck();
            }
        }

        public void SetDefaults() {
            Type type = this.GetType();
            PropertyInfo[] properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (var p in properties) {
                ISystemSettings systemSetting = p.GetValue(this, null) as ISystemSettings;
                systemSetting.SetDefaults();
            }
        }

        #endregion
    }
}
