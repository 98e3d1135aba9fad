using System;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using System.Windows.Threading;
using System.ComponentModel;
using System.Configuration;

namespace IAStorUtil
{
    /// <summary>
    /// Each level equals its EventLogEntryType value, so FormattedEventLog can cast a level
    /// straight to the entry type. Changing these values breaks that cast.
    /// </summary>
    public enum LogLevel
    {
        Error = EventLogEntryType.Error,
        Warning = EventLogEntryType.Warning,
        Info = EventLogEntryType.Information
    }

    /// <summary>
    /// Base logger. Write looks up and formats text, then hands it to the subclass's WriteEntry.
    /// Non-en-US cultures get the localized line followed by the English line.
    /// </summary>
    public abstract class FormattedLog
    {
        // Used for logging English messages.
        private readonly CultureInfo mEnglish = CultureInfo.GetCultureInfo("en-US");

        public ResourceManager ResourceManager { get; set; }


        /// <summary>
        /// A logging class that supports string formatting using the
        /// ResourceManager class and the CultureInfo class.  This allows
        /// applications to support built-in globalization/localization.
        /// </summary>
        protected FormattedLog() 
        {
            // Any non-empty "debug" setting turns DebugMode on, even "false" or "0". The text is
            // never parsed.
            if(!String.IsNullOrEmpty(ConfigurationManager.AppSettings["debug"]))
                DebugMode = true;
        }

        /// <summary>
        /// A logging class that supports string formatting using the
        /// ResourceManager class and the CultureInfo class.  This allows
        /// applications to support built-in globalization/localization.
        /// </summary>
        /// <param name="resourceMgr">The resource manager that contains
        /// the log string resources.</param>
        protected FormattedLog(ResourceManager resourceMgr)
            : this()
        {
            // The parameterless constructors leave ResourceManager null. Write then throws inside
            // its try and logs an internal-error entry instead of the message.
            ResourceManager = resourceMgr;
        }

        public bool DebugMode { get; set; }


        /// <summary>
        /// Writes a localized Error log entry.
        /// </summary>
        /// <param name="formatId">The resource Id of the string.
        /// </param>
        /// <param name="args">An array of substitution parameters.</param>
        public void Error(string formatId, params object[] args)
        {
            Write(LogLevel.Error, formatId, args);
        }

        /// <summary>
        /// Writes a localized Error log entry.  Not used for error strings with
        /// substitution parameters.
        /// </summary>
        /// <param name="id">The resource Id of the string.</param>
        public void Error(string id)
        {
            Write(LogLevel.Error, id);
        }

        /// <summary>
        /// Writes a localized Warning log entry.
        /// </summary>
        /// <param name="formatId">The resource Id of the string.
        /// </param>
        /// <param name="args">An array of substitution parameters.</param>
        public void Warning(string formatId, params object[] args)
        {
            Write(LogLevel.Warning, formatId, args);
        }

        /// <summary>
        /// Writes a localized Warning log entry.  Not used for warning
        /// strings with substitution parameters.
        /// </summary>
        /// <param name="id">The resource Id of the string.</param>
        public void Warning(string id)
        {
            Write(LogLevel.Warning, id);
        }

        /// <summary>
        /// Writes a localized Information log entry.
        /// </summary>
        /// <param name="formatId">The resource Id of the format string.
        /// </param>
        /// <param name="args">An array of substitution parameters.</param>
        public void Info(string formatId, params object[] args)
        {
            Write(LogLevel.Info, formatId, args);
        }

        /// <summary>
        /// Writes a localized Information log entry.  Not used for information
        /// strings with substitution parameters.
        /// </summary>
        /// <param name="id">The resource Id of the format string.</param>
        public void Info(string id)
        {
            Write(LogLevel.Info, id);
        }

        /// <summary>
        /// Writes a debug string if DebugMode is true
        /// </summary>
        /// <param name="format">The string format</param>
        /// <param name="args">An array of substitution parameters.</param>
        public void Debug(string format, params object[] args)
        {
            // Debug text skips the resource lookup and always formats with the invariant culture.
            if(DebugMode)
                WriteEntry(LogLevel.Info, String.Format(CultureInfo.InvariantCulture, format, args));
        }
        /// <summary>
        /// Writes a debug string if DebugMode is true
        /// </summary>
        /// <param name="msg">message to be logged</param>
        public void Debug(string msg)
        {
            if (DebugMode)
                WriteEntry(LogLevel.Info, msg);
        }

