using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel.Syndication;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows.Controls;
using System.Xml;

using dalnetix;
using Selsatia.Common.L10N;
using hs_client_feedReader.Feed.Extension;

namespace hs_client_feedReader
{
    /// <summary>
    /// The feed reader tile. Its project data (written by the configurator's feed reader plug-in)
    /// lists the channels: &lt;project&gt;&lt;channel id interval url title icon/&gt;...&lt;/project&gt;.
    /// The tile lists the channels; a click on a channel lists its news, a click on a news item
    /// shows its text and marks it read, and the action button of a channel opens the channel
    /// editor (CPopupChannelEdit). The edited channel list is the user's data
    /// (&lt;channels&gt;&lt;channel .../&gt;&lt;/channels&gt;), handed to the client with uploadUserDef.
    /// While the tile is shown, each channel reloads every minute once its interval has passed.
    /// </summary>
    public sealed class CQuadFeedReader : ILocalizableQuadContent
    {
        private const int ReloadCheckInterval = 60 * 1000;

        private readonly List<Channel> channels = new List<Channel>();
        private Canvas display;
        private CQuadListe list;
        private CButtonData actionButtonData;
        private Channel shownChannel;
        private Timer reloadTimer;
        private string l10nPrefix;

        public int _id { get; set; }
        public string _title { get; set; }

        public void init(int _id, string _title)
        {
            this._id = _id;
            this._title = _title;
            l10nPrefix = Regex.Replace(_title ?? string.Empty, "(^.*)title$", "$1");
        }

