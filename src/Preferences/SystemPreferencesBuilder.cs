/*
 * Keeps one shared SystemPreferences object for the process and stores it as an XML file. Create
 * loads the file on first use under a static lock and checks it with IntegrityCheck. If reading or
 * parsing fails, it falls back to defaults and saves them through Write. Write serializes under
 * the same lock and replaces the cached object only when the file was written. Both get the file
 * location from getFilePath, which prefers a folder under Common Program Files and otherwise uses
 * a bare file name.
 */
using IAStorCommon;
using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace IAStorUtil.Preferences
{
    public static class SystemPreferencesBuilder
    {
        private static object _lock = new object();
        private static SystemPreferences _preferences = null;

        /// <summary>
        /// Not a plain field read: every get goes through Create, so the first access may load the
        /// file or create it.
        /// </summary>
        public static SystemPreferences Preferences
        {
            get
            {
                return SystemPreferencesBuilder.Create();
            }
        }

        /// <summary>
        /// Returns false only for IO or access errors while opening or writing the file; other
        /// exception types are not caught and reach the caller.
        /// </summary>
        public static bool Write(SystemPreferences preferences)
        {
            bool result = true;
            lock (_lock)
            {
                try
                {
                    XmlSerializer serializer
                        = new XmlSerializer(preferences.GetType());
                    string path = getFilePath();
                    using (StreamWriter file = new StreamWriter(path))
                    {
                        serializer.Serialize(file, preferences);
                    }
                }
                catch (IOException)
                {
                    result = false;
                }
                catch (UnauthorizedAccessException)
                {
                    result = false;
                }

                // After a failed write the earlier cached object stays in place, so Preferences
                // never switches to settings that were not saved.
                if (result == true)
                {
                    SystemPreferencesBuilder._preferences = preferences;
                }
            }

            return result;
        }

        public static SystemPreferences Create()
        {
            // The null check and the load both run under the lock, so a concurrent caller waits
            // for the loaded object.
            lock (_lock)
            {
                if (_preferences == null)
                {
                    // Assigned before the read so that the catch blocks below always have an
                    // object to reset with SetDefaults.
                    _preferences = new SystemPreferences();

                    try
                    {
                        XmlSerializer serializer
                            = new XmlSerializer(typeof(SystemPreferences));
                        string path = getFilePath();
                        XmlReaderSettings readerSettings = new XmlReaderSettings();
                        // A file that contains a DTD makes the reader fail, and XmlSerializer
                        // reports that as InvalidOperationException, which leads to the defaults
                        // path below.
                        readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                        readerSettings.XmlResolver = null;

                        // get the cached preferences
                        using (StreamReader file = new StreamReader(path))
                        using (XmlReader reader = XmlReader.Create(file, readerSettings))
                        {
                            _preferences
                                = serializer.Deserialize(reader) as SystemPreferences;
                        }

                        // Verify the preferences are valid
                        _preferences.IntegrityCheck();
                    }
                    catch (IOException)
                    {
                        _preferences.SetDefaults();
                        // Write takes _lock again while this thread already holds it; a C# lock is
                        // reentrant for its owning thread, so this does not deadlock. The return
                        // value is ignored, so a failed save still returns the defaults.
                        SystemPreferencesBuilder.Write(_preferences);
                    }
                    catch (InvalidOperationException)
                    {
                        // XmlSerializer raises InvalidOperationException for malformed or
                        // mismatched XML, so a corrupt file is replaced with defaults.
                        _preferences.SetDefaults();
                        SystemPreferencesBuilder.Write(_preferences);
                    }
                }
            }

            return _preferences;
        }

        /// <summary>
        /// With Common Program Files at C:\Program Files\Common Files, the result is C:\Program
        /// Files\Common Files\&lt;CompanyName&gt;\&lt;ProductName&gt;\SystemPreferences.xml, and
        /// the folder is created if it is absent. Any caught failure leaves the bare name, which
        /// resolves against the current directory.
        /// </summary>
        private static string getFilePath()
        {
            string path = "SystemPreferences.xml";
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                if (assembly != null)
                {
                    FileVersionInfo info = FileVersionInfo.GetVersionInfo(assembly.Location);
                    if (info != null)
                    {
                        string commonProgFiles
                           = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);

                        if (String.IsNullOrEmpty(commonProgFiles) == false)
                        {
                            // A null CompanyName or ProductName makes Path.Combine throw
                            // ArgumentNullException, a subtype of ArgumentException, which is
                            // caught below and leaves the fallback.
                            string combinedPath
                                = Path.Combine(Path.Combine(commonProgFiles, info.CompanyName),
                                   info.ProductName);

                            DirectoryInfo dirInfo = new DirectoryInfo(combinedPath);
                            if (dirInfo != null)
                            {
                                if (dirInfo.Exists == false)
                                {
                                    dirInfo = Directory.CreateDirectory(combinedPath);
                                }
                            }

                            if (dirInfo != null)
                            {
                                path = Path.Combine(combinedPath,
                                    "SystemPreferences.xml");
                            }
                        }
                    }
                }
            }
            catch(System.IO.FileNotFoundException)
            {}
            catch(System.ArgumentException)
			{}
            catch (System.UnauthorizedAccessException)
			{}
            catch (System.IO.PathTooLongException)
			{}
            catch (System.IO.DirectoryNotFoundException)
			{}
            catch (System.NotSupportedException)
			{}

            return path;
        }
    }
}
