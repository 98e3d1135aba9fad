/*
 * Reads one or two XML snapshots named on the command line and prints the text system report of
 * the first. When a second snapshot is given, it is passed to an EventTranslator seeded with the
 * first, so the differences between the two are printed as events. Each element handler prints one
 * line with the severity, the event type and a name for the disk, volume or cache. The
 * comprehensive handler prints the counts of disk, volume and cache events. The handlers are
 * attached before TranslateEvent because that call is what raises them.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using IAStorUtil.Events;
using IAStorUtil.TableConverters;

namespace IAStorUtil.Example
{
    /// <summary>
    /// Prints the text system report of a saved snapshot and, given a later one, the events
    /// between the two.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exit code 2 marks a usage error, and 0 is returned after a normal run.
            if (args.Length < 1 || args.Length > 2)
            {
                Console.Error.WriteLine("usage: IAStorUtil.Example <snapshot.xml> [<later-snapshot.xml>]");
                return 2;
            }

            CultureInfo culture = CultureInfo.CurrentCulture;
            SystemData first = Read(args[0]);
            Console.Write(SystemReportProvider.GetTextSystemReport(first, culture, false));

            if (args.Length == 2)
            {
                // Seeding the translator with the first snapshot makes the second one compare
                // against it, rather than serve only as a starting point.
                EventTranslator translator = new EventTranslator(first);
                translator.DiskHandler += (sender, e) =>
                    Print(e, e.EventType, DiskTableConverters.GetDiskName(e.Data, e.Disk, culture));
                translator.VolumeHandler += (sender, e) => Print(e, e.EventType, e.Volume.VolumeName);
                translator.NvcHandler += (sender, e) => Print(e, e.EventType, e.Nvc.SerialNo);
                translator.ComprehensiveHandler += (sender, e) => Print(e, "Comprehensive",
                    string.Format(culture, "{0} disk, {1} volume and {2} cache events",
                        e.DiskEvents.Count, e.VolumeEvents.Count, e.NvcEvents.Count));

                Console.WriteLine("Events");
                translator.TranslateEvent(null, new StorageEventArgs(Read(args[1])));
            }
            return 0;
        }

        /// <summary>
        /// Reads a snapshot in the XML form that SavedSystemState writes.
        /// </summary>
        private static SystemData Read(string path)
        {
            using (StreamReader reader = new StreamReader(path))
            {
                // A new XmlSerializer is built on each call, and a missing file or malformed XML
                // is not caught here, so the exception leaves Main.
                return (SystemData)new XmlSerializer(typeof(SystemData)).Deserialize(reader);
            }
        }

        private static void Print(BaseEventArgs e, object eventType, string name)
        {
            Console.WriteLine("{0} {1}: {2}", e.Severity, eventType, name);
        }
    }
}
