using System;
using System.Configuration;
using System.Globalization;
using System.Threading;
using System.Windows;

namespace IAStorUtil
{
    /// <summary>
    /// This class handles language versioning.
    /// </summary>
    public static class L10NUtil
    {       
        #region public attributes
        /// <summary>
        /// Fixes the culture. This is needed because in Win XP, thread doesn't
        /// automatically inherit CurrentUICulture and CurrentCulture.
        /// Also in Win XP, CultureInfo.CurrentCulture defaults to InvariantCulture,
        /// so need to store it and make sure we set both Threads to CurrentCulture.
        /// </summary>
        public static void XPFix()
        {
            // Version 5 with a minor of 1 or more also matches 5.2, not just 5.1.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT &&
                Environment.OSVersion.Version.Major == 5 &&
                Environment.OSVersion.Version.Minor >= 1) //XP
            {
                // This copies the thread's formatting culture into the UI culture, so resources
                // follow the regional setting.
                Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentCulture;
            }
        }

        /// <summary>
        /// Fix CurrentUICulture "zh-HK", since .Net don't have this version.
        /// </summary>
        public static void ChsHKFix()
        {
            //have to use the zh-TW instead, but CurrentCulture zh-HK can tell the localized library to find TW.
            if (string.Compare(CultureInfo.CurrentUICulture.Name, "zh-HK", StringComparison.OrdinalIgnoreCase) == 0)
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-TW");
            }
        }

        /// <summary>
        /// Switch to specified culture
        /// </summary>
        /// <param name="culture">culture to switch to, use names like "en-US"</param>
        public static void SwitchToCulture(string culture)
        {
            // Null or empty names leave the thread untouched. An unknown name throws
            // CultureNotFoundException from the CultureInfo constructor.
            if (!String.IsNullOrEmpty(culture))
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            }
        }

        /// <summary>
        /// This function allows for user to specify language
        /// via app.config file. If empty, we will just use 
        /// default language set by OS.
        /// </summary>
        public static void SetCulture()
        {           
            // The fixes run first so that an explicit "culture" app setting, applied last, always
            // wins over them.
            XPFix();
            ChsHKFix();

            string locale = ConfigurationManager.AppSettings["culture"];
            if (!String.IsNullOrEmpty(locale))
            {
                SwitchToCulture(locale);
            }
        }
        #endregion
    }
}
