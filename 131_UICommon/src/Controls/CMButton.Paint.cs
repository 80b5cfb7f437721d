using System.Windows.Forms;

namespace UICommon.Controls
{
    public partial class CMButton
    {
        private const int WM_PAINT = 0x000F;

        /// <summary>
        /// True while the button paints. OnPaint fits the font to the button's size each time it paints; that font
        /// is kept for the painting only, because setting the control's font asks for another paint (under Mono even
        /// when it is the same font) and the button would never stop painting.
        /// </summary>
        private bool mPainting;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg != WM_PAINT)
            {
                base.WndProc(ref m);
                return;
            }
            mPainting = true;
            try
            {
                base.WndProc(ref m);
            }
            finally
            {
                mPainting = false;
            }
        }
    }
}
