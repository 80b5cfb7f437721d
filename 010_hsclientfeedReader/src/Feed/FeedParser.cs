using System.ServiceModel.Syndication;
using System.Xml;

namespace hs_client_feedReader.Feed
{
    /// <summary>
    /// Format of a news feed.
    /// </summary>
    public enum FeedType
    {
        Unknown = 0,
        Rss = 1,
        Atom = 2
    }

    /// <summary>
    /// Reads an RSS 2.0 or Atom 1.0 feed from a URL or file.
    /// </summary>
    public static class FeedParser
    {
        /// <summary>
        /// Loads the feed at the address into feed and tells its format in type; false when the
        /// document is neither RSS 2.0 nor Atom 1.0. Read and network errors are thrown.
        /// </summary>
        public static bool Parse(string url, ref SyndicationFeed feed, ref FeedType type)
        {
            using (XmlReader reader = XmlReader.Create(url, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
            {
                reader.MoveToContent();
                SyndicationFeedFormatter formatter = new Rss20FeedFormatter();
                type = FeedType.Rss;
                if (!formatter.CanRead(reader))
                {
                    formatter = new Atom10FeedFormatter();
                    type = FeedType.Atom;
                    if (!formatter.CanRead(reader))
                    {
                        type = FeedType.Unknown;
                        return false;
                    }
                }
                formatter.ReadFrom(reader);
                feed = formatter.Feed;
                return true;
            }
        }
    }
}
