// Stand-in for WMI (Windows Management Instrumentation), which Mono lacks: it answers the four
// classes that SystemReportProvider asks for from this machine's own files, and nothing else.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace System.Management
{
    /// <summary>
    /// A WQL query; only its class name, the word after FROM, is used.
    /// </summary>
    public class ObjectQuery
    {
        public ObjectQuery(string queryString)
        {
            QueryString = queryString;
        }

        public string QueryString { get; private set; }
    }

    /// <summary>
    /// One instance of a WMI class; property names match without regard to case, as WMI's do.
    /// </summary>
    public class ManagementObject
    {
        private readonly Dictionary<string, object> mProperties =
            new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementObject(params string[] namesAndValues)
        {
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                mProperties[namesAndValues[i]] = namesAndValues[i + 1];
            }
        }

        public object this[string propertyName]
        {
            get
            {
                object value;
                return mProperties.TryGetValue(propertyName, out value) ? value : null;
            }
        }
    }

    /// <summary>
    /// Answers Win32_OperatingSystem, Win32_ComputerSystem, Win32_Processor and Win32_BIOS with
    /// one instance each, read from /etc/os-release, /proc and /sys. A value this machine does not
    /// have is empty text, and the clock is "0".
    /// </summary>
    public class ManagementObjectSearcher
    {
        private readonly ObjectQuery mQuery;

        public ManagementObjectSearcher(ObjectQuery query)
        {
            mQuery = query;
        }

        public ManagementObject[] Get()
        {
            string[] words = mQuery.QueryString.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            int from = Array.FindIndex(words, w => w.Equals("FROM", StringComparison.OrdinalIgnoreCase));
            string className = (from >= 0 && from + 1 < words.Length) ? words[from + 1].ToUpperInvariant() : "";

            switch (className)
            {
                case "WIN32_OPERATINGSYSTEM":
                    return new[] { new ManagementObject(
                        "Caption", readKeyValue("/etc/os-release", "PRETTY_NAME", '=').Trim('"'),
                        "Version", readFile("/proc/sys/kernel/osrelease"),
                        "CSName", Environment.MachineName) };
                case "WIN32_COMPUTERSYSTEM":
                    return new[] { new ManagementObject(
                        "Manufacturer", readFile("/sys/class/dmi/id/sys_vendor"),
                        "Model", readFile("/sys/class/dmi/id/product_name")) };
                case "WIN32_PROCESSOR":
                    return new[] { new ManagementObject(
                        "Manufacturer", readKeyValue("/proc/cpuinfo", "vendor_id", ':'),
                        "Caption", readKeyValue("/proc/cpuinfo", "model name", ':'),
                        "MaxClockSpeed", maxClockSpeed()) };
                case "WIN32_BIOS":
                    return new[] { new ManagementObject(
                        "Manufacturer", readFile("/sys/class/dmi/id/bios_vendor"),
                        "SMBIOSBIOSVersion", readFile("/sys/class/dmi/id/bios_version")) };
                default:
                    return new ManagementObject[0];
            }
        }

        /// <summary>
        /// The maximum clock in MHz: cpufreq's value in kHz, else cpuinfo's "cpu MHz", else "0".
        /// </summary>
        private static string maxClockSpeed()
        {
            long kHz;
            if (long.TryParse(readFile("/sys/devices/system/cpu/cpu0/cpufreq/cpuinfo_max_freq"), out kHz))
            {
                return (kHz / 1000).ToString(CultureInfo.InvariantCulture);
            }
            double mHz;
            if (double.TryParse(readKeyValue("/proc/cpuinfo", "cpu MHz", ':'), NumberStyles.Float, CultureInfo.InvariantCulture, out mHz))
            {
                return ((long)Math.Round(mHz)).ToString(CultureInfo.InvariantCulture);
            }
            return "0";
        }

        private static string readFile(string path)
        {
            try
            {
                return File.ReadAllText(path).Trim();
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// The value of the first line of the file whose key, before the separator, is the given
        /// one.
        /// </summary>
        private static string readKeyValue(string path, string key, char separator)
        {
            foreach (string line in readFile(path).Split('\n'))
            {
                int at = line.IndexOf(separator);
                if (at > 0 && line.Substring(0, at).Trim() == key)
                {
                    return line.Substring(at + 1).Trim();
                }
            }
            return "";
        }
    }
}
