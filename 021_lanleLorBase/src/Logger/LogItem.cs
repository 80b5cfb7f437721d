using System;
using lanleLor.Log;

namespace lanleLor.Base.Logger
{
    public class LogItem
    {
        public LogItem(LogItemSeverity severity, string message, Exception exception = null)
        {
            Time = DateTime.Now;
            Severity = severity;
            Message = message;
            Exception = exception;
        }

        public DateTime Time { get; }
        public LogItemSeverity Severity { get; }
        public string Message { get; }
        public Exception Exception { get; }

        public override string ToString()
        {
            return $"{Time:yyyy-MM-dd HH:mm:ss.fff} {Severity}: {Message}" +
                   (Exception != null ? Environment.NewLine + Exception : string.Empty);
        }
    }

    public class DataLoggedEventArgs : EventArgs
    {
        public DataLoggedEventArgs(LogItem logItem)
        {
            LogItem = logItem;
        }

        public LogItem LogItem { get; }
    }
}
