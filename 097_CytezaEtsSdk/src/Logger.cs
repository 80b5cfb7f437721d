using log4net;

namespace Cyteza.Ets.Sdk
{
    /// <summary>
    /// A named log of the SDK (log4net).
    /// </summary>
    public sealed class Logger
    {
        private readonly ILog _log;

        public Logger(string name)
        {
            _log = LogManager.GetLogger(name);
        }

        public bool IsInfoEnabled
        {
            get { return _log.IsInfoEnabled; }
        }

        public void Info(object message)
        {
            _log.Info(message);
        }

        public void Warn(object message)
        {
            _log.Warn(message);
        }

        public void WarnFormat(string format, params object[] args)
        {
            _log.WarnFormat(format, args);
        }

        public void Debug(object message, System.Exception exception)
        {
            _log.Debug(message, exception);
        }

        public void Info(object message, System.Exception exception)
        {
            _log.Info(message, exception);
        }

        public void Warn(object message, System.Exception exception)
        {
            _log.Warn(message, exception);
        }

        public void Error(object message, System.Exception exception)
        {
            _log.Error(message, exception);
        }

        public void Fatal(object message, System.Exception exception)
        {
            _log.Fatal(message, exception);
        }
    }
}
