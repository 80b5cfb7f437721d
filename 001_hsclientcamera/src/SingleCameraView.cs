/*
 * Shows one camera in a CameraFrame that fills the view, with up to six command buttons on top.
 * The buttons' settings come from the static cmdBtnDataList, which all instances share. A button
 * exists only where that slot is non-null, and it starts hidden. A click anywhere toggles the
 * buttons when the camera has commands, and a button click runs the matching camera command. The
 * zoom callbacks pause the frame, resize, move the buttons and resume decoding at the new size.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using dalnetix;
using dalnetix.UI.Panel;
using dalnetix.UI.Extension;

namespace hs_client_camera
{
    internal sealed class SingleCameraView : Canvas, ICameraView
    {
        private CameraFrame cameraFrame;

        private Size originalSize;
        private Size size;

        private CButton[] cmdBtnList = new CButton[6];
        /// <summary>
        /// Static, so it must be filled before a view is built; CreateButtons reads it once, in the
        /// constructor.
        /// </summary>
        internal static CButtonData[] cmdBtnDataList = new CButtonData[6];

        #region Constructor
        internal SingleCameraView(Camera camera, Size size)
        {
            originalSize = size;
            Size(size);

            // The frame gets the full view size; nothing is taken off for the buttons.
            cameraFrame = new CameraFrame(camera, size);
            Children.Add(cameraFrame);

            CreateButtons();

            MouseUp += OnMouseUp;
        }
        #endregion

        #region ICameraView
        public void ShowCamera(Camera camera)
        {
            this.Enable();

            cameraFrame.ShowCamera(camera);
            // Runs after the camera switch, so the labels come from the new camera's commands and
            // the buttons are hidden again.
            UpdateButtons();
        }
        public void HideCamera(Camera camera)
        {
            cameraFrame.HideCamera();
            this.Disable();
        }
        public void OnBeforeExpand(ZoomArgs args)
        {
            StopDecoding(args);
        }
        public void OnAfterExpand(ZoomArgs args)
        {
            cameraFrame.Mode = args.TargetMode;

            Size(args.Size);

            // Only in Child mode do the buttons move: right by half the width gained, and down to
            // the bottom edge. Example: original width 400, new width 800, so the buttons shift
            // 200 px right.
            if (args.Mode == Mode.Child)
            {
                double left = (args.Size.Width - originalSize.Width) / 2;
                double top = args.Size.Height - cmdBtnList[0].Height;
                MoveButtons(left, top);
            }

            cameraFrame.ResumeDecoding(args.Size);
        }
        public void OnBeforeShrink(ZoomArgs args)
        {
            StopDecoding(args);
        }
        public void OnAfterShrink(ZoomArgs args)
        {
            cameraFrame.Mode = args.TargetMode;

            Size(args.Size);

            // Example: a new width of 400 moves the buttons 203 px left, and they go down to the
            // bottom edge.
            double left = (size.Width / 2) + 3; // 3 Pixel Margin
            double top = size.Height - cmdBtnList[0].Height;
            MoveButtons(-left, top);

            cameraFrame.ResumeDecoding(args.Size);
        }
        #endregion

        #region Button Click Handler
        /// <summary>
        /// Ignores keys outside 0–5 and slots without a command; any exception from the command is
        /// logged, not rethrown.
        /// </summary>
        private void OnCmdClick(int key)
        {
            try
            {
                if (key >= 0 && key < 6 && cameraFrame.Camera.Commands != null && cameraFrame.Camera.Commands[key] != null)
                {
                    cameraFrame.Camera.Commands[key].callCmd();
                }
            }
            catch (Exception exception)
            {
                CLog.logError(GetType().FullName, exception);
            }
        }
        #endregion

        #region Private Methods
        private void CreateButtons()
        {
            for (int i = 0; i < 6; i++)
            {
                CButtonData data = cmdBtnDataList[i];

                if (data != null)
                {
                    cmdBtnList[i] = CButton.create(cmdBtnDataList[i], this, OnCmdClick, i);
                    cmdBtnList[i]._visible = false;
                }
            }
        }
        /// <summary>
        /// left is added to each button's current Left, so the moves are relative and add up, while
        /// top is absolute.
        /// </summary>
        private void MoveButtons(double left, double top)
        {
            foreach (var btn in cmdBtnList)
            {
                if (btn != null)
                {
                    btn.Left(left + btn.Left());
                    btn.Top(top);
                }
            }
        }
        /// <summary>
        /// Each button is flipped on its own; nothing happens when the camera has no command array.
        /// </summary>
        private void ToggleButtons()
        {
            if (cameraFrame.Camera.Commands != null)
            {
                for (int i = 0; i < 6; i++)
                {
                    CButton button = cmdBtnList[i];

                    if (button != null)
                    {
                        button._visible = !button._visible;
                    }
                }
            }
        }
        /// <summary>
        /// Hides every button and copies the label from the command in the same slot; a missing
        /// command array or entry gives null text.
        /// </summary>
        private void UpdateButtons()
        {
            for (int i = 0; i < 6; i++)
            {
                CButton button = cmdBtnList[i];

                if (button != null)
                {
                    button._visible = false;
                    button._text = cameraFrame.Camera.Commands?[i]?.Text;
                }
            }
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Each button is cleared in its own try, so one failure does not stop the rest; the frame
        /// is set to null in finally even if its Clear throws.
        /// </summary>
        public void Clear()
        {
            for (int i = 0; i < 6; i++)
            {
                try
                {
                    if (cmdBtnList[i] != null)
                    {
                        cmdBtnList[i].clear();
                        cmdBtnList[i] = null;
                    }
                }
                catch (Exception exception)
                {
                    CLog.logError(GetType().FullName, exception);
                }
            }

            if (cameraFrame != null)
            {
                try
                {
                    Children.Remove(cameraFrame);
                    cameraFrame.Clear();
                }
                catch (Exception e)
                {
                    CLog.logError(GetType().FullName, e);
                }
                finally
                {
                    cameraFrame = null;
                }
            }

            MouseUp -= OnMouseUp;
        }
        #endregion

        #region Event Handlers
        private void OnMouseUp(object sender, MouseButtonEventArgs args)
        {
            try
            {
                ToggleButtons();
            }
            catch (Exception exception)
            {
                CLog.logError(GetType().FullName, exception);
            }
        }
        /// <summary>
        /// The target mode is set before pausing, so the frame carries it into the ResumeDecoding
        /// that follows.
        /// </summary>
        private void StopDecoding(ZoomArgs args)
        {
            cameraFrame.Mode = args.TargetMode;
            cameraFrame.PauseDecoding();
        }
        #endregion

        #region Private Methods
        private void Size(Size size)
        {
            this.size = size;

            Width = this.size.Width;
            Height = this.size.Height;
        }
        #endregion
    }
}
