/*
 * Holds one validation message as a severity plus a format string and its arguments. These are
 * formatted only when Message or ToString is read.
 */
namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Validation
{
    public class ValidationResultEntry
    {
        public ValidationResultErrorType Type { get { return _type; } }
        /// <summary>
        /// Formatting happens on every read. A format naming {2} with only two arguments therefore
        /// throws FormatException here, not when it was reported.
        /// </summary>
        public string Message { get { return string.Format(_format, _args); } }

        public static ValidationResultEntry AsError(string format, params object[] args)
        {
            return new ValidationResultEntry { _type = ValidationResultErrorType.Error, _format = format, _args = args };
        }

        public static ValidationResultEntry AsWarning(string format, params object[] args)
        {
            return new ValidationResultEntry { _type = ValidationResultErrorType.Warning, _format = format, _args = args };
        }

        public static ValidationResultEntry AsInfo(string format, params object[] args)
        {
            return new ValidationResultEntry { _type = ValidationResultErrorType.Info, _format = format, _args = args };
        }

        public override string ToString()
        {
            return Message;
        }

        private ValidationResultErrorType _type;
        private string _format;
        private object[] _args;
    }
}
