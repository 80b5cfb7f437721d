using System.Text.RegularExpressions;

namespace lanleLor.Utils
{
    public static class VersionExtractor
    {
        private static readonly Regex VersionPattern = new Regex(@"\d+(\.\d+){1,3}");

        /// <summary>
        /// The first version number in the text ("1.9.56.0 (build 3)" gives "1.9.56.0"), or null.
        /// </summary>
        public static string ExtractFirstOccurrenceOfVersion(string text)
        {
            if (text == null)
                return null;
            var match = VersionPattern.Match(text);
            return match.Success ? match.Value : null;
        }
    }
}
