using System;

namespace IAStorUtil.Preferences
{
    /// <summary>
    /// This class defines the Email Notification setting for Event Viewer.
    /// </summary>
    [Serializable]
    public class EmailNotificationSettings : ISystemSettings
    {
        #region ICloneable Members 
        public EmailNotificationSettings Clone()
        {
            // A shallow copy is enough because every field is a bool, int or immutable string.
            return (EmailNotificationSettings) this.MemberwiseClone();
        }
        #endregion

        #region Properties
        /// <summary>
        /// A setting to enable showing error mesage.
        /// </summary>
        public bool ShowError { get; set; }

        /// <summary>
        /// A setting to enable showing warning mesage.
        /// </summary>
        public bool ShowWarning { get; set; }

        /// <summary>
        /// A setting to enable showing information mesage.
        /// </summary>
        public bool ShowInfo { get; set; }

        /// <summary>
        /// A setting to enable Email.
        /// </summary>
        public bool EnableEmail { get; set; }

        /// <summary>
        /// SMTP parameters definition
        /// Smtp server name
        /// </summary>
        public string SmtpHost { get; set; }

        /// <summary>
        /// SMTP parameters definition
        /// Port number
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// SMTP parameters definition
        /// return email address
        /// </summary>
        public string ReturnEmail { get; set; }

        /// <summary>
        /// SMTP parameters definition
        /// Email recipient
        /// </summary>
        public string RecipientOneEmail { get; set; }

        /// <summary>
        /// SMTP parameters definition
        /// Email recipient
        /// </summary>
        public string RecipientTwoEmail { get; set; }

        /// <summary>
        /// SMTP parameters definition
        /// Email recipient
        /// </summary>
        public string RecipientThreeEmail { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Semantic check.
        /// </summary>
        public void IntegrityCheck()
        {
            // When e-mail is on, at least one level must stay selected; error is forced on only if
            // warning and info are both off.
            if (this.EnableEmail == true)
            {
                if (this.ShowWarning == false && this.ShowInfo == false)
                {
                    this.ShowError = true;
                }
            }
            else
            {
                // With e-mail off, all three level flags are cleared so no stale selection
                // survives a later re-enable.
                this.ShowError = false;
                this.ShowInfo = false;
                this.ShowWarning = false;
            }
        }
        /// <summary>
        /// Set defaults values.
        /// </summary>
        public void SetDefaults()
        {
            this.EnableEmail = false;
            this.ShowInfo = false;
            this.ShowError = false;
            this.ShowWarning = false;
            this.SmtpHost = null;
            this.ReturnEmail = null;
            this.RecipientOneEmail = null;
            this.RecipientTwoEmail = null;
            this.RecipientThreeEmail = null;
            // Port 25 is the standard SMTP port; all addresses and the host are null, so callers
            // must handle unset values.
            this.Port = 25;
        }
        #endregion
    }
}
