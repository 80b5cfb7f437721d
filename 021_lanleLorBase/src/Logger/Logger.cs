using System;
using System.Collections.Generic;
using System.Globalization;
using lanleLor.Log;

namespace lanleLor.Base.Logger
{
    /// <summary>
    /// The tool's process-wide logger: every entry goes to the registered appenders and to
    /// the subscribers of DataLoggedEvent (the log viewer).
    /// </summary>
    public class Logger
    {
        private static readonly Logger Instance = new Logger();
        private readonly List<IAppender> _appenders = new List<IAppender>();

        private Logger()
        {
        }

        public event EventHandler<DataLoggedEventArgs> DataLoggedEvent;

        public static Logger GetLogger() => Instance;

        public bool IsDebugEnabled { get; set; }

        public void AddAppender(IAppender appender)
        {
            lock (_appenders)
                _appenders.Add(appender);
        }

        public void RemoveAppender(IAppender appender)
        {
            lock (_appenders)
                _appenders.Remove(appender);
        }

        public void LogInfo(string message) => Log(LogItemSeverity.Info, message, null);

        public void LogInfo(string format, params object[] args) =>
            Log(LogItemSeverity.Info, string.Format(CultureInfo.InvariantCulture, format, args), null);

        public void LogWarning(string message) => Log(LogItemSeverity.Warning, message, null);

        public void LogError(string message) => Log(LogItemSeverity.Error, message, null);

        public void LogError(Exception exception, string message) => Log(LogItemSeverity.Error, message, exception);

        public void LogError(string format, params object[] args) =>
            Log(LogItemSeverity.Error, string.Format(CultureInfo.InvariantCulture, format, args), null);

        public void LogError(Exception exception, string format, params object[] args) =>
            Log(LogItemSeverity.Error, string.Format(CultureInfo.InvariantCulture, format, args), exception);

        public void LogDebug(Exception exception, string message)
        {
            if (IsDebugEnabled)
                Log(LogItemSeverity.Debug, message, exception);
        }

        private void Log(LogItemSeverity severity, string message, Exception exception)
        {
            var logItem = new LogItem(severity, message, exception);
            IAppender[] appenders;
            lock (_appenders)
                appenders = _appenders.ToArray();
            foreach (var appender in appenders)
                appender.Append(logItem);
            DataLoggedEvent?.Invoke(this, new DataLoggedEventArgs(logItem));
        }
    }
}
