/*
 * Reads and writes four tray icon flags as per-user XML, with no caching or locking. Each Create
 * call reads the file again, and each Write overwrites it. Create returns all flags set to true
 * when the file is missing or cannot be parsed.
 */
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace IAStorUtil.Preferences
{
    public class TrayIconSettings
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor, and any flag missing from the
        /// file keeps its value from here, which is false rather than the true default.
        /// </summary>
        public TrayIconSettings() { }
        public bool ShowError { get; set; }
        public bool ShowWarning { get; set; }
        public bool ShowInfo { get; set; }
        public bool ShowIcon { get; set; }

        public void Write()
        {
            XmlSerializer serializer = new XmlSerializer(this.GetType());
            string path = TrayIconSettings.getFilePath();
            using (StreamWriter file = new StreamWriter(path))
            {
                serializer.Serialize(file, this);
            }
        }

        /// <summary>
        /// Only IO failures and XML parse failures, which XmlSerializer wraps as
        /// InvalidOperationException, fall back to defaults; the new object is created first so
        /// those catch blocks have something to fill.
        /// </summary>
        public static TrayIconSettings Create()
        {
            TrayIconSettings preferences = new TrayIconSettings();
            try
            {
                XmlSerializer serializer
                    = new XmlSerializer(typeof(TrayIconSettings));
                string path = TrayIconSettings.getFilePath();
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                readerSettings.XmlResolver = null;
                using (StreamReader file = new StreamReader(path))
                using (XmlReader reader = XmlReader.Create(file, readerSettings))
                {
                    preferences
                        = serializer.Deserialize(reader) as TrayIconSettings;
                }
            }
            catch (IOException)
            {
                setDefaults(preferences);
            }
            catch (InvalidOperationException)
            {
                setDefaults(preferences);
            }
            return preferences;
        }

        private static void setDefaults(TrayIconSettings settings)
        {
            settings.ShowError = true;
            settings.ShowIcon = true;
            settings.ShowInfo = true;
            settings.ShowWarning = true;
        }

        /// <summary>
        /// Creates &lt;ApplicationData&gt;\&lt;CompanyName&gt;\&lt;ProductName&gt; on every call,
        /// which does nothing when it already exists, and returns NaiSettings.xml inside it. There
        /// is no fallback path, so failures reach the caller.
        /// </summary>
        private static string getFilePath()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(assembly.Location);

            string appData
                = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string combinedPath
                = Path.Combine(Path.Combine(appData, info.CompanyName),
                               info.ProductName);
            Directory.CreateDirectory(combinedPath);

            return Path.Combine(combinedPath, "NaiSettings.xml");
        }
    }
}
