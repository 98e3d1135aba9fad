/*
 * Checks the three formatted logs (string, console and event log) against keys from the IAStorUtil
 * resource strings, and checks the debug switch. Each check runs inside InCulture, which sets the
 * thread culture and gives both cultures back through Sample.KeepingCultures, so the expected text
 * is tied to the culture named. The console and event log tests redirect a shared sink and restore
 * it in finally blocks, so a failed assert leaves no redirection behind.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using Strings = IAStorUtil.L10N.IAStorUtil;

namespace IAStorUtil.Tests
{
    public class LoggingTests
    {
        [Fact]
        public void StringLogWritesAKeysTextAndAMissingKeyLine()
        {
            // In en-US the key expands with its argument, so 12 becomes "12 MB". An unknown key
            // does not throw: it is logged as an ERROR line that names the key, with two spaces
            // before "missing".
            InCulture("en-US", () =>
            {
                FormattedStringLog log = new FormattedStringLog(Strings.ResourceManager);
                log.Info("UT_1_0_53", 12);
                log.Error("NoSuchKey", 1);
                Assert.Equal("INFO: 12 MB\nERROR: Internal program error:  missing resource string NoSuchKey\n", log.LogItemsString);
            });
            InCulture("fr-FR", () =>
            {
                FormattedStringLog log = new FormattedStringLog(Strings.ResourceManager);
                log.Warning("UT_1_0_80");
                // The prefix stays in English capitals under fr-FR, and the expected text holds a
                // second, unprefixed line after the prefixed one.
                Assert.Equal("WARNING: Yes\nYes\n", log.LogItemsString);
            });
        }

        [Fact]
        public void ConsoleLogPrefixesErrorsAndWarnings()
        {
            // Console.Out is saved before redirection so that the finally block can put it back
            // even when logging throws.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            InCulture("en-US", () =>
            {
                Console.SetOut(output);
                try
                {
                    FormattedConsoleLog log = new FormattedConsoleLog(Strings.ResourceManager);
                    log.Error("UT_1_0_53", 1);
                    log.Warning("UT_1_0_53", 2);
                    log.Info("UT_1_0_53", 3);
                }
                finally
                {
                    Console.SetOut(console);
                }
            });
            // The trailing empty item makes Join end with a newline, because every log line ends
            // with one. Errors get "ERROR: ", warnings get the mixed-case "Warning: ", and info
            // lines get no prefix.
            Assert.Equal(string.Join(Environment.NewLine, "ERROR: 1 MB", "Warning: 2 MB", "3 MB", ""), output.ToString());
        }

        [Fact]
        public void EventLogEntryReachesTheLocalEventLog()
        {
            // A fresh folder for each run keeps out entries from earlier runs, which the Single
            // call below depends on.
            string folder = Path.Combine(Path.GetTempPath(), "IAStorUtilTests-" + Guid.NewGuid().ToString("N"));
            // This variable points the Mono event log at local storage under the fresh folder.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + folder);
            try
            {
                EventLog eventLog = new EventLog("Application", ".", "IAStorUtilTests");
                InCulture("en-US", () => new FormattedEventLog(eventLog, Strings.ResourceManager).Warning("UT_1_0_54", 5));
                // Single fails unless exactly one entry was written. The warning must therefore
                // produce one entry that carries the bare text with no prefix.
                EventLogEntry entry = eventLog.Entries.Cast<EventLogEntry>().Single();
                Assert.Equal("5 GB", entry.Message);
                Assert.Equal(EventLogEntryType.Warning, entry.EntryType);
            }
            finally
            {
                // The variable is cleared and the folder removed even when an assert fails, so no
                // later test inherits them.
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void DebugWritesOnlyInDebugMode()
        {
            // This log is built without a resource manager, and Debug takes a format string rather
            // than a key.
            FormattedStringLog log = new FormattedStringLog();
            log.Debug("step {0}", 1);
            // Nothing is logged while DebugMode is off, and LogItemsString stays null rather than
            // empty until the first entry.
            Assert.Null(log.LogItemsString);
            log.DebugMode = true;
            log.Debug("step {0}", 2);
            // Debug output is tagged INFO, and only the call made after DebugMode was set appears.
            Assert.Equal("INFO: step 2\n", log.LogItemsString);
        }

        /// <summary>
        /// Sets only CurrentCulture. The UI culture is left as it is, but KeepingCultures still
        /// restores it afterwards.
        /// </summary>
        private static void InCulture(string name, Action test)
        {
            Sample.KeepingCultures(() =>
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
                test();
            });
        }
    }
}
