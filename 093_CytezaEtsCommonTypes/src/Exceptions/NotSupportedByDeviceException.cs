using System;

namespace Cyteza.Ets.Common.Types.Exceptions
{
    /// <summary>
    /// An ObjectModelException with the reason NotSupportedBySelectedDevice.
    /// </summary>
    public class NotSupportedByDeviceException : ObjectModelException
    {
        /// <summary>
        /// Error reasons.
        /// </summary>
        public enum ErrorReason
        {
            /// <summary>
            /// Only couplers support device address zero.
            /// </summary>
            OnlyCouplersSupportAddressZero,

            /// <summary>
            /// The device does not support additional device addresses.
            /// </summary>
            DeviceDoesNotSupportAdditionalDeviceAddresses,

            /// <summary>
            /// The coupler address zero harms the IP constraints.
            /// </summary>
            CouplerAddressZeroHarmIpRestrictions
        }

        private readonly ErrorReason _reason;

        /// <summary>
        /// Constructor without inner exception.
        /// </summary>
        /// <param name="resourceType">The type of the message resource</param>
        /// <param name="messageResourceName">The name of the message resource</param>
        /// <param name="reason">Indicates the reason for the exception</param>
        public NotSupportedByDeviceException(Type resourceType, string messageResourceName, ErrorReason reason) : base(resourceType, messageResourceName)
        {
            _reason = reason;
        }

        /// <summary>
        /// Constructor without inner exception.
        /// </summary>
        /// <param name="resourceType">The type of the message resource</param>
        /// <param name="formatResourceName">The name of the format resource</param>
        /// <param name="arguments">The format resource arguments</param>
        /// <param name="reason">Indicates the reason for the exception</param>
        public NotSupportedByDeviceException(Type resourceType, string formatResourceName, object[] arguments, ErrorReason reason) : base(resourceType, formatResourceName, arguments)
        {
            _reason = reason;
        }

        /// <summary>
        /// Constructor with inner exception.
        /// </summary>
        /// <param name="resourceType">The type of the message resource</param>
        /// <param name="messageResourceName">The name of the message resource</param>
        /// <param name="innerException">The inner exception</param>
        /// <param name="reason">Indicates the reason for the exception</param>
        public NotSupportedByDeviceException(Type resourceType, string messageResourceName, Exception innerException, ErrorReason reason) : base(resourceType, messageResourceName, innerException)
        {
            _reason = reason;
        }

        /// <summary>
        /// Constructor with inner exception.
        /// </summary>
        /// <param name="innerException">The inner exception</param>
        /// <param name="resourceType">The type of the string resource</param>
        /// <param name="formatResourceName">The name of the format string resource</param>
        /// <param name="arguments">The format string arguments</param>
        /// <param name="reason">Indicates the reason for the exception</param>
        public NotSupportedByDeviceException(Exception innerException, Type resourceType, string formatResourceName, object[] arguments, ErrorReason reason) : base(innerException, resourceType, formatResourceName, arguments)
        {
            _reason = reason;
        }

        /// <summary>
        /// Indicates the reason of the exception.
        /// </summary>
        public ErrorReason Reason
        {
            get { return _reason; }
        }
    }
}
