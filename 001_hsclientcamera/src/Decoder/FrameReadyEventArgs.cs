/*
 * Carries one decoded frame as a BitmapSource with its source ID; CameraFrame draws the frame only
 * when that ID matches its camera's ID.
 */
using System;
using System.Windows.Media.Imaging;

namespace hs_client_camera.Decoder
{
    public sealed class FrameReadyEventArgs : EventArgs
    {
        #region Properties
        public int ID { get; private set; }
        public BitmapSource Frame { get; private set; }
        #endregion

        #region Constructor
        public FrameReadyEventArgs(int id, BitmapSource frame)
        {
            ID = id;
            Frame = frame;
        }
        #endregion
    }
}
