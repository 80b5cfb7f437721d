/*
 * Keeps an ordered list of feed channels, each with a URL, caption, icon and refresh interval, and
 * offers them to a host configuration framework as editable child items. Init reads the available
 * icons from the plugin's description XML, and LoadFromArray matches each stored channel's icon
 * file name against that list, so icons must be loaded before channels. The child methods create,
 * delete, reorder and edit channels, and OnSelectChild binds grid fields to channel properties by
 * name. SaveToArray writes the list back as XML in its current order, and the static
 * CChannel.Sequence counter supplies channel IDs.
 */
using System.Collections.Generic;
using System.Xml;
using System.IO;
using de.cyteza.config_framework;
using de.cyteza.config_framework.Core.Util;
using de.cyteza.config_framework.Extension;
using System;



namespace hs_config_feedReader
{
    /// <summary>
    /// Pairs a display label with a minute count: ToString supplies the text shown in the interval
    /// drop-down, and GetInterval supplies the number written to the saved XML.
    /// </summary>
    internal class CComboInterval
    {
        /// <summary>
        /// Sets only the label, so the minute count keeps its default of 5 and GetInterval returns
        /// "5" whatever the text says.
        /// </summary>
        public CComboInterval(string _val)
        {
            _interval = _val;
        }


        /// <summary>
        /// Maps known minute values to fixed labels: 60 gives "1 h", and 0 gives the translated
        /// text for the off entry.
        /// </summary>
        public CComboInterval(int _val)
        {
            _minutes = _val;

            switch (_val)
            {
                case 0:
                    _interval = CQConfig.FW.Translate("#1-13_interval_off");
                    break;

                case 5:
                    _interval = "5 min";
                    break;

                case 15:
                    _interval = "15 min";
                    break;

                case 30:
                    _interval = "30 min";
                    break;

                case 60:
                    _interval = "1 h";
                    break;

                default:
                    // Any other value falls through to here, so 45 becomes "45 min".
                    _interval = _val + " min";
                    break;
            }
        }


        public override string ToString()
        {
            return _interval;
        }


        /// <summary>
        /// LoadFromArray parses this string back with int.TryParse.
        /// </summary>
        public string GetInterval()
        {
            return _minutes.ToString();
        }


        /// <summary>
        /// These defaults apply only when a constructor leaves a field unset.
        /// </summary>
        private string _interval = "5 min";
        private int _minutes = 5;
    }


    public class CConfigFeedReader : ILocalizablePlugin
    {
        #region Public
        /// <summary>
        /// Builds localization entries, one for each channel whose caption is not empty, keyed as
        /// "&lt;id&gt;.caption". A channel with ID 3 and caption "News" gives the key "3.caption".
        /// Dictionary.Add throws if two channels share an ID.
        /// </summary>
        public string[,] L10NKeys
        {
            get
            {
                IDictionary<string, string> keys = new Dictionary<string, string>(channels.Count);

                foreach (CChannel c in channels)
                {
                    if (!string.IsNullOrEmpty(c.Caption))
                    {
                        keys.Add(string.Format("{0}.caption", c.ID), c.Caption);
                    }
                }

                return keys.ConvertDictionaryToArray2D<string>();
            }
        }


