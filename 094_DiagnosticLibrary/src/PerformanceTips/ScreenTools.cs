/*
 * Tests whether the primary screen is at least 1024 by 768 pixels; other screens are not checked.
 */
using System.Windows.Forms;

namespace DiagnosticLibrary.PerformanceTips
{
    public static class ScreenTools
    {
        private const int MinimumScreenWidth = 1024;
        private const int MinimumScreenHeight = 768;

        public static bool IsResolutionCorrect()
        {
            var rectangle = Screen.PrimaryScreen.Bounds;
            // Both limits must hold. For example, 1280 by 720 fails on height.
            return rectangle.Width >= MinimumScreenWidth && Screen.PrimaryScreen.Bounds.Height >= MinimumScreenHeight;
        }
    }
}
