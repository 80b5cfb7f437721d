/*
 * Lays out four CameraFrames in a 2x2 grid with 1 px margins and shows up to four consecutive
 * cameras from a shared list. Size computes the centre and the quarter size, and Position must
 * follow it to place the quarters from that centre. The zoom callbacks pause every frame before a
 * resize and resume them with the new geometry after it. A mouse click is mapped to the quarter
 * under it and raised as CameraSelectionEvent with that frame's Mode and camera Index.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using System.Collections.Generic;

using dalnetix;
using dalnetix.UI.Panel;
using dalnetix.UI.Extension;

namespace hs_client_camera
{
    internal sealed class MultiCameraView : Canvas, ICameraView
    {
        private const int Delay = 100;

        private IList<Camera> cameras;
        /// <summary>
        /// Indexed column by column: 0 top-left, 1 bottom-left, 2 top-right, 3 bottom-right;
        /// OnMouseUp and Position use the same order.
        /// </summary>
        private CameraFrame[] cameraFrames;

        private Point[] quarterPoints;

        private Size originalSize;
        private Size quarterSize;
        private Size size;

        private double centerX;
        private double centerY;

        #region Constructor
        internal MultiCameraView(IList<Camera> cameras, Size size)
        {
            cameraFrames = new CameraFrame[4];
            quarterPoints = new Point[4];

            this.cameras = cameras;

            this.originalSize = size;

            // Size and then Position must run before the loop, because each frame takes its point
            // and quarterSize from them.
            Size(size);
            Position();

            for (int i = 0; i < 4; i++)
            {
                // Frames past the end of the list get a null camera.
                CameraFrame frame = new CameraFrame(i < cameras.Count ? cameras[i] : null, quarterPoints[i], quarterSize);

                cameraFrames[i] = frame;
                Children.Add(frame);
            }

            MouseUp += OnMouseUp;
        }
        #endregion

        #region ICameraView
        /// <summary>
        /// With fewer than five cameras the grid always starts at the first camera; otherwise it
        /// starts at the given camera's Index. Example: with six cameras and Index 4, frames 0 and
        /// 1 show cameras 4 and 5, and frames 2 and 3 are hidden.
        /// </summary>
        public void ShowCamera(Camera camera)
        {
            this.Enable();

            if (cameras.Count < 5)
            { camera = cameras[0]; }

            for (int i = 0; i < 4; i++)
            {
                CameraFrame cameraFrame = cameraFrames[i]; int index = camera.Index + i;

                if (index >= 0 && index < cameras.Count)
                {
                    cameraFrame?.ShowCamera(cameras[index]);
                }
                else
                {
                    cameraFrame?.HideCamera();
                }
            }
        }
        public void HideCamera(Camera camera)
        {
            for (int i = 0; i < 4; i++)
            {
                cameraFrames[i]?.HideCamera();
            }

            this.Disable();
        }
        public void OnBeforeExpand(ZoomArgs args)
        {
            StopDecoding(args);
        }
        public void OnAfterExpand(ZoomArgs args)
        {
            StartDecoding(args);
        }
        public void OnBeforeShrink(ZoomArgs args)
        {
            StopDecoding(args);
        }
        public void OnAfterShrink(ZoomArgs args)
        {
            StartDecoding(args);
        }
        #endregion

        #region Internal Methods
        public void Clear()
        {
            for (int i = 0; i < 4; i++)
            {
                CameraFrame frame = cameraFrames[i];

                if (frame != null)
                {
                    try
                    {
                        Children.Remove(frame);
                        frame.Clear();
                    }
                    catch (Exception exception)
                    {
                        CLog.logError(GetType().FullName, exception);
                    }
                    finally
                    {
                        frame = null;
                    }
                }
            }

            cameraFrames = null;

            MouseUp -= OnMouseUp;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// A click on a frame whose Camera is null throws inside the try and is only logged, so no
        /// selection is raised.
        /// </summary>
        private void OnMouseUp(object sender, MouseButtonEventArgs args)
        {
            if (args != null)
            {
                try
                {
                    Point point = args.GetPosition(this);

                    // The left half gives 0 or 1 and the right half 2 or 3, top before bottom,
                    // matching the frame order.
                    int index = point.X < centerX ?
                        (point.Y < centerY ? 0 : 1) :
                        (point.Y < centerY ? 2 : 3);

                    CameraFrame cameraFrame = cameraFrames[index];

                    Mode mode = cameraFrame.Mode;
                    int cameraIndex = cameraFrame.Camera.Index;

                    NotifyCameraSelected(new CameraEventArgs(mode, cameraIndex));
                }
                catch (Exception exception)
                {
                    CLog.logError(GetType().FullName, exception);
                }
            }
        }
        #endregion

        #region Notifiers
        public event EventHandler<CameraEventArgs> CameraSelectionEvent;

        private void NotifyCameraSelected(CameraEventArgs args)
        {
            CameraSelectionEvent?.Invoke(this, args);
        }
        #endregion

        #region Private Methods
        private void StartDecoding(ZoomArgs args)
        {
            // The geometry is recomputed for the new size first, so each frame resumes at its new
            // quarter point and size.
            Size(args.Size);
            Position();

            for (int i = 0; i < 4; i++)
            {
                CameraFrame cameraFrame = cameraFrames[i];

                cameraFrame.Mode = args.TargetMode;

                Point point = quarterPoints[i];

                if (cameraFrame == null)
                { continue; }

                cameraFrame.ResumeDecoding(point, quarterSize);
            }
        }

        private void StopDecoding(ZoomArgs args)
        {
            for (int i = 0; i < 4; i++)
            {
                CameraFrame cameraFrame = cameraFrames[i];

                cameraFrame.Mode = args.TargetMode;

                if (cameraFrame == null)
                { continue; }

                cameraFrame.PauseDecoding();
            }
        }

        private void Position()
        {
            // Example for 800x600: the centre is (400,300) and the points are (1,1), (1,301),
            // (401,1) and (401,301).
            double right = centerX + 1; double bottom = centerY + 1; // 1 Pixel Margin

            quarterPoints[0] = new Point(1, 1);
            quarterPoints[1] = new Point(1, bottom);
            quarterPoints[2] = new Point(right, 1);
            quarterPoints[3] = new Point(right, bottom);
        }
        private void Size(Size size)
        {
            this.size = size;

            Width = this.size.Width;
            Height = this.size.Height;

            centerX = Width / 2;
            centerY = Height / 2;

            // Subtracting 2 leaves 1 px on each side of every quarter; for 800x600 each frame is
            // 398x298.
            quarterSize = new Size(centerX - 2, centerY - 2); // 2 Pixel Margin
        }
        #endregion
    }
}
