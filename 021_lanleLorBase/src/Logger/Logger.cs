using System;
using System.Globalization;
using lanleLor.Log;

namespace lanleLor.Base.Logger
{
    /// <summary>
    /// The tool's process-wide logger: every entry goes to the subscribers of DataLoggedEvent (the log viewer).
    /// </summary>
    public class Logger
    {
        private static readonly Logger Instance = new Logger();

        private Logger()
        {
        }

        public event EventHandler<DataLoggedEventArgs> DataLoggedEvent;

        public static Logger GetLogger() => Instance;

        public bool IsDebugEnabled { get; set; }

        public void LogInfo(string message) => Log(LogItemSeverity.Info, message, null);

        public void LogInfo(string format, params object[] args) =>
            Log(LogItemSeverity.Info, string.Format(CultureInfo.InvariantCulture, format, args), null);

        public void LogWarning(string message) => Log(LogItemSeverity.Warning, message, null);

        public void LogWarning(string format, params object[] args) =>
            Log(LogItemSeverity.Warning, string.Format(CultureInfo.InvariantCulture, format, args), null);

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

        public void LogDebug(string format, params object[] args) =>
            LogDebug(null, args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args));

        private void Log(LogItemSeverity severity, string message, Exception exception)
        {
            DataLoggedEvent?.Invoke(this, new DataLoggedEventArgs(new LogItem(severity, message, exception)));
        }
    }
}
