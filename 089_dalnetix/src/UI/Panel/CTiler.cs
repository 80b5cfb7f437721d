/*
 * Non-generic tiler over CFrame. Its Create factories construct a CTiler rather than the plain
 * Tiler<CFrame> the inherited factories would build, add it to the display panel and return it.
 * When no design is given, the 2x3 grid is used.
 */
using dalnetix.UI.Frame;
using System.Windows.Controls;

namespace dalnetix.UI.Panel
{
    public sealed class CTiler : Tiler<CFrame>
    {
        #region Constructor
        public CTiler() : this(Design.Grid_2x3) { }
        public CTiler(Configuration configuration) : base(configuration) { }
        public CTiler(Design design) : base(design) { }
        #endregion
        #region Public Functions
        public static CTiler Create(System.Windows.Controls.Panel display)
        {
            return Create(Design.Grid_2x3, display);
        }
        public static CTiler Create(Configuration configuration, System.Windows.Controls.Panel display)
        {
            return Create(new CTiler(configuration), display);
        }
        public static CTiler Create(Design design, System.Windows.Controls.Panel display)
        {
            return Create(new CTiler(design), display);
        }
        /// <summary>
        /// Shared tail of the factories: the tiler is attached to the display before it is
        /// returned.
        /// </summary>
        private static CTiler Create(CTiler tiler, System.Windows.Controls.Panel display)
        {
            display.Children.Add(tiler);
            return tiler;
        }
        #endregion
    }
}
