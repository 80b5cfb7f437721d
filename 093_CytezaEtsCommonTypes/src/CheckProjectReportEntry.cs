using System;

using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.Common.Types.Exceptions;

namespace Cyteza.Ets.Common.Types
{
    /// <summary>
    /// Contains the details about the installed project inconsistency.
    /// </summary>
    public class CheckProjectReportEntry
    {
        #region Private Members

        readonly object _causingObject;
        readonly ProjectCheckSeverity _severity;
        readonly string _text;

        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckProjectReportEntry"/> class.
        /// </summary>
        /// <param name="causingObject">The report about invalid attribute is entered. E.g. DeviceInstance.</param>
        /// <param name="severity">The severity level.</param>
        /// <param name="text">The text containing the explanation.</param>
        public CheckProjectReportEntry(Object causingObject, ProjectCheckSeverity severity, string text)
        {
            _causingObject = causingObject;
            _severity = severity;
            _text = text;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckProjectReportEntry"/> class.
        /// </summary>
        /// <param name="causingObject">The report about invalid attribute is entered. E.g. DeviceInstance.</param>
        /// <param name="severity">The severity level.</param>
        /// <param name="format">The formatting text containing the explanation.</param>
        /// <param name="args">The parameters of formatting text.</param>
        public CheckProjectReportEntry(Object causingObject, ProjectCheckSeverity severity, string format, params object[] args)
            : this(causingObject, severity, string.Format(format, args))
        {
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Gets the object about which the entry is. E.g. DeviceInstance.
        /// </summary>
        public object CausingObject
        {
            get
            {
                return _causingObject;
            }
        }

        /// <summary>
        /// Gets the severity level of entry.
        /// </summary>
        public ProjectCheckSeverity Severity
        {
            get
            {
                return _severity;
            }
        }

        /// <summary>
        /// Gets the text containing the explanation.
        /// </summary>
        public string Text
        {
            get
            {
                return _text;
            }
        }

        #endregion
    }
}
