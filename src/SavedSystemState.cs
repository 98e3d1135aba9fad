/*
 * Saves and restores a SystemData object as XML in one file. The file sits under the common
 * program files folder, in a subfolder named from the executing assembly's company and product
 * version fields, and falls back to a bare relative name. Reads and saves hold the same static
 * lock, so they never overlap within one process. A save is skipped until a read has been
 * attempted, so callers must read first. Failures are absorbed: reads return null and saves write
 * nothing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace IAStorUtil
{
    public static class SavedSystemState
    {
        /// <summary>
        /// Set at the start of each read, before the file is touched, so even a failed read allows
        /// later saves.
        /// </summary>
        private static bool dataRetrievalAttempted = false;

        public static SystemData ReadSystemState()
        {
            SystemData data = new SystemData();

            lock (_lock)
            {
                try
                {
                    dataRetrievalAttempted = true;

                    XmlSerializer serializer = new XmlSerializer(typeof(SystemData));
                    string filePath = getFilePath();
                    using (StreamReader reader = new StreamReader(filePath))
                    {
                        // The as cast yields null if the file holds something other than
                        // SystemData, which is the same result as a failed read.
                        data = serializer.Deserialize(reader) as SystemData;
                    }
                }
                catch (IOException)
                {
                    data = null;
                }
                catch (InvalidOperationException)
                {
                    data = null;
                }
                catch (Exception)
                {
                    data = null;
                }
            }

            return data;
        }

        public static void SaveSystemState(SystemData data)
        {
            lock (_lock)
            {
                if (dataRetrievalAttempted)
                {
                    try
                    {
                        // The serializer uses the runtime type of data. A null argument throws
                        // here and the catch below absorbs it, so nothing is written.
                        XmlSerializer serializer = new XmlSerializer(data.GetType());
                        string filePath = getFilePath();
                        using (StreamWriter writer = new StreamWriter(filePath))
                        {
                            serializer.Serialize(writer, data);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private static string getFilePath()
        {
            // Relative fallback name, resolved against the current working directory and used when
            // any step below fails.
            string result = "SystemData.xml";

            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                if (assembly != null)
                {
                    FileVersionInfo ver = FileVersionInfo.GetVersionInfo(assembly.Location);
                    if (ver != null)
                    {
                        // Build full path in the common program files folder with company and product name.
                        string programFilesPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
                        if (!string.IsNullOrEmpty(programFilesPath))
                        {
                            // A null CompanyName or ProductName makes Path.Combine throw
                            // ArgumentNullException, which is an ArgumentException, so the
                            // fallback name is returned.
                            string folderPath = Path.Combine(Path.Combine(programFilesPath, ver.CompanyName), ver.ProductName);

                            DirectoryInfo dir = new DirectoryInfo(folderPath);
                            if ((dir != null) && (!dir.Exists))
                                dir = Directory.CreateDirectory(folderPath);

                            if (dir != null)
                                result = Path.Combine(folderPath, @"SystemData.xml");
                        }
                    }
                }
            }
            catch (FileNotFoundException)
            {
            }
            catch (ArgumentException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (PathTooLongException)
            {
            }
            catch (DirectoryNotFoundException)
            {
            }
            catch (NotSupportedException)
            {
            }

            return result;
        }


        private static Object _lock = new Object();
    }
}
