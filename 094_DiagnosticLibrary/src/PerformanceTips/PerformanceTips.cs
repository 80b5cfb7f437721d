/*
 * Turns the internet and screen checks into tip texts taken from the resources. Each method
 * returns its tip when the check fails and an empty string when it passes.
 */
using DiagnosticLibrary.Properties;

namespace DiagnosticLibrary.PerformanceTips
{
    public static class PerformanceTips
    {
        public static string GetInternetConnectionPerformanceTip()
        {
            var result = string.Empty;
            if (!InternetConnection.IsConnectedDns())
            {
                result = Resources.PerformanceTip_NoInternetConnection;
            }
            return result;
        }

        public static string GetResolutionPerformanceTip ()
        {
            var result = string.Empty;
            if (!ScreenTools.IsResolutionCorrect())
            {
                result = Resources.PerformanceTip_IncorrectScreenResolution;
            }
            return result;
        }
    }
}
