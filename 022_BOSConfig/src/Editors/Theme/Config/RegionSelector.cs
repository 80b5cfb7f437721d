using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;

namespace BOSConfig.Editors.Theme.Config
{
    public delegate void ClickEventHandler(object sender, Point point);
    public delegate void RegionDeselectEventHandler(object sender, Point point);
    public delegate void RegionSelectEventHandler(object sender, Rectangle region);
    public delegate void RightClickEventHandler(object sender, Point point);
    public delegate void RightRegionDeselectEventHandler(object sender, Point point);
    public delegate void RightRegionSelectEventHandler(object sender, Rectangle region);

    /// <summary>What the region selector's native window shares: the "no point" and "no rectangle" marks and the run mode.</summary>
    public static class RegionSelector
    {
        public static Point ReallyEmptyPoint() => new Point(int.MinValue, int.MinValue);

        public static bool IsReallyEmptyPoint(Point point) => point.X == int.MinValue && point.Y == int.MinValue;

        public static Rectangle ReallyEmptyRectangle() => new Rectangle(int.MinValue, int.MinValue, 0, 0);

        /// <summary>Whether a debugger is attached and whether the control runs in a designer.</summary>
        public static void _PelritoMarchingAnts_RunMode(ref bool debugMode, ref bool designMode)
        {
            debugMode = Debugger.IsAttached;
            designMode = LicenseManager.UsageMode == LicenseUsageMode.Designtime;
        }
    }
}
