using System.Diagnostics;

namespace UICommon.Helpers
{
    /// <summary>Opens the system's on-screen keyboard (osk on Windows, onboard elsewhere) for touch screens.</summary>
    public static class OnScreenKeyboard
    {
        public static void ShowOsk()
        {
            var program = Environment.OSVersion.Platform == PlatformID.Win32NT ? "osk.exe" : "onboard";
            try
            {
                Process.Start(new ProcessStartInfo(program) { UseShellExecute = true });
            }
            catch (Exception)
            {
            }
        }
    }
}
