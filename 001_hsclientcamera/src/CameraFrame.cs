/*
 * Shows one camera's live video in a clipped canvas: it listens to the camera decoder's events,
 * and each decoded frame is scaled to fit by a transform on an inner container that holds an
 * Image. Decoder start and restart show a wait symbol, and the first frame hides it; decoder
 * errors are logged and shown as red text. The Camera setter keeps the event subscriptions on the
 * current camera. StartDecoder may switch the decoder by Mode and by whether the parent is a
 * MultiCameraView. The owning views call ShowCamera and HideCamera, pause and resume decoding
 * around a zoom, and call Clear at the end.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using dalnetix;
using dalnetix.UI.Panel;
using dalnetix.UI.Components;
using dalnetix.UI.Extension;

namespace hs_client_camera
{
    /// <summary>
    /// The image sits inside container so that scaling goes through the container's
    /// RenderTransform, while ClipToBounds on this canvas cuts off any video zoomed past the frame.
    /// </summary>
    internal sealed class CameraFrame : Canvas
    {
        private Camera camera;

        private Image image;
        private Canvas container;

        private TextBlock textBlock;
        private WaitSymbolPanel waitPanel;

        /// <summary>
        /// Target frame size last set through Size(ref); CalculateImage fits the video into it.
        /// </summary>
        private Size size;

        /// <summary>
        /// Video dimensions the current layout was computed for; CalculateImage skips all work
        /// while incoming frames keep these dimensions.
        /// </summary>
        private double actualFrameWidth;
        private double actualFrameHeight;

        /// <summary>
        /// This field determines whether the parent of this CameraFrame is a MultiCameraView
        /// This field will be initialized after Loaded event is fired
        /// </summary>
        private bool isMultiView;

        #region Constructor
        internal CameraFrame(Camera camera, Size size)
        {
            Camera = camera;
            Mode = Mode.Normal;

            container = new Canvas();

            image = new Image();
            image.ImageFailed += OnImageFailed;

            // container and image must exist before this call, which writes the container's size.
            // It must also run before TextBlock is first read below, because that getter sizes the
            // text block from Width and Height.
            Size(ref size);

            ClipToBounds = true;

            container.Children.Add(image);
            Children.Add(container);
            Children.Add(TextBlock);

            waitPanel = WaitSymbolPanel.Create(this);

            // StartDecoder reads isMultiView, so a decoder started before Loaded fires gets false.
            Loaded += (sender, args) => { isMultiView = Parent is MultiCameraView; };
        }

        internal CameraFrame(Camera camera, Point point, Size size) : this(camera, size)
        {
            Position(ref point);
        }
        #endregion

        #region Properties
        internal Camera Camera
        {
            get { return camera; }
            set
            {
                // Assigning the same camera again does nothing, so handlers are never attached
                // twice. A new camera first takes the handlers off the old one and then gets its
                // own; null only unsubscribes.
                if (camera != value)
                {
                    Unsubscribe();

                    camera = value;

                    Subscribe();
                }
            }
        }
        private TextBlock TextBlock
        {
            get
            {
                // Created once, on first read; its size comes from Width and Height at that
                // moment, 5 px in from the left and 85 px down, and later resizes do not change
                // it.
                if (textBlock == null)
                {
                    textBlock = new TextBlock
                    {
                        TextWrapping = TextWrapping.Wrap,
                        HorizontalAlignment = HorizontalAlignment.Center,
                        VerticalAlignment = VerticalAlignment.Center,
                        Background = Brushes.Transparent,
                        Foreground = (Brush)new BrushConverter().ConvertFromString("#b04040")
                    };

                    textBlock.Left(5); textBlock.Top(85);
                    textBlock.Width = Width - 10;
                    textBlock.Height = Height - 85;
                }

                return textBlock;
            }
        }
        internal Mode Mode { get; set; }
        #endregion

        /// <summary>
        /// The old decoder is stopped before the switch, while its handlers are still attached, and
        /// the picture is cleared. The image is enabled again in finally even if starting throws.
        /// </summary>
        internal void ShowCamera(Camera camera)
        {
            try
            {
                image.BeginInit();

                image.Disable();
                StopDecoder();

                Camera = camera;

                StartDecoder();
            }
            finally
            {
                image.Enable();
                image.EndInit();
            }
        }
        /// <summary>
        /// Stopping comes first because StopDecoder needs camera to reach the decoder, and Camera =
        /// null detaches the handlers.
        /// </summary>
        internal void HideCamera()
        {
            StopDecoder();
            Camera = null;
        }

        internal void PauseDecoding()
        {
            StopDecoder();
        }
        internal void ResumeDecoding(Point point, Size size)
        {
            Position(ref point);
            ResumeDecoding(size);
        }
        /// <summary>
        /// Setting actualFrameWidth to 0 makes CalculateImage redo the layout on the next frame
        /// even if the video size is unchanged, since the frame size may have changed.
        /// </summary>
        internal void ResumeDecoding(Size size)
        {
            Size(ref size);
            actualFrameWidth = 0;
            StartDecoder();
            image.Enable();
        }

        #region Overrides
        /// <summary>
        /// Each layout pass hides the wait symbol. In a SingleCameraView in Normal mode it sits 40
        /// px down; otherwise it is placed at the top.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            HideWaitControl();

            ICameraView view = Parent as ICameraView;

            if (view != null)
            {
                waitPanel.Top(Mode == Mode.Normal && view is SingleCameraView ? 40 : 0);
            }

            return base.MeasureOverride(constraint);
        }
        #endregion

        #region Event Handlers
        private void OnStarted(object sender, Decoder.DecoderEventArgs args)
        {
            HideErrorMessage();
            ShowWaitControl();
        }
        private void OnStopped(object sender, Decoder.DecoderEventArgs args)
        {
            HideWaitControl();
        }
        private void OnRestarted(object sender, Decoder.DecoderEventArgs args)
        {
            ShowWaitControl();
        }
        private void OnFirstFrameAvailable(object sender, Decoder.DecoderEventArgs args)
        {
            HideWaitControl();
        }
        private void OnFrameReady(object sender, Decoder.FrameReadyEventArgs args)
        {
            // A frame whose ID differs from the current camera's is not drawn, and neither is any
            // frame while camera is null, but the wait symbol and error text are still cleared.
            if (args.ID == camera?.ID)
            {
                try
                {
                    image.BeginInit();

                    CalculateImage(args.Frame.Width, args.Frame.Height);
                    image.Source = args.Frame;
                }
                finally
                {
                    image.EndInit();
                }
            }

            HideWaitControl();
            HideErrorMessage();
        }
        /// <summary>
        /// Picks a scale factor and sizes container so that after its ScaleTransform it covers this
        /// frame, with the image centred in the unscaled container. Example with no environment
        /// scale, frame 400x300, video 800x400: zoomX is 0.5 and zoomY 0.75. Mode 1 takes 0.75, the
        /// container becomes 533.3x400 scaled to 400x300, and image left = (533.3-800)/2 = -133.3,
        /// so the sides are cropped. Mode 2 takes 0.5, the container is 800x600 and image top =
        /// 100, leaving bands above and below.
        /// </summary>
        private void CalculateImage(double width, double height)
        {
            if (actualFrameWidth != width || actualFrameHeight != height)
            {
                double frameWidth = size.Width;
                double frameHeight = size.Height;

                double translationX = 1;
                double translationY = 1;

                // Used only when both factors are positive. In modes 1 and 2 they cancel out,
                // because 1/s times s·F/V gives F/V; under any other scaleCamera value the
                // transform stays at 1/s.
                if (CQuadEnvironment._item.scaleWidth > 0 && CQuadEnvironment._item.scaleHeight > 0)
                {
                    translationX = 1 / CQuadEnvironment._item.scaleWidth;
                    translationY = 1 / CQuadEnvironment._item.scaleHeight;

                    frameWidth *= CQuadEnvironment._item.scaleWidth;
                    frameHeight *= CQuadEnvironment._item.scaleHeight;
                }

                double zoomX = frameWidth / width;
                double zoomY = frameHeight / height;

                // Any other value leaves the factor at 1 or at the inverse environment scale, so
                // the video is drawn near its own size, centred and clipped.
                switch (CQuadEnvironment._item.scaleCamera)
                {
                    case 1: // Max
                        translationX *= Math.Max(zoomX, zoomY);
                        translationY *= Math.Max(zoomX, zoomY);
                        break;

                    case 2: // Min
                        translationX *= Math.Min(zoomX, zoomY);
                        translationY *= Math.Min(zoomX, zoomY);
                        break;
                }

                try
                {
                    container.BeginInit();

                    container.InvalidateMeasure();

                    // A non-positive factor, for example from a zero-size frame that gives zoom 0,
                    // falls back to a container of this frame's size.
                    if (translationX > 0 && translationY > 0)
                    {
                        container.Width = Width / translationX;
                        container.Height = Height / translationY;
                        container.RenderTransform = new ScaleTransform(translationX, translationY);
                    }
                    else
                    {
                        container.Width = Width;
                        container.Height = Height;
                    }

                    image.Top((container.Height - height) / 2);
                    image.Left((container.Width - width) / 2);
                }
                finally
                {
                    container.EndInit();
                }

                // Remembered so that later frames with the same dimensions skip the layout work.
                actualFrameWidth = width;
                actualFrameHeight = height;
            }
        }
        private void ShowScale(Size size)
        {
        }
        private void OnDecoderError(object sender, Decoder.DecoderErrorEventArgs args)
        {
            HideWaitControl();

            if (image != null)
                image.Source = null;

            // With a camera the message is the caption, the time in the universal sortable ("u")
            // format, then on new lines the URI from GetCleanUri and the decoder message. Without
            // a camera it reads "Error code: message". The message is logged under the event's ID
            // and shown in the text block.
            string message = camera != null ?
                string.Format("{1} : {2}{0}URI [{3}]{0}{4}", Environment.NewLine,
                    camera.Caption, DateTime.Now.ToString("u"), CameraExtensions.GetCleanUri(camera), args.Message) :
                string.Format("Error {0}: {1}", args.ErrorCode, args.Message);
            
            CLog.logError(args.ID, GetType().FullName, message);
            ShowErrorMessage(message);
        }

        private void ShowErrorMessage(string message)
        {
            // Writes the field directly; the text block already exists because the constructor
            // read TextBlock.
            textBlock.Text = message;
            TextBlock.Enable();
        }
        private void HideErrorMessage()
        {
            // Acts only while the text block is visible, so the call made on every frame costs
            // little.
            if (textBlock.IsVisible)
            {
                textBlock.Text = null;
                TextBlock.Disable();
            }
        }
        private void ShowWaitControl()
        {
            waitPanel.Show();
        }
        private void HideWaitControl()
        {
            waitPanel.Hide();
        }

        private void OnImageFailed(object sender, ExceptionRoutedEventArgs args)
        {
            CLog.logError(GetType().FullName, args.ErrorException);
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Detaches every decoder and image handler and removes the children. image is set to null
        /// in finally even if a removal throws, so the frame cannot show video again after Clear.
        /// </summary>
        internal void Clear()
        {
            try
            {
                if (camera != null)
                {
                    camera.Decoder.StartedEvent -= OnStarted;
                    camera.Decoder.RestartedEvent -= OnRestarted;
                    camera.Decoder.StoppedEvent -= OnStopped;
                    camera.Decoder.FirstFrameAvailableEvent -= OnFirstFrameAvailable;
                    camera.Decoder.FrameReadyEvent -= OnFrameReady;
                    camera.Decoder.DecoderErrorEvent -= OnDecoderError;
                }

                image.ImageFailed -= OnImageFailed;
                container.Children.Remove(image);
                Children.Remove(container);
                Children.Remove(textBlock);

                waitPanel?.Clear();
            }
            finally
            {
                image = null;
            }

            camera = null;
        }
        #endregion

        #region Private Methods
        private void Subscribe()
        {
            if (camera != null)
            {
                camera.Decoder.StartedEvent += OnStarted;
                camera.Decoder.RestartedEvent += OnRestarted;
                camera.Decoder.StoppedEvent += OnStopped;
                camera.Decoder.FirstFrameAvailableEvent += OnFirstFrameAvailable;
                camera.Decoder.FrameReadyEvent += OnFrameReady;
                camera.Decoder.DecoderErrorEvent += OnDecoderError;
            }
        }
        private void Unsubscribe()
        {
            if (camera != null)
            {
                camera.Decoder.StartedEvent -= OnStarted;
                camera.Decoder.RestartedEvent -= OnRestarted;
                camera.Decoder.StoppedEvent -= OnStopped;
                camera.Decoder.FirstFrameAvailableEvent -= OnFirstFrameAvailable;
                camera.Decoder.FrameReadyEvent -= OnFrameReady;
                camera.Decoder.DecoderErrorEvent -= OnDecoderError;
            }
        }
        /// <summary>
        /// Takes the handlers off camera.Decoder as it is now and puts them back on.
        /// </summary>
        private void Resubscribe()
        {
            Unsubscribe();
            Subscribe();
        }

        /// <summary>
        /// Does nothing while this frame is disabled or has no camera. The handlers come off before
        /// SwitchDecoder, which gets Mode and isMultiView, and go back on afterwards, so they end
        /// up attached once to whatever camera.Decoder is after the switch. The decoder then starts
        /// with the camera's Uri and Refresh.
        /// </summary>
        private void StartDecoder()
        {
            if (IsEnabled && camera != null)
            {
                Unsubscribe();

                if (camera.SwitchDecoder(Mode, isMultiView))
                {
                    Resubscribe();
                }
                else
                {
                    Subscribe();
                }

                camera.Decoder.Start(camera.Uri, camera.Refresh);
            }
        }
        /// <summary>
        /// The error text and the picture are cleared even while disabled or without a camera; only
        /// the Stop call depends on those.
        /// </summary>
        private void StopDecoder()
        {
            HideErrorMessage();

            if (IsEnabled && camera != null)
            {
                camera.Decoder.Stop();
            }

            image.Source = null;
        }

        private void Position(ref Point point)
        {
            this.Left(point.X); this.Top(point.Y);
        }
        /// <summary>
        /// Stores the target size for CalculateImage and sizes this canvas and the container to it;
        /// CalculateImage later resizes the container for each video size.
        /// </summary>
        private void Size(ref Size size)
        {
            this.size = size;

            Width = this.size.Width;
            Height = this.size.Height;

            container.Width = this.size.Width;
            container.Height = this.size.Height;
        }
        #endregion
    }
}