        /// <summary>
        /// Writes a localized log entry.
        /// </summary>
        /// <param name="level">LogLevel of log entry</param>
        /// <param name="formatId">The resource Id of the format string.
        /// </param>
        /// <param name="args">An array of substitution parameters.</param>
        public void Write(LogLevel level, string formatId, params object[] args)
        {
            try
            {
                // A missing id makes GetString return null, and String.Format then throws; the
                // catch below reports it. A format string asking for more arguments than supplied
                // also throws here.
                string englishString = String.Format(mEnglish, ResourceManager.GetString(formatId, mEnglish),
                    args);

                // Only en-US itself matches by LCID. en-GB, for example, has a different LCID, so
                // it gets both the localized and the English text.
                if (CultureInfo.CurrentCulture.LCID == mEnglish.LCID)
                {
                    WriteEntry(level, englishString);
                }
                else
                {
                    string locString = ResourceManager.GetString(formatId);
                    // The placeholder keeps the entry from failing, and the English text still
                    // follows after the newline.
                    if (String.IsNullOrEmpty(locString))
                        locString = "Missing localized format string";

                    // Entry layout is the localized line, "\n", then the English line.
                    WriteEntry(level, String.Format(CultureInfo.CurrentCulture,
                        locString, args) + "\n" + englishString);
                }
            }
            catch (Exception ex)
            {
                // Any failure replaces the entry with an Error-level internal message, whatever
                // level was asked for. With a non-empty id the exception detail is not included.
                if (String.IsNullOrEmpty(formatId))
                    WriteEntry(LogLevel.Error, String.Format(CultureInfo.InvariantCulture,
                        "Internal program error: format string is missing.  \n{0}", ex));
                else
                    WriteEntry(LogLevel.Error, String.Format(CultureInfo.InvariantCulture,
                        "Internal program error:  missing resource string {0}", formatId));
            }
        }

        /// <summary>
        /// Writes a localized log entry.  Not used for log strings with
        /// substitution parameters.
        /// </summary>
        /// <param name="level">LogLevel of log entry</param>
        /// <param name="id">The resource Id of the string.</param>
        public void Write(LogLevel level, string id)
        {
            try
            {
                // No String.Format runs on this path, so a missing id is turned into an exception
                // explicitly to reach the same catch.
                string englishString = ResourceManager.GetString(id, mEnglish);
                if (englishString == null)
                    throw new MissingManifestResourceException(id);

                if (CultureInfo.CurrentCulture.LCID == mEnglish.LCID)
                {
                    WriteEntry(level, englishString);
                }
                else
                {
                    string locString = ResourceManager.GetString(id);
                    if (String.IsNullOrEmpty(locString))
                        locString = "Missing localized format string";

                    // The text is not formatted, so braces in the resource are written literally.
                    WriteEntry(level, locString + "\n" + englishString);
                }
            }
            catch (Exception ex)
            {
                if (String.IsNullOrEmpty(id))
                    WriteEntry(LogLevel.Error, String.Format(CultureInfo.InvariantCulture,
                        "Internal program error: string is missing.  \n{0}", ex));
                else
                    WriteEntry(LogLevel.Error, String.Format(CultureInfo.InvariantCulture,
                        "Internal program error: missing resource string {0}", id));
            }
        }

        /// <summary>
        /// Implementations receive finished text, and Write calls them from inside its try.
        /// </summary>
        public abstract void WriteEntry(LogLevel level, string message);
    }

    /// <summary>
    /// Writes through an EventLog supplied and initialized by the caller.
    /// </summary>
    public class FormattedEventLog : FormattedLog
    {
        private EventLog mEventLog;

        /// <summary>
        /// Defines a formatting log class based on the FormattedLog class.
        /// The user must provide an EventLog to write messages.
        /// </summary>
        /// <param name="log">The EventLog that the client should write its
        /// messages to.  The log must have been instantiated and initialized
        /// by the caller.</param>
        /// <param name="mgr">The resource manager that contains
        /// the log string resources.</param>
        public FormattedEventLog(EventLog log, ResourceManager mgr) 
            : base(mgr)
        {
            mEventLog = log;
        }
        
        /// <summary>
        /// Defines a formatting log class based on the FormattedLog class.
        /// The user must provide an EventLog to write messages.
        /// </summary>
        /// <param name="log">The EventLog that the client should write its
        /// messages to.  The log must have been instantiated and initialized
        /// by the caller.</param>
        public FormattedEventLog(EventLog log)
        {
            // ResourceManager stays null here, so Write and the level methods produce only the
            // internal-error entry until it is set.
            mEventLog = log;
        }

