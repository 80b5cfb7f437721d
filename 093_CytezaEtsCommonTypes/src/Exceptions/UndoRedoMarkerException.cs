using System;

namespace Cyteza.Ets.Common.Types.Exceptions
{
    /// <summary>
    /// An ObjectModelException with the reason UndoRedoMarkerException
    /// </summary>
    public class UndoRedoMarkerException : ObjectModelException
    {
        /// <summary>
        /// The reason of the exception.
        /// </summary>
        public enum Reason
        {
            /// <summary>
            /// Marker already closed.
            /// </summary>
            MarkerClosed,

            /// <summary>
            /// Unknown marker.
            /// </summary>
            UnknownMarker,

            /// <summary>
            /// A descendant UndoRedoMarker already pending.
            /// </summary>
            DescendantMarkerPending,

            /// <summary>
            /// Undo or redo is currently disabled.
            /// </summary>
            UndoManagerDisabled,

            /// <summary>
            /// The marker is no longer pending (committed or discarded).
            /// </summary>
            NotValid,

            /// <summary>
            /// The marker is not among the markers that can be undone or redone here.
            /// </summary>
            NotValidMarker,

            /// <summary>
            /// A nested marker is still open.
            /// </summary>
            Nested
        }

        private readonly Reason _reason;

        /// <summary>
        /// Indicates the reason for this exception.
        /// </summary>
        public Reason ErrorReason
        {
            get { return _reason; }
        }

        /// <summary>
        /// The localized version of the error reason.
        /// </summary>
        public string LocalizedErrorReasonDescription {
            get
            {
                System.Resources.ResourceManager rm = new System.Resources.ResourceManager(GetType());
                return rm.GetString(_reason.ToString());
            }
        }


        /// <summary>
        /// Constructor without inner exception.
        /// </summary>
        /// <param name="reason">Indicates the reason for the exception</param>
        /// <param name="resourceType">The type of the message resource</param>
        /// <param name="messageResourceName">The name of the message resource</param>
        public UndoRedoMarkerException(Reason reason, Type resourceType, string messageResourceName)
            : base(resourceType, messageResourceName)
        {
            _reason = reason;
        }

        /// <summary>
        /// Constructor without inner exception.
        /// </summary>
        /// <param name="reason">Indicates the reason for the exception</param>
        /// <param name="resourceType">The type of the message resource</param>
        /// <param name="formatResourceName">The name of the format resource</param>
        /// <param name="arguments">The format resource arguments</param>
        public UndoRedoMarkerException(Reason reason, Type resourceType, string formatResourceName, params object[] arguments)
            : base(resourceType, formatResourceName, arguments)
        {
            _reason = reason;
        }

        /// <summary>
        /// Constructor with inner exception.
        /// </summary>
        /// <param name="reason">Indicates the reason for the exception</param>
        /// <param name="resourceType">The type of the message resource</param>
        /// <param name="messageResourceName">The name of the message resource</param>
        /// <param name="innerException">The inner exception</param>
        public UndoRedoMarkerException(Reason reason, Type resourceType, string messageResourceName, Exception innerException)
            : base(resourceType, messageResourceName, innerException)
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
        public UndoRedoMarkerException(Reason reason, Exception innerException, Type resourceType, string formatResourceName, params object[] arguments)
            : base(innerException, resourceType, formatResourceName, arguments)
        {
            _reason = reason;
        }
    }
}
