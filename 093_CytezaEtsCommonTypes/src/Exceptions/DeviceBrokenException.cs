using System;

namespace Cyteza.Ets.Common.Types.Exceptions
{
    /// <summary>
    /// An ObjectModelException with the reason DeviceBrokenException
    /// </summary>
    public class DeviceBrokenException : ObjectModelException
    {
        /// <summary>
        /// Constructor without inner exception.
        /// </summary>
        /// <param name="resourceType">The type of the message resource</param>
        /// <param name="messageResourceName">The name of the message resource</param>
        public DeviceBrokenException(Type resourceType, string messageResourceName)
            : base(resourceType, messageResourceName)
        {
            // empty intentionally
        }

        /// <summary>
        /// Constructor without inner exception.
        /// </summary>
        /// <param name="resourceType">The type of the message resource</param>
        /// <param name="formatResourceName">The name of the format resource</param>
        /// <param name="arguments">The format resource arguments</param>
        public DeviceBrokenException(Type resourceType, string formatResourceName, params object[] arguments)
            : base(resourceType, formatResourceName, arguments)
        {
            // empty intentionally
        }

        /// <summary>
        /// Constructor with inner exception.
        /// </summary>
        /// <param name="resourceType">The type of the message resource</param>
        /// <param name="messageResourceName">The name of the message resource</param>
        /// <param name="innerException">The inner exception</param>
        public DeviceBrokenException(Type resourceType, string messageResourceName, Exception innerException) : base(resourceType, messageResourceName, innerException)
        {
            // empty intentionally
        }

        /// <summary>
        /// Constructor with inner exception.
        /// </summary>
        /// <param name="innerException">The inner exception</param>
        /// <param name="resourceType">The type of the string resource</param>
        /// <param name="formatResourceName">The name of the format string resource</param>
        /// <param name="arguments">The format string arguments</param>
        public DeviceBrokenException(Exception innerException, Type resourceType, string formatResourceName, params object[] arguments) : base(innerException, resourceType, formatResourceName, arguments)
        {
            // Empty intentionally
        }
    }
}
