using System.Net;
using System.ServiceModel.Syndication;
using System.Text.RegularExpressions;

namespace hs_client_feedReader.Feed.Extension
{
    public static class SyndicationExtensions
    {
        private static readonly Regex Tags = new Regex("<[^>]*>", RegexOptions.Compiled);
        private static readonly Regex Spaces = new Regex(@"\s+", RegexOptions.Compiled);

        /// <summary>
        /// The text of a feed text element without markup: HTML tags are dropped, entities decoded
        /// and runs of white space joined.
        /// </summary>
        public static string PlainText(this TextSyndicationContent content)
        {
            if (content == null || content.Text == null) return string.Empty;
            string text = content.Text;
            if (content.Type != "text") text = WebUtility.HtmlDecode(Tags.Replace(text, " "));
            return Spaces.Replace(text, " ").Trim();
        }
    }
}
