using System;
using Cyteza.Ets.Common.Types.Enumerations;

namespace Cyteza.Ets.Common.Types.Exceptions
{
    /// <summary>
    /// An ObjectModelException with the reason CytezaCommunicationError
    /// </summary>
    public class CytezaCommunicationException : ObjectModelException
    {
        private readonly CytezaCommunicationErrors _cytezaCommunicationError;

        /// <summary>
        /// Constructor without inner exception.
        /// </summary>
        /// <param name="cytezaCommunicationError">The reason the exception was thrown</param>
        /// <param name="resourceType">The type of the message resource</param>
        /// <param name="messageResourceName">The name of the message resource</param>
        public CytezaCommunicationException(CytezaCommunicationErrors cytezaCommunicationError, Type resourceType, string messageResourceName)
            : base(resourceType, messageResourceName)
        {
            _cytezaCommunicationError = cytezaCommunicationError;
        }

        /// <summary>
        /// Constructor without inner exception.
        /// </summary>
        /// <param name="cytezaCommunicationError">The reason the exception was thrown</param>
        /// <param name="resourceType">The type of the message resource</param>
        /// <param name="formatResourceName">The name of the format resource</param>
        /// <param name="arguments">The format resource arguments</param>
        public CytezaCommunicationException(CytezaCommunicationErrors cytezaCommunicationError, Type resourceType, string formatResourceName, params object[] arguments)
            : base(resourceType, formatResourceName, arguments)
        {
            _cytezaCommunicationError = cytezaCommunicationError;
        }

        /// <summary>
        /// Constructor with inner exception.
        /// </summary>
        /// <param name="cytezaCommunicationError">The reason the exception was thrown</param>
        /// <param name="resourceType">The type of the message resource</param>
        /// <param name="messageResourceName">The name of the message resource</param>
        /// <param name="innerException">The inner exception</param>
        public CytezaCommunicationException(CytezaCommunicationErrors cytezaCommunicationError, Type resourceType, string messageResourceName, Exception innerException)
            : base(resourceType, messageResourceName, innerException)
        {
            _cytezaCommunicationError = cytezaCommunicationError;
        }

        /// <summary>
        /// Constructor with inner exception.
        /// </summary>
        /// <param name="cytezaCommunicationError">The reason the exception was thrown</param>
        /// <param name="innerException">The inner exception</param>
        /// <param name="resourceType">The type of the string resource</param>
        /// <param name="formatResourceName">The name of the format string resource</param>
        /// <param name="arguments">The format string arguments</param>
        public CytezaCommunicationException(CytezaCommunicationErrors cytezaCommunicationError, Exception innerException, Type resourceType, string formatResourceName, params object[] arguments)
            : base(innerException, resourceType, formatResourceName, arguments)
        {
            _cytezaCommunicationError = cytezaCommunicationError;
        }

        /// <summary>
        /// Returns the error reason why the exception was thrown.
        /// </summary>
        public CytezaCommunicationErrors ErrorReason
        {
            get { return _cytezaCommunicationError; }
        }
    }
}
