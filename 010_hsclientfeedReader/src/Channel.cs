/*
 * Holds one feed subscription: its stored settings, the last fetched SyndicationFeed, and the keys
 * of items marked as read. Settings pass through LoadConfigurationData and StoreConfigurationData.
 * CheckReload calls Reload once nextFetch has passed. Reload calls Load, which fills feed and
 * feedItems through FeedParser, and when the first item's Id has changed it posts OnDataChanged to
 * the main canvas dispatcher and prunes ReadItems. GetItems, GetFeedItems and GetItem read the
 * loaded items for display.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.ServiceModel.Syndication;
using System.Windows.Threading;
using System.Xml;

using dalnetix;
using dalnetix.Core;
using hs_client_feedReader.Feed;
using hs_client_feedReader.Feed.Extension;
using dalnetix.Core.Extension;

namespace hs_client_feedReader
{
    public sealed class Channel: IDeepCloneable<Channel>, IDeepCloneable
    {
        private const int itemsCapacity = 20;
        
        private int id;
        /// <summary>
        /// Refresh period in minutes, 15 unless configured; a value of 0 or less stops timed
        /// refetching, as NextFetchTime shows.
        /// </summary>
        private int interval = 15;
        private string title;
        private string url;
        private string icon = null;

        private bool loaded;
        /// <summary>
        /// Starts at MinValue, so the first CheckReload on a channel with a URL finds it due.
        /// </summary>
        private DateTime nextFetch = DateTime.MinValue;
        private SyndicationFeed feed;
        /// <summary>
        /// Load leaves this unchanged when it fails, so the item getters keep returning the
        /// previous items.
        /// </summary>
        private Collection<SyndicationItem> feedItems;
        private Feed.FeedType type;
        private CQuadFeedReader plugin;
        private Action onDataChange;

        public Channel(CQuadFeedReader plugin)
        {
            this.plugin = plugin;
            onDataChange = OnDataChanged;
            ReadItems = new Dictionary<int, DateTimeOffset>(itemsCapacity);
        }

        public string Url { get => url; set => url = value; }
        public int ID { get => id; set => id = value; }

        /// <summary>
        /// Falls back to the loaded feed's title when no title is configured, and returns null when
        /// nothing is loaded.
        /// </summary>
        public string Title
        {
            get
            {
                if (string.IsNullOrEmpty(title))
                    return feed == null ? null : feed.Title.Text;
                else
                    return title;
            }
            set => title = value;
        }

        public int Interval { get => interval; set => interval = value; }
        public SyndicationFeed Feed { get => feed; }
        public string Icon { get => icon; set => icon = value; }
        internal static string DefaultIcon;

        /// <summary>
        /// Keys are hash codes of an item's Id, or of its plain title when the Id is empty, as
        /// GetItems computes them; the date values are what CleanupReadItems compares.
        /// </summary>
        public Dictionary<int, DateTimeOffset> ReadItems { get; private set; }
        public bool Loaded => loaded;
        internal static string FailureIcon;
        internal static string ReadIcon;

        public void LoadConfigurationData(XmlReader xml, string l10nPrefix)
        {
            // A missing or malformed attribute leaves id or interval at 0, because TryParse writes
            // 0 on failure; interval 0 turns off timed refetching.
            int.TryParse(xml.GetAttribute("id"), out id);
            int.TryParse(xml.GetAttribute("interval"), out interval);

            url = xml.GetAttribute("url");
            title = xml.GetAttribute("title");
            icon = xml.GetAttribute("icon");

            // With localization on, a non-empty title is replaced by a key built from the prefix
            // and id: prefix p with id 3 gives p3.caption. StoreConfigurationData then writes that
            // key back.
            if (CQuadEnvironment._item.UseL10N && !string.IsNullOrEmpty(title))
                title = l10nPrefix + id + ".caption";
        }

        public void StoreConfigurationData(XmlWriter xml)
        {
            xml.WriteStartElement("channel");
            xml.WriteAttributeString("id", id.ToString());
            xml.WriteAttributeString("interval", interval.ToString());
            xml.WriteAttributeString("url", url);
            xml.WriteAttributeString("title", title);
            xml.WriteAttributeString("icon", icon);
            xml.WriteEndElement();
        }

        /// <summary>
        /// Does nothing until nextFetch has passed and a URL is set; Reload then moves nextFetch
        /// forward.
        /// </summary>
        public void CheckReload()
        {
            if (nextFetch <= DateTime.Now)
                if (!string.IsNullOrEmpty(Url))
                    Reload(false);
        }

        public void Reload(bool force)
        {
            try
            {
                if (!string.IsNullOrEmpty(Url))
                {
                    // A forced reload posts its change notice at Normal priority, a timed one at
                    // Background priority.
                    var priority = force ? DispatcherPriority.Normal : DispatcherPriority.Background;
                    // Captured before Load replaces feedItems, so a change in the first item can
                    // be detected.
                    var oldItemId = feedItems.IsNotNullOrEmpty() ? feedItems[0].Id : null;

                    if (Load())
                    {
                        try
                        {
                            if (feedItems.IsNotNullOrEmpty())
                            {
                                // Notifies and prunes only when the first item's Id differs from
                                // before, or when there were no items before; an unchanged first
                                // item posts nothing.
                                if (oldItemId == null || oldItemId != feedItems[0].Id)
                                {
                                    CQuadEnvironment._item.mainCanvas.Dispatcher.BeginInvoke(priority, onDataChange);
                                    // Read marks dated before the last item's publish date are
                                    // dropped.
                                    CleanupReadItems(feedItems[feedItems.Count - 1].PublishDate);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            CLog.logError(GetType().FullName, ex);
                        }
                        finally { nextFetch = NextFetchTime(); }
                    }
                    else
                        nextFetch = NextFetchTime();
                }
            }
            catch (Exception ex)
            {
                CLog.logError(GetType().FullName, ex);
            }
        }

        /// <summary>
        /// Clears feed and loaded before parsing, so a failed parse does not leave the previous
        /// feed in feed. feedItems is set only when the items are a
        /// Collection&lt;SyndicationItem&gt;; otherwise the as cast yields null.
        /// </summary>
        public bool Load()
        {
            feed = null;
            loaded = false;

            try
            {
                loaded = FeedParser.Parse(Url, ref feed, ref type);
                if (loaded)
                    feedItems = feed.Items as Collection<SyndicationItem>;
            }
            catch (SystemException ex) when (ex is IOException || ex is NotSupportedException ||
                        ex is UriFormatException || ex is WebException || ex is XmlException)
            {
                // Only these I/O, format, URI, web and XML errors are handled here. For them, a
                // placeholder feed titled with the URL is created so Title still has text, and
                // false is returned; any other exception reaches Reload's outer handler.
                CLog.logError(GetType().FullName, Url, ex);

                if (feed == null)
                    feed = new SyndicationFeed(url, null, null);

                nextFetch = NextFetchTime();
                return false;
            }

            return loaded;
        }

        public List<CListeDataItem> GetItems()
        {
            var list = new List<CListeDataItem>(itemsCapacity);

            // Reads the field once, so the loop works on a single feed even if Load swaps or
            // clears the field meanwhile.
            var currentFeed = feed;
            if (currentFeed?.Items != null)
                foreach (var item in currentFeed.Items)
                {
                    var feedItem = new CListeDataItem();

                    var date = item.PublishDate;
                    // An unset publish date is shown as empty text.
                    feedItem.myText1 = (date == DateTimeOffset.MinValue) ? string.Empty : date.DateTime.ToString();
                    feedItem.myText2 = item.Title.PlainText();

                    // Uses the same key scheme as ReadItems, so items with the same Id, or with
                    // the same plain title when the Id is empty, share read state.
                    int readKey = !string.IsNullOrEmpty(item.Id) ?
                        item.Id.GetHashCode() : item.Title.PlainText().GetHashCode();

                    feedItem.myIcon = ReadItems.ContainsKey(readKey) ? ReadIcon : icon;

                    list.Add(feedItem);
                }

            return list;
        }

        public List<SyndicationItem> GetFeedItems()
        {
            if (feedItems == null)
                return null;

            // Returns a copy, so callers cannot change the channel's list; returns null when
            // nothing has loaded.
            return new List<SyndicationItem>(feedItems);
        }

        /// <summary>
        /// Returns null instead of throwing when there are no items or the index is out of range.
        /// </summary>
        public SyndicationItem GetItem(int index)
        {
            if (feedItems != null)
                if (index >= 0 && index < feedItems.Count)
                    return feedItems[index];

            return null;
        }

        /// <summary>
        /// Example: interval 15 schedules the next fetch 15 minutes from now; interval 0 gives
        /// MaxValue, so CheckReload never fires again and only a direct Reload call loads.
        /// </summary>
        private DateTime NextFetchTime() =>
            interval > 0 ? DateTime.Now + new TimeSpan(0, interval, 0) : DateTime.MaxValue;

        private void OnDataChanged()
        {
            if (plugin != null)
                plugin.OnDataChanged(1, id);
        }

        /// <summary>
        /// Enumerates a snapshot because removing from a dictionary while enumerating it throws.
        /// Example: with lastPublishDate 10:00, a mark dated 09:00 is removed and one dated 11:00
        /// stays.
        /// </summary>
        private void CleanupReadItems(DateTimeOffset lastPublishDate)
        {
            foreach (var keyValue in new List<KeyValuePair<int, DateTimeOffset>>(ReadItems))
                if (keyValue.Value < lastPublishDate)
                    ReadItems.Remove(keyValue.Key);
        }

        #region Clone/Copy/Dupe

        /// <summary>
        /// Copies only the configuration fields. The new channel shares the plugin but starts
        /// unloaded, with an empty ReadItems and nextFetch at MinValue.
        /// </summary>
        public Channel Copy() => new Channel(plugin)
        {
            id = id,
            interval = interval,
            url = url == null ? null : string.Copy(url),
            title = title == null ? null : string.Copy(title),
            icon = icon == null ? null : string.Copy(icon)
        };

        object IDeepCloneable.Copy() => Copy();

        #endregion Clone/Copy/Dupe
    }
}
