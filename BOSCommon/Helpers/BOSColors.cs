using BOSCommon.Drawing;

namespace BOSCommon.Helpers
{
    /// <summary>The clients' text colours that visualisation controls start with.</summary>
    public static class BOSColors
    {
        /// <summary>Highlighted text (a selection, a clock's second hand).</summary>
        public static Color TextSelected => Color.FromArgb(0, 150, 214);
        public static Color TextDark => Color.FromArgb(64, 64, 64);
        public static Color TextBright => Color.FromArgb(245, 245, 245);
    }
}
