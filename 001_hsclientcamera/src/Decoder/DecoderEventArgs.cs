/*
 * Carries a decoder status notice: the source ID, an optional message and an optional size.
 */
using System;
using System.Windows;

namespace hs_client_camera.Decoder
{
    public sealed class DecoderEventArgs : EventArgs
    {
        #region Properties
        public int ID { get; private set; }
        public string Message { get; private set; }
        public Size Size { get; private set; }
        #endregion

        #region Constructor
        public DecoderEventArgs(int id, string message = null)
        {
            ID = id;
            Message = message;
        }
        /// <summary>
        /// Size is set only by this constructor; the other one leaves it at its default of 0x0.
        /// </summary>
        public DecoderEventArgs(int id, Size size) : this(id, null)
        {
            Size = size;
        }
        #endregion
    }
}
