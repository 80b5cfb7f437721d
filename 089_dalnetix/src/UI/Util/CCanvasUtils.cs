/*
 * ClearContent calls ClearContent on each text, button or icon passed, so several controls can be
 * emptied in one call; a null entry throws.
 */
using dalnetix.UI.Extension;

namespace dalnetix.UI.Util
{
    public static class CCanvasUtils
    {
        public static void ClearContent(params CText[] texts)
        {
            foreach (var text in texts)
            {
                text.ClearContent();
            }
        }

        public static void ClearContent(params CButton[] buttons)
        {
            foreach (var button in buttons)
            {
                button.ClearContent();
            }
        }

        public static void ClearContent(params CIconVector[] icons)
        {
            foreach (var icon in icons)
            {
                icon.ClearContent();
            }
        }
    }
}
