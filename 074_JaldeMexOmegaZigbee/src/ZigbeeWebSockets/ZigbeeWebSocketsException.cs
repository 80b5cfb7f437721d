/*
 * Exception for client failures that can carry a ZigbeeWebSocketError next to the text message, so
 * catch blocks can branch on the error instead of parsing the message. The message-only
 * constructor leaves Error at its default. The other two set it, and the last one also keeps the
 * causing exception.
 */
using System;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets
{
    /// <summary>
    /// This class represents an exception thrown by the <see cref="IZigbeeWebSocketsClient"/>.
    /// </summary>
    public class ZigbeeWebSocketsException : Exception
    {
        /// <summary>
        /// This is the error value if a Zigbee Error is being thrown.
        /// </summary>
        public ZigbeeWebSocketError Error { get; set; }

        /// <summary>
        /// This is a constructor
        /// </summary>
        /// <param name="message">Message to include in the exception.</param>
        public ZigbeeWebSocketsException(string message) : base(message)
        {
        }

        /// <summary>
        /// This is a constructor
        /// </summary>
        /// <param name="message">Message to include in the exception.</param>
        /// <param name="error">Zigbee error to include in the exception. This will be from the type <see cref="ZigbeeWebSocketError"/>.</param>
        public ZigbeeWebSocketsException(string message, ZigbeeWebSocketError error) : base(message)
        {
            // Stored so handlers can read the gateway error from the exception object.
            Error = error;
        }

        /// <summary>
        /// This is a constructor
        /// </summary>
        /// <param name="message">Message to include in the exception.</param>
        /// <param name="error">Zigbee error to include in the exception. This will be from the type <see cref="ZigbeeWebSocketError"/>.</param>
        /// <param name="innerException"></param>
        public ZigbeeWebSocketsException(string message, ZigbeeWebSocketError error, Exception innerException)
            : base(message, innerException)
        {
            // The base constructor takes innerException, so the original cause stays reachable
            // through InnerException while Error holds the gateway error.
            Error = error;
        }
    }
}
