/*
 * Stand-in for SIPSorcery's SIPSorcery.Sys.ExtensionMethods (the library is not served by the registry):
 * only IsNullOrBlank, which 023's user node and e-mail validator call.
 */
namespace SIPSorcery.Sys
{
    public static class ExtensionMethods
    {
        /// <summary>True for null, empty or white-space-only text.</summary>
        public static bool IsNullOrBlank(this string text) => text == null || text.Trim().Length == 0;
    }
}
