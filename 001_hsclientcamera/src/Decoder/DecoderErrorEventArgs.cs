/*
 * Carries a decoder failure: the source ID, the exception, a message and a numeric error code.
 */
using System;

namespace hs_client_camera.Decoder
{
    public sealed class DecoderErrorEventArgs : EventArgs
    {
        #region Properties
        public int ID { get; private set; }
        public Exception Exception { get; private set; }
        public string Message { get; private set; }
        public int ErrorCode { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Message defaults to null and ErrorCode to 0; CameraFrame shows ErrorCode only when it
        /// has no camera.
        /// </summary>
        public DecoderErrorEventArgs(int id, Exception exception, string message = null, int code = 0)
        {
            ID = id;
            Exception = exception;
            Message = message;
            ErrorCode = code;
        }
        #endregion
    }
}
