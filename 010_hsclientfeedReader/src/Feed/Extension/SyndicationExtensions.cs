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
        /// and runs of white space joined. RSS gives its HTML descriptions as plain text, so every
        /// kind of text is treated so.
        /// </summary>
        public static string PlainText(this TextSyndicationContent content)
        {
            if (content == null || content.Text == null) return string.Empty;
            string text = WebUtility.HtmlDecode(Tags.Replace(content.Text, " "));
            return Spaces.Replace(text, " ").Trim();
        }
    }
}
