/*
 * Sends the update tool's messages to a single log4net logger at error, warning or info level.
 * Overloads that take format arguments build the text with string.Format and then call the plain
 * overload, so every path ends in one _log call. The exception overloads pass the exception along
 * with the message. LogAndThrowException logs, then throws the same exception object to the
 * caller.
 */
using System;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using log4net;

namespace Cyteza.Updater
{
    public sealed class Logger
    {
        private const string category = "Cyteza.Updater";
        private const int defaultLogEntryId = 2000;

        /// <summary>
        /// Created once and shared by all calls. Its name comes from the Logger type, so log4net
        /// settings for that name decide what is written.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(typeof(Logger));

        private static readonly Logger instance = new Logger();

        private Logger()
        {
        }

        private static Logger Current
        {
            get { return instance; }
        }

        #region Static Methods
        public static void LogError(string message)
        {
            _log.Error(message);
        }

        /// <summary>
        /// For example, "Saved {0}" with 3 logs "Saved 3". If a placeholder index has no matching
        /// argument, string.Format throws before anything is logged.
        /// </summary>
        public static void LogError(string message, params object[] args)
        {
            LogError(string.Format(message, args));
        }

        public static void LogWarning(string message)
        {
            _log.Warn(message);
        }

        public static void LogWarning(string message, params object[] args)
        {
            LogWarning(string.Format(message, args));
        }

        public static void LogInformation(string message)
        {
            _log.Info(message);
        }

        public static void LogInformation(string message, params object[] args)
        {
            LogInformation(string.Format(message, args));
        }

        public static void LogException(Exception ex)
        {
            LogException(ex, null);
        }

        public static void LogException(Exception ex, string message)
        {
            _log.Error(message, ex);
        }

        public static void LogException(Exception ex, string message, params object[] args)
        {
            LogException(ex, string.Format(message, args));
        }

        public static void LogAndThrowException(System.Exception ex)
        {
            LogAndThrowException(null, ex);
        }

        public static void LogAndThrowException(string message, System.Exception ex)
        {
            _log.Error(message, ex);
            // The log entry is already written before the throw stops the caller.
            ExceptionDispatchInfo.Capture(ex).Throw();
        }
        #endregion Static Methods

        #region Private Methods
        private void WriteLog(string message, EventLogEntryType entryType)
        {
        }
        #endregion Private Methods
    }
}
