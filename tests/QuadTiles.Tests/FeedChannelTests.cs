using System;
using System.IO;
using System.Linq;
using hs_client_feedReader;
using hs_client_feedReader.Feed.Extension;
using Xunit;

namespace QuadTiles.Tests
{
    /// <summary>
    /// The feed reader's channel (010) reading local feed files.
    /// </summary>
    public class FeedChannelTests
    {
        private static string DataFile(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
        }

        [Fact]
        public void ChannelReadsAnRssFileAndListsItsNewsWithReadOnesMarked()
        {
            var channel = new Channel(null) { Url = DataFile("news.rss"), Icon = "feed.xaml" };

            Assert.True(channel.Load());
            Assert.Equal("Home news", channel.Title);

            var first = channel.GetItem(0);
            channel.ReadItems[first.Id.GetHashCode()] = first.PublishDate;
            var lines = channel.GetItems();

            Assert.Equal(new[] { "Heating switched to winter mode", "Garden lights on a timer" }, lines.Select(l => l.myText2));
            Assert.Equal(new DateTimeOffset(2024, 11, 5, 8, 30, 0, TimeSpan.Zero).DateTime.ToString(), lines[0].myText1);
            Assert.Null(lines[0].myIcon);
            Assert.Equal("feed.xaml", lines[1].myIcon);
            Assert.Equal("The heating runs winter times now.", first.Summary.PlainText());
        }

        [Fact]
        public void ANewsItemWithoutIdReadOnceStaysReadAfterTheChannelReloads()
        {
            var channel = new Channel(null) { Url = DataFile("news-noguid.rss"), Icon = "feed.xaml" };
            Assert.True(channel.Load());

            // As a click on the first news item marks it read (the tile keys an item without id by its title).
            var first = channel.GetItem(0);
            channel.ReadItems[first.Title.PlainText().GetHashCode()] = first.PublishDate;
            Assert.True(channel.Load());
            var lines = channel.GetItems();

            Assert.Null(lines[0].myIcon);
            Assert.Equal("feed.xaml", lines[1].myIcon);
        }

        [Fact]
        public void ChannelReadsAtomAndGivesHtmlTitlesAsPlainText()
        {
            var channel = new Channel(null) { Url = DataFile("news.atom") };

            Assert.True(channel.Load());
            Assert.Equal("Storm & rain tonight", channel.GetItems().Single().myText2);
        }

        [Fact]
        public void ChannelThatCannotBeReadIsNotLoadedAndShowsItsAddress()
        {
            string missing = DataFile("missing.rss");
            var channel = new Channel(null) { Url = missing };

            Assert.False(channel.Load());
            Assert.False(channel.Loaded);
            Assert.Equal(missing, channel.Title);
            Assert.Empty(channel.GetItems());
        }

        [Fact]
        public void ChannelOnAnotherXmlFormatWithoutTitleOrIconListsNothingAndOpensInTheEditor()
        {
            var channel = new Channel(null) { Url = DataFile("news.rdf") };

            Assert.False(channel.Load());
            Assert.Empty(channel.GetItems());
            Assert.Equal(channel.Url, channel.Copy().Url);
        }
    }
}