        /// <summary>
        /// Collects every "icon" element below the root into the icon list and ignores other
        /// elements. On an error the message is logged, and icons read before the failure are kept.
        /// </summary>
        public void Init(string defaultLang, System.Xml.XmlReader xml, CPluginImageManager pim)
        {
            try
            {
                xml.MoveToContent();
                // An empty root element has no children, so nothing is read.
                if (!xml.IsEmptyElement)
                {
                    while (xml.Read())
                    {
                        if (xml.NodeType == XmlNodeType.Element)
                        {
                            switch (xml.Name)
                            {
                                case "icon":
                                    CIcon icon = new CIcon();
                                    icon.Caption = xml.GetAttribute("caption");
                                    icon.FileName = xml.GetAttribute("filename");
                                    icons.Add(icon);
                                    break;
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                CQConfig.FW.LogError("Init: " + ex.Message);
            }
        }
        #endregion

        #region load/save
        /// <summary>
        /// Appends channels parsed from XML in the format SaveToArray writes, and does not clear
        /// the existing list. Null data is ignored. A parse error is logged, and channels read
        /// before it are kept.
        /// </summary>
        public void LoadFromArray(byte[] data)
        {
            if (data != null)
            {
                try
                {
                    using (XmlReader xml = XmlReader.Create(new MemoryStream(data)))
                    {
                        xml.MoveToContent();
                        if (!xml.IsEmptyElement)
                        {
                            while (xml.Read())
                            {
                                switch (xml.NodeType)
                                {
                                    case XmlNodeType.Element:
                                        switch (xml.Name)
                                        {
                                            case "channel":
                                                CChannel e_channel = new CChannel(false);
                                                // The stored id goes through ItemUtils.GetCommonID
                                                // with the shared counter passed by reference; the
                                                // channel was built with createID false, so this is
                                                // where its ID comes from.
                                                e_channel.ID = ItemUtils.GetCommonID(xml.GetAttribute("id"), ref CChannel.Sequence);

                                                int minutes;
                                                // TryParse sets minutes to 0 when the attribute is
                                                // missing or not a number, and 0 maps to the off
                                                // label.
                                                int.TryParse(xml.GetAttribute("interval"), out minutes);
                                                e_channel.Interval = new CComboInterval(minutes);
                                                e_channel.Url = xml.GetAttribute("url");
                                                e_channel.Caption = xml.GetAttribute("title");

                                                string icon = xml.GetAttribute("icon");

                                                // Matching is by file name against the icons read in
                                                // Init. With no match, Icon stays null; with several
                                                // matches, the last one wins.
                                                foreach (CIcon i in icons)
                                                {
                                                    if (i.FileName == icon)
                                                    {
                                                        e_channel.Icon = i;
                                                    }
                                                }

                                                channels.Add(e_channel);
                                                break;
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    CQConfig.FW.LogError("LoadFromArray: " + ex.Message);
                }
            }
        }


        /// <summary>
        /// Writes one channel element per channel under a project root, in list order. On any
        /// exception the error is logged and data is set to null.
        /// </summary>
        public void SaveToArray(out byte[] data)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    using (XmlWriter xml = XmlWriter.Create(ms))
                    {
                        xml.WriteStartDocument();
                        xml.WriteStartElement("project");

                        foreach (CChannel e_channel in channels)
                        {
                            xml.WriteStartElement("channel");
                            xml.WriteAttributeString("id", e_channel.ID.ToString());
                            xml.WriteAttributeString("interval", e_channel.Interval.GetInterval());
                            xml.WriteAttributeString("url", e_channel.Url);
                            xml.WriteAttributeString("title", e_channel.Caption);
                            // A channel without an icon gets an empty attribute.
                            xml.WriteAttributeString("icon", e_channel.Icon != null ? e_channel.Icon.FileName : string.Empty);

                            xml.WriteEndElement();
                        }

                        xml.WriteEndElement();
                        xml.WriteEndDocument();
                        xml.Flush();
                    }

                    // The stream is read only after the writer's using block has disposed it, so
                    // all buffered output is already in the stream.
                    data = ms.ToArray();
                }
            }
            catch (System.Exception ex)
            {
                CQConfig.FW.LogError("SaveToArray: " + ex.Message);
                data = null;
            }
        }
        #endregion

        public void GetLinks(ref System.Collections.Generic.List<CPluginLink> links)
        {
        }

        #region Childs
        /// <summary>
        /// Sort is turned off so the host shows channels in list order, which MoveChildUp and
        /// MoveChildDown control.
        /// </summary>
        public CPluginListItems GetChilds()
        {
            CPluginListItems back = new CPluginListItems();
            back.Sort = false;

            foreach (CChannel e_channel in channels)
            {
                back.Items.Add(new CPluginListItem(e_channel.ID, e_channel));
            }

            return back;
        }


        /// <summary>
        /// Each grid field names a CChannel property as a string, so renaming a property breaks the
        /// binding. The icon field offers the loaded icons, and the interval field offers the
        /// shared static interval choices.
        /// </summary>
        public void OnSelectChild(CPluginListItem child, CGridFields cfg)
        {
            cfg.HelpTopic = "/html/lines.html";

            CChannel channel = child.Tag as CChannel;

            if (channel != null)
            {
                cfg.Fields.Add(new CGridFieldStandard(0, CQConfig.FW.Translate("#1-13_name"), CQConfig.FW.Translate("#1-13_name_comment"), channel, "Caption"));
                cfg.Fields.Add(new CGridFieldStandard(1, CQConfig.FW.Translate("#1-13_url"), CQConfig.FW.Translate("#1-13_url_comment"), channel, "Url"));
                cfg.Fields.Add(new CGridFieldList(2, CQConfig.FW.Translate("#1-13_icon"), CQConfig.FW.Translate("#1-13_icon_comment"), icons.ToArray(), channel, "Icon"));
                cfg.Fields.Add(new CGridFieldList(3, CQConfig.FW.Translate("#1-13_interval"), CQConfig.FW.Translate("#1-13_interval_comment"), intervals.ToArray(), channel, "Interval"));
            }
        }


        /// <summary>
        /// The new channel takes the next Sequence ID and is appended at the end.
        /// </summary>
        public CPluginListItem CreateChild()
        {
            CChannel channel = new CChannel();
            channels.Add(channel);
            return new CPluginListItem(channel.ID, channel);
        }


        /// <summary>
        /// Returns false for a null child, a null tag, or a tag that is not in the list.
        /// </summary>
        public bool DeleteChild(CPluginListItem child)
        {
            if (child != null && child.Tag != null)
            {
                CChannel channel = child.Tag as CChannel;
                return channels.Remove(channel);
            }

            return false;
        }
        #endregion

        public void OnItemChanged(CHsBase item, ItemChangedTypes type)
        {
        }

        #region Validate
        /// <summary>
        /// Tests each URL by constructing a System.Uri; an empty or relative URL throws. Every
        /// channel is checked, and each failure adds its own error item. An empty list returns
        /// true.
        /// </summary>
        public bool Validate(ref List<CPluginErrorItem> items)
        {
            bool succeeded = true;

            foreach (CChannel channel in channels)
            {
                try
                {
                    Uri res = new Uri(channel.Url);

                }
                catch
                {
                    succeeded = false;
                    items.Add(new CPluginErrorItem(EPluginErrorMsgType.Error, CQConfig.FW.Translate("#1-13_feed_wrong_url")));
                }
            }

            return succeeded;
        }
        #endregion

        public void Free()
        {
        }


        /// <summary>
        /// Swaps the channel with its predecessor. A channel at index 0, or one not in the list, is
        /// left unchanged.
        /// </summary>
        public void MoveChildUp(CPluginListItem child)
        {
            CChannel channel = child.Tag as CChannel;

            if (channels.Contains(channel))
            {
                int pos = channels.IndexOf(channel);

                if (pos > 0)
                {
                    channels.Remove(channel);
                    // After Remove, inserting at pos - 1 puts the channel just before its former
                    // neighbour; with [A,B,C], moving C gives [A,C,B].
                    channels.Insert(pos - 1, channel);
                }
            }
        }


        public void MoveChildDown(CPluginListItem child)
        {
            CChannel channel = child.Tag as CChannel;

            if (channels.Contains(channel))
            {
                int pos = channels.IndexOf(channel);

                if (pos + 1 < channels.Count)
                {
                    // After Remove the list is one item shorter, so inserting at pos + 1 places
                    // the channel after its former next neighbour: with [A,B,C], moving A removes
                    // it to give [B,C], then inserts at index 1 to give [B,A,C].
                    channels.Remove(channel);
                    channels.Insert(pos + 1, channel);
                }
            }
        }


        public void OnSelectNode(CGridFields fields)
        {
            fields.HelpTopic = "/html/index.html";
        }


        public void OnGridChanged()
        {
        }


        #region Optional
        public bool CanAddChilds()
        {
            // Limits the list to 50 channels.
            return channels.Count < 50;
        }

        public bool CanDeleteChilds()
        {
            return channels.Count > 0;
        }

        public bool CanMoveChilds()
        {
            return channels.Count > 1;
        }

        public bool CanDrop(DragDropDestination destination, CHsBase item, int fieldID)
        {
            return false;
        }

        public void DropOverGrid(CHsBase item, int fieldID)
        {
        }

        public CPluginListItem DropOverList(CHsBase item)
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Runs once for the type and fills the shared interval choices, in the order the drop-down
        /// lists them.
        /// </summary>
        static CConfigFeedReader()
        {
            intervals = new List<CComboInterval>(5);
            intervals.Add(new CComboInterval(0));
            intervals.Add(new CComboInterval(5));
            intervals.Add(new CComboInterval(15));
            intervals.Add(new CComboInterval(30));
            intervals.Add(new CComboInterval(60));
        }
        /// <summary>
        /// The list order is the order in which channels are displayed and saved.
        /// </summary>
        private List<CChannel> channels = new List<CChannel>(5);
        private List<CIcon> icons = new List<CIcon>();
        private static List<CComboInterval> intervals;
    }


    /// <summary>
    /// Holds one feed's settings. The grid fields in OnSelectChild read and write its properties by
    /// name.
    /// </summary>
    internal class CChannel
    {
        /// <summary>
        /// By default the ID comes from the shared Sequence counter, which is then incremented;
        /// LoadFromArray passes false and assigns the ID itself.
        /// </summary>
        public CChannel(bool createID = true)
        {
            if (createID)
            {
                ID = Sequence++;
            }
        }


        public int ID
        {
            get
            {
                return this.id;
            }

            set
            {
                this.id = value;
            }
        }


        public string Url
        {
            get
            {
                return this.url;
            }

            set
            {
                this.url = value;
            }
        }


        public string Caption
        {
            get
            {
                return this.caption;
            }

            set
            {
                this.caption = value;
            }
        }


        public CIcon Icon
        {
            get
            {
                return this.icon;
            }

            set
            {
                this.icon = value;
            }
        }


        public CComboInterval Interval
        {
            get
            {
                return this.interval;
            }

            set
            {
                this.interval = value;
            }
        }


        public override string ToString()
        {
            return caption;
        }


        #region Members
        private CIcon icon = null;
        private int id = 0;
        /// <summary>
        /// New channels start at interval 0, the off entry.
        /// </summary>
        private CComboInterval interval = new CComboInterval(0);
        private string caption = string.Empty;
        private string url = string.Empty;

        /// <summary>
        /// Shared by all channels: incremented by each constructor call with createID true, and
        /// passed by reference to GetCommonID on load.
        /// </summary>
        internal static int Sequence = 1;
        #endregion
    }


    /// <summary>
    /// Each constructed icon takes the next value of a static counter as its ID; the load code
    /// matches icons by FileName, not by ID.
    /// </summary>
    internal class CIcon
    {
        public CIcon()
        {
            this.id = idCounter++;
        }


        public int ID
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }


        public string Caption
        {
            get
            {
                return caption;
            }

            set
            {
                caption = value;
            }
        }


        public string FileName
        {
            get
            {
                return filename;
            }

            set
            {
                filename = value;
            }
        }


        public override string ToString()
        {
            // The caption is used as a translation key, so the icon drop-down shows localized
            // text.
            return CQConfig.FW.Translate(caption);
        }


        #region Members
        private static int idCounter = 1;
        private int id = 0;
        private string caption = string.Empty;
        private string filename = string.Empty;
        #endregion
    }
}