        /// <summary>
        /// Design data: &lt;icons default failure read/&gt; (icons of a channel, of a channel that
        /// could not be loaded and of a read item) and &lt;list_btn_action .../&gt; (the list's
        /// action button).
        /// </summary>
        public void onDesignData(byte[] _data)
        {
            if (_data == null) return;
            try
            {
                using (XmlReader xml = XmlReader.Create(new MemoryStream(_data)))
                {
                    while (xml.Read())
                    {
                        if (xml.NodeType != XmlNodeType.Element) continue;
                        switch (xml.Name)
                        {
                            case "icons":
                                Channel.DefaultIcon = xml.GetAttribute("default");
                                Channel.FailureIcon = xml.GetAttribute("failure");
                                Channel.ReadIcon = xml.GetAttribute("read");
                                break;
                            case "list_btn_action":
                                actionButtonData = new CButtonData(xml);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLog.logError(GetType().FullName, ex);
            }
        }

        public void onProjectData(byte[] _data)
        {
            ReadChannels(_data);
        }

        /// <summary>
        /// The user's channel list, as the tile stored it; it replaces the project's list.
        /// </summary>
        public void onUserDefData(byte[] _data)
        {
            if (_data != null && _data.Length > 0) ReadChannels(_data);
        }

        public void run(Canvas _display)
        {
            display = _display;
            CPopupChannelEdit.Item.run(CQuadEnvironment._item.mainCanvas);
        }

        public void show(int _pos)
        {
            try
            {
                list = new CQuadListe();
                list.show(display, false, actionButtonData, false, true);
                ShowChannels();
                reloadTimer = new Timer(ReloadCheckInterval) { AutoReset = true };
                reloadTimer.Elapsed += (sender, args) => CheckReload();
                reloadTimer.Start();
                System.Threading.ThreadPool.QueueUserWorkItem(state => CheckReload());
            }
            catch (Exception ex)
            {
                CLog.logError(GetType().FullName, ex);
            }
        }

        public void clear()
        {
            if (reloadTimer != null)
            {
                reloadTimer.Stop();
                reloadTimer.Dispose();
                reloadTimer = null;
            }
            CPopupChannelEdit.Item.hide();
            if (list != null)
            {
                list.clear(display);
                list = null;
            }
            shownChannel = null;
        }

        public void onHaltPlugin()
        {
            clear();
            CPopupChannelEdit.Item.clear();
        }

        public void onSetConfigState(bool _state) { }

        public void onBroadcast(string _msg, string _value) { }

        public void onAbortAction()
        {
            CPopupChannelEdit.Item.hide();
            if (shownChannel != null) ShowChannels();
        }

        public void OnCultureChanged(CultureEventArgs args)
        {
            if (list != null && shownChannel == null) ShowChannels();
        }

        /// <summary>
        /// Called (on the UI thread) by a channel whose news changed.
        /// </summary>
        public void OnDataChanged(int _type, int _key)
        {
            if (list == null) return;
            if (shownChannel == null) ShowChannels();
            else if (shownChannel.ID == _key) ShowItems(shownChannel);
        }

        /// <summary>
        /// Marks a news item of a channel as read.
        /// </summary>
        private static void MarkRead(Channel channel, SyndicationItem item)
        {
            int key = !string.IsNullOrEmpty(item.Id) ? item.Id.GetHashCode() : item.Title.PlainText().GetHashCode();
            channel.ReadItems[key] = item.PublishDate;
        }

        /// <summary>
        /// The user's channel list as the tile stores it.
        /// </summary>
        private byte[] StoreChannels()
        {
            using (var stream = new MemoryStream())
            {
                using (XmlWriter xml = XmlWriter.Create(stream))
                {
                    xml.WriteStartElement("channels");
                    foreach (var channel in channels) channel.StoreConfigurationData(xml);
                    xml.WriteEndElement();
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Takes the result of the channel editor: the edited copy replaces the channel, or the
        /// channel is removed; the list is then stored as the user's data.
        /// </summary>
        private void OnChannelEdited(Channel edited, bool removed)
        {
            int index = channels.FindIndex(c => c.ID == edited.ID);
            if (index >= 0)
            {
                if (removed) channels.RemoveAt(index);
                else channels[index] = edited;
            }
            else if (!removed)
            {
                channels.Add(edited);
            }
            CQuadEnvironment._item.uploadUserDef(_id, StoreChannels());
            CPopupChannelEdit.Item.hide();
            if (list != null) ShowChannels();
        }

        private void ReadChannels(byte[] data)
        {
            if (data == null) return;
            try
            {
                var read = new List<Channel>();
                using (XmlReader xml = XmlReader.Create(new MemoryStream(data)))
                {
                    while (xml.Read())
                    {
                        if (xml.NodeType == XmlNodeType.Element && xml.Name == "channel")
                        {
                            var channel = new Channel(this);
                            channel.LoadConfigurationData(xml, l10nPrefix);
                            if (string.IsNullOrEmpty(channel.Icon)) channel.Icon = Channel.DefaultIcon;
                            read.Add(channel);
                        }
                    }
                }
                channels.Clear();
                channels.AddRange(read);
            }
            catch (Exception ex)
            {
                CLog.logError(GetType().FullName, ex);
            }
        }

        private void CheckReload()
        {
            foreach (var channel in channels.ToArray()) channel.CheckReload();
        }

        private void ShowChannels()
        {
            shownChannel = null;
            var items = new List<CListeDataItem>(channels.Count);
            foreach (var channel in channels)
            {
                items.Add(new CListeDataItem
                {
                    myText1 = CTranslate.translate(channel.Title ?? channel.Url),
                    myText2 = channel.Url,
                    myIcon = channel.Loaded || channel.Feed == null ? channel.Icon : Channel.FailureIcon,
                    Tag = channel
                });
            }
            list.setDataList(items, 0, OnChannelClick, OnChannelAction, false);
        }

        private void ShowItems(Channel channel)
        {
            shownChannel = channel;
            var items = channel.Feed == null ? new List<CListeDataItem>() : channel.GetItems();
            list.setDataList(items, -1, OnItemClick, null, true);
        }

        private void OnChannelClick(int _topLine, int _clickLine)
        {
            if (_clickLine >= 0 && _clickLine < channels.Count)
            {
                var channel = channels[_clickLine];
                if (!channel.Loaded) channel.Load();
                ShowItems(channel);
            }
        }

        private void OnChannelAction(int _topLine, int _clickLine)
        {
            if (_clickLine < 0 || _clickLine >= channels.Count) return;
            CPopupChannelEdit.Item.OnEditOkay = OnChannelEdited;
            CPopupChannelEdit.Item.OnEditAbort = () => CPopupChannelEdit.Item.hide();
            CPopupChannelEdit.Item.show(channels[_clickLine].Copy());
        }

        private void OnItemClick(int _topLine, int _clickLine)
        {
            if (_clickLine < 0)
            {
                ShowChannels();
                return;
            }
            var channel = shownChannel;
            var item = channel == null ? null : channel.GetItem(_clickLine);
            if (item == null) return;
            MarkRead(channel, item);
            ShowItems(channel);
            CMessageBox._item.show(item.Title.PlainText(), item.Summary.PlainText(), null, false);
        }
    }
}
