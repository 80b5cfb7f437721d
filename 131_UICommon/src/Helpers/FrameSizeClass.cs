/*
 * Lays out a panel in a Width by Height area with 10-pixel margins, narrowing and centering it,
 * and optionally places a label panel and a text panel across its width.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using static System.Resources.ResXFileRef;

namespace UICommon.Helpers
{
    public static class FrameSizeClass
    {
        public static void SetPanelSize(int Width, int Height, System.Windows.Forms.Panel panel , System.Windows.Forms.Panel textbox = null, System.Windows.Forms.Panel panelLabel = null, int labelWidth = 0)
        {
            int widthtemp = Width - 20;
            int heghttemp = Height - 20;
            int left = 10;
            // Caps width at 80% of the inner height; for example, 1000x600 gives inner 980x580,
            // width 464 and left 268.
            if (widthtemp > heghttemp * 0.8)
            {
                widthtemp = (int)(heghttemp * 0.8);
                left = (Width - widthtemp) / 2;
            }
            // Checked after the cap, so a minimum width of 320 overrides it.
            if (widthtemp < 320)
            {
                widthtemp = 320;
                left = (Width - widthtemp) / 2;
            }

            panel.Top = 10;
            panel.Height = heghttemp;
            panel.Width = widthtemp;
            panel.Left = left;
            if (panelLabel != null)
            {
                panelLabel.Left = left;
                panelLabel.Width = labelWidth+5;
            }

            if (textbox != null)
            {
                textbox.Left = left + (panelLabel != null ? panelLabel.Width : 0);
                // Makes the text panel end at the main panel's right edge.
                textbox.Width = panel.Left + panel.Width - textbox.Left;
            }


        }
    }
}