        /// <summary>
        /// Writes the message to the EventLog provided by the caller.
        /// </summary>
        /// <param name="level">LogLevel of log entry</param>
        /// <param name="message">The string that will be written to the
        /// log.</param>
        public override void WriteEntry(LogLevel level, string message)
        {
            try
            {
                // The cast relies on LogLevel matching EventLogEntryType. Every exception is
                // swallowed, including a null log, so a failed write leaves no trace.
                mEventLog.WriteEntry(message, (EventLogEntryType)level);
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Accumulates entries into LogItemsString and raises PropertyChanged after each one, for data
    /// binding.
    /// </summary>
    public class FormattedStringLog : FormattedLog, INotifyPropertyChanged
    {
        private Dispatcher mDispatcher;

        public string LogItemsString { get; set; }

        private delegate void WriteEntryHandler(LogLevel level, string msg);
        private WriteEntryHandler mWriteEntryHandler;

        /// <summary>
        /// Defines a formatting log class based on the FormattedLog class.
        /// </summary>
        /// <param name="mgr">The resource manager that contains
        /// the log string resources.</param>
        public FormattedStringLog(ResourceManager mgr)
            : base(mgr)
        {
            // No dispatcher, so entries are appended synchronously on the calling thread.
            Init(null);
        }

        /// <summary>
        /// Defines a formatting log class based on the FormattedLog class.
        /// </summary>
        public FormattedStringLog()
        {
            Init(null);
        }

        /// <summary>
        /// Defines a formatting log class based on the FormattedLog class.
        /// </summary>
        /// <param name="dispatcher">UI dispatcher to execute write log methods</param>
        public FormattedStringLog(Dispatcher dispatcher)
        {
            // This constructor takes no ResourceManager; it must be assigned through the property
            // before Write can succeed.
            Init(dispatcher);
        }

        private void Init(Dispatcher dispatcher)
        {
            mDispatcher = dispatcher;
            mWriteEntryHandler = new WriteEntryHandler(AddLogItem);
        }

        /// <summary>
        /// Appends the string message to LogItemsString.
        /// </summary>
        /// <param name="level">LogLevel of log entry</param>
        /// <param name="message">The string that will be written to the
        /// output string.</param>
        public override void WriteEntry(LogLevel level, string message)
        {
            if (mDispatcher == null)
                AddLogItem(level, message);
            else
                mDispatcher.BeginInvoke(DispatcherPriority.Normal, mWriteEntryHandler, level, new string[] { message });
        }

        private void AddLogItem(LogLevel level, string message)
        {
            // A level outside the three cases gets no prefix. For example, Warning "Disk removed"
            // appends "WARNING: Disk removed\n".
            switch (level)
            {
                case LogLevel.Error:
                    LogItemsString += "ERROR: ";
                    break;

                case LogLevel.Warning:
                    LogItemsString += "WARNING: ";
                    break;

                case LogLevel.Info:
                    LogItemsString += "INFO: ";
                    break;
            }

            LogItemsString += message;
            LogItemsString += "\n";

            // Raised once, after the whole line including its newline has been appended.
            OnPropertyChanged("LogItemsString");
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string value)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(value));
        }

        #endregion
    }

    public class FormattedConsoleLog : FormattedLog
    {
        /// <summary>
        /// Defines a formatting log class based on the FormattedLog class.
        /// </summary>
        /// <param name="mgr">The resource manager that contains
        /// the log string resources.</param>
        public FormattedConsoleLog(ResourceManager mgr)
            : base(mgr)
        {
        }

        /// <summary>
        /// Defines a formatting log class based on the FormattedLog class.
        /// </summary>
        public FormattedConsoleLog()
        {
        }

        /// <summary>
        /// Writes the string message to the console
        /// </summary>
        /// <param name="level">LogLevel of log entry</param>
        /// <param name="message">Log message</param>
        public override void WriteEntry(LogLevel level, string message)
        {
            // Info entries get no prefix, and warnings print "Warning: ", unlike the string log's
            // "WARNING: ".
            switch (level)
            {
                case LogLevel.Error:
                    Console.Write("ERROR: ");
                    break;

                case LogLevel.Warning:
                    Console.Write("Warning: ");
                    break;
            }

            Console.WriteLine(message);
        }
    }
}
