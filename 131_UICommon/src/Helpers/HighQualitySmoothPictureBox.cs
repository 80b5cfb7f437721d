using System.ComponentModel;
using System.Drawing;

namespace UICommon.Helpers
{
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    /// <summary>
    /// High-quality smooth-edge picture box class.
    /// </summary>
    public class HighQualitySmoothPictureBox : PictureBox
    {

        #region UI event methods

        /// <summary>
        /// Handle <see cref="OnPaintBackground"/> event to set additional graphical options.
        /// </summary>
        /// <param name="pe">Container of event parameters associated with event.</param>
        protected override void OnPaintBackground(PaintEventArgs pe)
        {
            pe.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            base.OnPaintBackground(pe);
        }

        /// <summary>
        /// Handle <see cref="OnPaint"/> event to set additional graphical options.
        /// </summary>
        /// <param name="pe">Container of event parameters associated with event.</param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            pe.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            base.OnPaint(pe);
        }

        #endregion
    }
}
