/*
 * Exception for failures while rebuilding communication objects. It carries a
 * ReconstructionExceptionReason as well as the usual message and inner exception. The two shorter
 * constructors chain to the three-argument one, passing null for what they leave out.
 * Serialization writes the reason under the key "Reason", and the protected constructor reads it
 * back, so the reason survives a serialize and deserialize round trip along with the base
 * exception data.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Cyteza.Ets.Sdk.Reconstruction
{
    /// <summary>
    /// The exception thrown during reconstruction of communication objects.
    /// </summary>
    [Serializable]
    public class ReconstructionException : Exception
    {
        /// <summary>
        /// Set exactly once in every constructor, including the deserializing one, and never
        /// changed afterwards.
        /// </summary>
        private readonly ReconstructionExceptionReason _reason;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReconstructionException"/> class.
        /// </summary>
        /// <param name="reason">The reason.</param>
        public ReconstructionException(ReconstructionExceptionReason reason)
            : this(reason, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReconstructionException"/> class.
        /// </summary>
        /// <param name="reason">The reason.</param>
        /// <param name="message">The message.</param>
        public ReconstructionException(ReconstructionExceptionReason reason, string message)
            : this(reason, message, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReconstructionException"/> class.
        /// </summary>
        /// <param name="reason">The reason.</param>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public ReconstructionException(ReconstructionExceptionReason reason, string message, Exception innerException)
            : base(message ?? reason.ToString(), innerException)
        {
            // The base call has already used reason.ToString() when no message was given. For
            // example, new ReconstructionException(r) becomes this(r, null, null), and Message is
            // then the enum member's name, or its number if r is not a defined member.
            _reason = reason;
        }

        /// <summary>
        /// Gets the reason.
        /// </summary>
        public ReconstructionExceptionReason Reason
        {
            get { return _reason; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReconstructionException"/> class.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.
        /// </param>
        /// <param name="impl">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        protected ReconstructionException(SerializationInfo info, StreamingContext impl)
            : base(info, impl)
        {
            // Reads the entry that GetObjectData wrote under "Reason", so both keys must stay
            // identical. GetValue throws SerializationException if the entry is absent.
            _reason = (ReconstructionExceptionReason)info.GetValue("Reason", typeof(ReconstructionExceptionReason));
        }

        /// <summary>
        /// When overridden in a derived class, sets the <see cref="SerializationInfo"/> with information about the exception.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="impl">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext impl)
        {
            // The reason is stored alongside the standard exception data so that the deserializing
            // constructor can restore it.
            info.AddValue("Reason", _reason);

            // The base class adds the message, inner exception and other standard fields, which
            // its own deserializing constructor restores.
            base.GetObjectData(info, impl);
        }
    }
}
