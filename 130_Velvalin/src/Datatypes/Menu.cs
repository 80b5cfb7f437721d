/*
 * Holds one menu entry or page entry of a navigation structure. It is filled from XML attributes
 * and written back either as an XML element or as a JSON object. Read parses a menu element and
 * ReadPage a page element, and both change fields only when the reader's current element has
 * attributes; numbers that cannot be parsed become zero. Both Write methods follow the same
 * layout: the item attributes first, then an optional state block, then commands chosen by the
 * list, plugin, op and URL fields (menu items only), and last a second command for either kind.
 * The output attribute names differ from the input ones; for example line1 becomes txt1 and img
 * becomes ico.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Newtonsoft.Json.Linq;

namespace Velvalin.Datatypes
{
    /// <summary>
    /// IsPage decides which reader fills the object and which element or object shape the writers
    /// produce. Fields without a property setter change only in the constructors, Read or ReadPage.
    /// </summary>
    public class Menu
    {
        /// <summary>
        /// First and second text lines. text1 also serves as Caption and as the name in ToString.
        /// </summary>
        private string text1;
        private string text2;

        /// <summary>
        /// Alternative pair of text lines, read from second_line1/second_line2 and written as
        /// second_txt1/second_txt2.
        /// </summary>
        private string second_text1;
        private string second_text2;

        /// <summary>
        /// val is the value sent with the op command, and secondValue the value sent with a set or
        /// toggle second command.
        /// </summary>
        private string val;
        private string secondValue;

        /// <summary>
        /// Per-platform app launch and download URLs, written only for list type 5. appURL_iPhone
        /// also feeds HasUnboundAppUrl.
        /// </summary>
        private string appURL_iPhone;
        private string downloadURL_iPhone;
        private string appURL_iPad;
        private string downloadURL_iPad;
        private string appURL_Android;
        private string downloadURL_Android;

        /// <summary>
        /// Numeric ids default to 0, which the writers treat as absent: plugin commands, the op
        /// command and a menu item's page link are emitted only when the value is greater than
        /// zero.
        /// </summary>
        private long pageID;
        private long functionID;
        private long floorID;
        private long roomID;
        private long plugin1ID;
        private long plugin1Pos;
        private long plugin2ID;
        private long plugin2Pos;
        /// <summary>
        /// op selects the tag command: 0 means none, 1 means set, and any other positive value
        /// means toggle. co is the tag that the command acts on.
        /// </summary>
        private long op;
        private long co;
        /// <summary>
        /// coState is written as the state's tag, and coStateColor as color_tag for state type 5.
        /// </summary>
        private long coState;
        private long coStateColor;
        private long secondRoom;
        private long secondFunction;
        private long secondCo;
        private long secondPinCo;

        /// <summary>
        /// Read from usergrps and written as group.
        /// </summary>
        private long userGroups;

        /// <summary>
        /// list picks the main command kind (1 to 5, or 0 for none). urlMode picks the URL command
        /// (0 for none, 1 for url0 alone, any other positive value for url1 to url5). appSelector
        /// matters only to HasUnboundAppUrl.
        /// </summary>
        private int list;
        private int urlMode;
        private int appSelector;

        /// <summary>
        /// state_type picks which state attributes are written: 1 gives the on/off colours, 2 the
        /// LED values, 3 the counter, and 5 the counter plus colour tag and LED values. 0 writes no
        /// state at all.
        /// </summary>
        private int state_type;

        private int color_on;
        private int color_off;

        /// <summary>
        /// Read from the value_led_* attributes but written as value_*.
        /// </summary>
        private int value_red;
        private int value_green;
        private int value_blue;
        private int value_yellow;
        private int value_white;
        private int value_orange;

        private int counter_type;
        private int counter_color;

        /// <summary>
        /// secondAction picks the second command: 1 room, 2 set tag, 3 toggle tag, 4 device group,
        /// 0 none.
        /// </summary>
        private int secondAction;

        /// <summary>
        /// Filled only by ReadPage and written only for pages.
        /// </summary>
        private int colorMarker;

        /// <summary>
        /// hierarchic defaults to true in Read when its attribute is missing. sb is the flag sent
        /// with the URL command.
        /// </summary>
        private bool hierarchic;
        private bool sb;

        /// <summary>
        /// Visibility per client. When an attribute is missing, QC and iPhone default to true,
        /// Android inherits the iPhone result and NCP inherits the Android result.
        /// </summary>
        private bool visibleInAndroid;
        private bool visibleInIPhone;
        private bool visibleInQC;
        private bool visibleInNCP;

        private bool secondUsePin;

        /// <summary>
        /// Shared by both plugin commands in the XML output. The JSON output leaves it out.
        /// </summary>
        private bool pluginFullSize;

        /// <summary>
        /// Defaults that apply when no read follows or the element has no attributes: visible in QC
        /// and NCP, hidden on the phone clients, and an empty rather than null iPhone app URL.
        /// </summary>
        public Menu()
        {
            appURL_iPhone = string.Empty;
            visibleInAndroid = false;
            visibleInIPhone = false;
            visibleInQC = true;
            visibleInNCP = true;
        }

        /// <summary>
        /// Chains to the parameterless constructor first so the visibility defaults apply, then
        /// sets the id, the caption (stored in text1) and the icon.
        /// </summary>
        private Menu(string id, string caption, string icon)
            : this()
        {
            IsPage = false;
            ID = id;
            text1 = caption;
            Icon = icon;
        }

        /// <summary>
        /// IsPage is assigned after the chained constructor has set it to false, so the argument
        /// decides the final value.
        /// </summary>
        internal Menu(string id, string caption, string icon, bool isPage)
            : this(id, caption, icon)
        {
            IsPage = isPage;
        }

        internal bool IsPage { get; private set; }

        internal string ID { get; private set; }

        /// <summary>
        /// Exposes text1. It has no setter, so it changes only through the constructors, Read or
        /// ReadPage.
        /// </summary>
        internal string Caption
        {
            get
            {
                return text1;
            }
        }

        internal string Icon { get; private set; }

        internal long UserGroups
        {
            get { return userGroups; }
            set { userGroups = value; }
        }

        internal Function Function { get; set; }
        internal Floor Floor { get; set; }
        internal Room Room { get; set; }

        /// <summary>
        /// Url0 is used for URL mode 1, and Url1 to Url5 for any other positive mode.
        /// </summary>
        internal string Url0 { get; set; }
        internal string Url1 { get; set; }
        internal string Url2 { get; set; }
        internal string Url3 { get; set; }
        internal string Url4 { get; set; }
        internal string Url5 { get; set; }

        internal long FunctionID
        {
            get { return functionID; }
        }
        internal long FloorID
        {
            get { return floorID; }
        }
        internal long RoomID
        {
            get { return roomID; }
        }
        internal long CO
        {
            get { return co; }
        }
        internal long COState
        {
            get { return coState; }
        }
        internal long COStateColor
        {
            get { return coStateColor; }
        }
        internal int List
        {
            get { return list; }
        }
        internal int StateType
        {
            get { return state_type; }
        }
        internal int UrlMode
        {
            get { return urlMode; }
        }

        internal bool HasUnboundAppUrl
        {
            get
            {
                return list == 5
                    && appSelector == 0
                    && !(appURL_iPhone ?? string.Empty).StartsWith("http");
            }
        }

        /// <summary>
        /// Emitted only when true, as the string "True".
        /// </summary>
        internal bool IsGenerated { get; set; }

        internal long PageID
        {
            get { return pageID; }
            set { pageID = value; }
        }

        /// <summary>
        /// Written as plugin only for menu items whose PageID is positive.
        /// </summary>
        internal string PluginID { get; set; }

        internal long Plugin1ID
        {
            get { return plugin1ID; }
            set { plugin1ID = value; }
        }

        internal long Plugin2ID
        {
            get { return plugin2ID; }
            set { plugin2ID = value; }
        }

        internal int SecondAction
        {
            get { return secondAction; }
            set { secondAction = value; }
        }

        internal long SecondRoom
        {
            get { return secondRoom; }
            set { secondRoom = value; }
        }

        internal long SecondFunction
        {
            get { return secondFunction; }
            set { secondFunction = value; }
        }

        internal long SecondCo
        {
            get { return secondCo; }
            set { secondCo = value; }
        }

        internal string SecondValue
        {
            get { return secondValue; }
            set { secondValue = value; }
        }

        internal bool SecondUsePin
        {
            get { return secondUsePin; }
        }

        internal long SecondPinCo
        {
            get { return secondPinCo; }
            set { secondPinCo = value; }
        }

        internal bool VisibleInNCP
        {
            get { return visibleInNCP; }
            set { visibleInNCP = value; }
        }

        /// <summary>
        /// Fills a menu item from the current element's attributes; nothing changes when the
        /// element has none. Missing or invalid numbers become 0, because TryParse writes 0 on
        /// failure and the return values are ignored. IsPage is not touched, so an object built as
        /// a page keeps that flag.
        /// </summary>
        internal void Read(XmlReader xml)
        {
            if (xml.HasAttributes)
            {
                // GetAttribute returns null for a missing attribute, so ID, the text lines, icon,
                // val and URLs become null in that case.
                ID = xml.GetAttribute("id");

                string pageIdStr = xml.GetAttribute("pageid");

                // The guard keeps a pageID set earlier, through PageID or a prior read, when the
                // attribute is missing or empty; TryParse would otherwise reset it to 0. A present
                // but non-numeric value still resets it to 0.
                if (!string.IsNullOrEmpty(pageIdStr))
                {
                    long.TryParse(pageIdStr, out pageID);
                }

                text1 = xml.GetAttribute("line1");
                text2 = xml.GetAttribute("line2");

                second_text1 = xml.GetAttribute("second_line1");
                second_text2 = xml.GetAttribute("second_line2");

                Icon = xml.GetAttribute("img");

                int.TryParse(xml.GetAttribute("list"), out list);
                long.TryParse(xml.GetAttribute("usergrps"), out userGroups);
                long.TryParse(xml.GetAttribute("function"), out functionID);
                long.TryParse(xml.GetAttribute("room"), out roomID);
                long.TryParse(xml.GetAttribute("floor"), out floorID);
                // A missing attribute means true. Any present value other than a case-insensitive
                // "true" gives false, so "1" reads as false.
                var hierarchicStr = xml.GetAttribute("hierarchic");
                hierarchic = hierarchicStr == null || hierarchicStr.ToLower() == "true";
                long.TryParse(xml.GetAttribute("plugin1"), out plugin1ID);
                long.TryParse(xml.GetAttribute("pos1"), out plugin1Pos);
                long.TryParse(xml.GetAttribute("plugin2"), out plugin2ID);
                long.TryParse(xml.GetAttribute("pos2"), out plugin2Pos);
                var pluginFullSizeStr = xml.GetAttribute("pluginFullSize");
                // Unlike hierarchic, a missing pluginFullSize means false.
                pluginFullSize = pluginFullSizeStr != null && pluginFullSizeStr.ToLower() == "true";
                long.TryParse(xml.GetAttribute("op"), out op);
                long.TryParse(xml.GetAttribute("co"), out co);
                // Visibility chain: qc and gipc default to true, gac defaults to the iPhone
                // result, and ncp defaults to the Android result. Example: gipc="false" with no
                // gac or ncp hides the item on iPhone, Android and NCP, while qc stays true.
                var qcStr = xml.GetAttribute("qc");
                visibleInQC = qcStr == null || qcStr.ToLower() == "true";
                var gipcStr = xml.GetAttribute("gipc");
                visibleInIPhone = gipcStr == null || gipcStr.ToLower() == "true";
                var gacStr = xml.GetAttribute("gac");
                visibleInAndroid = gacStr == null ? visibleInIPhone : gacStr.ToLower() == "true";
                var ncpStr = xml.GetAttribute("ncp");
                visibleInNCP = ncpStr == null ? visibleInAndroid : ncpStr.ToLower() == "true";
                val = xml.GetAttribute("val");

                int.TryParse(xml.GetAttribute("urlmode"), out urlMode);
                Url0 = xml.GetAttribute("url0");
                Url1 = xml.GetAttribute("url1");
                Url2 = xml.GetAttribute("url2");
                Url3 = xml.GetAttribute("url3");
                Url4 = xml.GetAttribute("url4");
                Url5 = xml.GetAttribute("url5");

                // bool.TryParse accepts only true or false, in any letter case, so "1" leaves sb
                // false.
                bool.TryParse(xml.GetAttribute("sb"), out sb);

                int.TryParse(xml.GetAttribute("appselector"), out appSelector);
                appURL_iPhone = xml.GetAttribute("app_url_iphone");
                downloadURL_iPhone = xml.GetAttribute("app_download_iphone");
                appURL_iPad = xml.GetAttribute("app_url_ipad");
                downloadURL_iPad = xml.GetAttribute("app_download_ipad");
                appURL_Android = xml.GetAttribute("app_url_android");
                downloadURL_Android = xml.GetAttribute("app_download_android");

                int.TryParse(xml.GetAttribute("state"), out state_type);
                long.TryParse(xml.GetAttribute("co_state"), out coState);
                long.TryParse(xml.GetAttribute("co_state_color"), out coStateColor);
                int.TryParse(xml.GetAttribute("color_on"), out color_on);
                int.TryParse(xml.GetAttribute("color_off"), out color_off);
                int.TryParse(xml.GetAttribute("value_led_red"), out value_red);
                int.TryParse(xml.GetAttribute("value_led_green"), out value_green);
                int.TryParse(xml.GetAttribute("value_led_blue"), out value_blue);
                int.TryParse(xml.GetAttribute("value_led_yellow"), out value_yellow);
                int.TryParse(xml.GetAttribute("value_led_white"), out value_white);
                int.TryParse(xml.GetAttribute("value_led_orange"), out value_orange);
                int.TryParse(xml.GetAttribute("counter_type"), out counter_type);
                int.TryParse(xml.GetAttribute("counter_color"), out counter_color);

                // ReadPage parses this second-action block the same way, so pages and menu items
                // both carry it.
                int.TryParse(xml.GetAttribute("sec_action"), out secondAction);
                long.TryParse(xml.GetAttribute("sec_room"), out secondRoom);
                long.TryParse(xml.GetAttribute("sec_function"), out secondFunction);
                long.TryParse(xml.GetAttribute("sec_co"), out secondCo);
                secondValue = xml.GetAttribute("sec_val");
                bool.TryParse(xml.GetAttribute("sec_pin"), out secondUsePin);
                long.TryParse(xml.GetAttribute("sec_pin_co"), out secondPinCo);
            }
        }

        /// <summary>
        /// Writes one element, page_item for pages or mnu_item for menu items, and closes it
        /// itself, so the writer must be positioned where an element may start. Attributes must be
        /// written before the first child element, which is why every item attribute, including
        /// second_pin, comes before the state and cmd children.
        /// </summary>
        internal void Write(XmlTextWriter xml)
        {
            // Pages always write page, even when it is 0, together with their colour marker.
            if (IsPage)
            {
                xml.WriteStartElement("page_item");

                xml.WriteAttributeString("id", ID);
                xml.WriteAttributeString("page", PageID.ToString());

                xml.WriteAttributeString("color_marker", colorMarker.ToString());
            }
            else
            {
                xml.WriteStartElement("mnu_item");
                xml.WriteAttributeString("id", ID);

                // Menu items write a page link only when PageID is positive, and a plugin only
                // together with that link.
                if (PageID > 0)
                {
                    xml.WriteAttributeString("page", PageID.ToString());

                    if (!string.IsNullOrEmpty(PluginID))
                    {
                        xml.WriteAttributeString("plugin", PluginID);
                    }
                }
            }

            if (IsGenerated)
                xml.WriteAttributeString("generated", IsGenerated.ToString());

            xml.WriteAttributeString("txt1", text1);
            xml.WriteAttributeString("txt2", text2);

            xml.WriteAttributeString("second_txt1", second_text1);
            xml.WriteAttributeString("second_txt2", second_text2);

            xml.WriteAttributeString("ico", Icon);
            xml.WriteAttributeString("group", UserGroups.ToString());

            // Flags go out as 1/0, although they are read as true/false text. Only the QC, iPhone
            // and Android flags are written here; the JSON writer adds visibleinncp.
            xml.WriteAttributeString("visibleinqc", visibleInQC ? "1" : "0");
            xml.WriteAttributeString("visibleiniphone", visibleInIPhone ? "1" : "0");
            xml.WriteAttributeString("visibleinandroid", visibleInAndroid ? "1" : "0");

            // The pin tag is written only when sec_pin parsed as true; a nonzero SecondPinCo alone
            // does not trigger it.
            if (secondUsePin)
            {
                xml.WriteAttributeString("second_pin", SecondPinCo.ToString());
            }

            // State child element. Type 4, or any value above 5, writes only type and tag, because
            // the switch has no case for it.
            if (state_type > 0)
            {
                xml.WriteStartElement("state");

                xml.WriteAttributeString("type", state_type.ToString());
                xml.WriteAttributeString("tag", COState.ToString());

                switch (state_type)
                {
                    case 1:
                        xml.WriteAttributeString("color_on", color_on.ToString());
                        xml.WriteAttributeString("color_off", color_off.ToString());
                        break;

                    case 2:
                        xml.WriteAttributeString("value_red", value_red.ToString());
                        xml.WriteAttributeString("value_green", value_green.ToString());
                        xml.WriteAttributeString("value_blue", value_blue.ToString());
                        xml.WriteAttributeString("value_yellow", value_yellow.ToString());
                        xml.WriteAttributeString("value_white", value_white.ToString());
                        xml.WriteAttributeString("value_orange", value_orange.ToString());
                        break;

                    case 3:
                        xml.WriteAttributeString("counter_type", counter_type.ToString());
                        xml.WriteAttributeString("counter_color", counter_color.ToString());
                        break;

                    case 5:
                        xml.WriteAttributeString("counter_type", counter_type.ToString());
                        xml.WriteAttributeString("color_tag", COStateColor.ToString());
                        xml.WriteAttributeString("value_red", value_red.ToString());
                        xml.WriteAttributeString("value_green", value_green.ToString());
                        xml.WriteAttributeString("value_blue", value_blue.ToString());
                        xml.WriteAttributeString("value_yellow", value_yellow.ToString());
                        xml.WriteAttributeString("value_white", value_white.ToString());
                        xml.WriteAttributeString("value_orange", value_orange.ToString());
                        break;
                }

                xml.WriteEndElement();
            }

            // Command children are written only for menu items. Each kind below is independent, so
            // one item may carry a list command, two plugin commands, a tag command and a URL
            // command together.
            if (!IsPage)
            {
                // The list value is remapped to an output type: 1 to 1, 2 to 3, 3 to 4, 4 to 7, 5
                // to 8. Example: List 4 gives (4 + 3) = 7, with floor and hierarchic. A List above
                // 5 still opens a cmd element but writes no attributes into it.
                if (List > 0)
                {
                    xml.WriteStartElement("cmd");
                    if (List == 1)
                    {
                        xml.WriteAttributeString("type", List.ToString());
                        xml.WriteAttributeString("hierarchic", hierarchic.ToString());
                    }
                    if (List == 2)
                    {
                        xml.WriteAttributeString("type", (List + 1).ToString());
                        xml.WriteAttributeString("room", RoomID.ToString());
                    }
                    if (List == 3)
                    {
                        xml.WriteAttributeString("type", (List + 1).ToString());
                        xml.WriteAttributeString("device_group", FunctionID.ToString());
                    }
                    if (List == 4)
                    {
                        xml.WriteAttributeString("type", (List + 3).ToString());
                        xml.WriteAttributeString("floor", FloorID.ToString());
                        xml.WriteAttributeString("hierarchic", hierarchic.ToString());
                    }
                    if (List == 5)
                    {
                        xml.WriteAttributeString("type", (List + 3).ToString());
                        xml.WriteAttributeString("app_url_iphone", appURL_iPhone);
                        xml.WriteAttributeString("app_download_iphone", downloadURL_iPhone);
                        xml.WriteAttributeString("app_url_ipad", appURL_iPad);
                        xml.WriteAttributeString("app_download_ipad", downloadURL_iPad);
                        xml.WriteAttributeString("app_url_android", appURL_Android);
                        xml.WriteAttributeString("app_download_android", downloadURL_Android);
                    }

                    xml.WriteEndElement();
                }
                // Both plugin slots produce type 2 commands with their own id and position but the
                // same pluginFullSize flag.
                if (plugin1ID > 0)
                {
                    xml.WriteStartElement("cmd");
                    xml.WriteAttributeString("type", "2");
                    xml.WriteAttributeString("plugin_id", plugin1ID.ToString());
                    xml.WriteAttributeString("pos", plugin1Pos.ToString());
                    xml.WriteAttributeString("pluginFullSize", pluginFullSize ? "1" : "0");
                    xml.WriteEndElement();
                }
                if (plugin2ID > 0)
                {
                    xml.WriteStartElement("cmd");
                    xml.WriteAttributeString("type", "2");
                    xml.WriteAttributeString("plugin_id", plugin2ID.ToString());
                    xml.WriteAttributeString("pos", plugin2Pos.ToString());
                    xml.WriteAttributeString("pluginFullSize", pluginFullSize ? "1" : "0");
                    xml.WriteEndElement();
                }
                // Tag command of type 5: op 1 writes set and any larger op writes toggle, always
                // with val as the value.
                if (op > 0)
                {
                    xml.WriteStartElement("cmd");
                    xml.WriteAttributeString("type", "5");
                    xml.WriteAttributeString("tag", CO.ToString());
                    xml.WriteAttributeString("op", op == 1 ? "set" : "toggle");
                    xml.WriteAttributeString("value", val);
                    xml.WriteEndElement();
                }
                // URL command of type 6, keyed by the item ID. Mode 1 sends only url0; every other
                // positive mode sends url1 to url5.
                if (UrlMode > 0)
                {
                    xml.WriteStartElement("cmd");
                    xml.WriteAttributeString("type", "6");

                    xml.WriteAttributeString("urlmode", UrlMode.ToString());
                    xml.WriteAttributeString("sb", sb ? "1" : "0");

                    xml.WriteAttributeString("key", ID);

                    if (UrlMode == 1)
                    {
                        xml.WriteAttributeString("url0", Url0);
                    }
                    else
                    {
                        xml.WriteAttributeString("url1", Url1);
                        xml.WriteAttributeString("url2", Url2);
                        xml.WriteAttributeString("url3", Url3);
                        xml.WriteAttributeString("url4", Url4);
                        xml.WriteAttributeString("url5", Url5);
                    }

                    xml.WriteEndElement();
                }
            }

            // Written for pages and menu items alike. SecondAction 1 maps to type 3 (room) and 4
            // to type 4 (device group). Values 2 and 3 map to type 5, where (SecondAction - 1) ==
            // 1 picks set for 2 and toggle for 3. Values above 4 still produce an empty second_cmd
            // element.
            if (SecondAction > 0)
            {
                xml.WriteStartElement("second_cmd");

                if (SecondAction == 1)
                {
                    xml.WriteAttributeString("type", "3");
                    xml.WriteAttributeString("room", SecondRoom.ToString());
                }
                if (SecondAction == 4)
                {
                    xml.WriteAttributeString("type", "4");
                    xml.WriteAttributeString("device_group", SecondFunction.ToString());
                }
                if (SecondAction >= 2 && SecondAction <= 3)
                {
                    xml.WriteAttributeString("type", "5");
                    xml.WriteAttributeString("tag", SecondCo.ToString());
                    xml.WriteAttributeString("op", (SecondAction - 1) == 1 ? "set" : "toggle");
                    xml.WriteAttributeString("value", SecondValue);
                }

                xml.WriteEndElement();
            }

            // Closes the page_item or mnu_item element opened at the top.
            xml.WriteEndElement();
        }

        /// <summary>
        /// Builds the same item as one JObject appended to menuItems. The object is added to the
        /// array before it is filled, and because it is a reference it still receives every later
        /// property. Each key is added once per object, which matters because JObject.Add throws on
        /// a duplicate name.
        /// </summary>
        internal void Write(JArray menuItems)
        {
            var itemNode = new JObject();

            // Unlike the XML output, the kind is a type property (page or menu), and id is added
            // later among the common fields.
            if (IsPage)
            {
                itemNode.Add("type", "page");

                itemNode.Add("page", this.PageID.ToString());

                itemNode.Add("color_marker", this.colorMarker.ToString());

                menuItems.Add(itemNode);
            }
            else
            {
                itemNode.Add("type", "menu");

                if (PageID > 0)
                {
                    itemNode.Add("page", this.PageID.ToString());

                    if (!string.IsNullOrEmpty(PluginID))
                    {
                        itemNode.Add("plugin", this.PluginID);
                    }
                }

                menuItems.Add(itemNode);
            }

            if (IsGenerated)
                itemNode.Add("generated", IsGenerated.ToString());

            itemNode.Add("id", this.ID);
            itemNode.Add("txt1", this.text1);
            itemNode.Add("txt2", this.text2);

            itemNode.Add("second_txt1", this.second_text1);
            itemNode.Add("second_txt2", this.second_text2);

            itemNode.Add("ico", this.Icon);
            itemNode.Add("group", this.UserGroups.ToString());

            itemNode.Add("visibleinqc", this.visibleInQC ? "1" : "0");
            itemNode.Add("visibleiniphone", this.visibleInIPhone ? "1" : "0");
            itemNode.Add("visibleinandroid", this.visibleInAndroid ? "1" : "0");
            // The JSON form includes visibleinncp, which the XML form does not.
            itemNode.Add("visibleinncp", this.visibleInNCP ? "1" : "0");

            if (secondUsePin)
            {
                itemNode.Add("second_pin", SecondPinCo.ToString());
            }

            // Same state layout as the XML writer, nested as a state object.
            if (state_type > 0)
            {
                JObject stateNode = new JObject();
                itemNode.Add("state", stateNode);

                stateNode.Add("type", this.state_type.ToString());
                stateNode.Add("tag", this.COState.ToString());

                switch (state_type)
                {
                    case 1:
                        stateNode.Add("color_on", this.color_on.ToString());
                        stateNode.Add("color_off", this.color_off.ToString());
                        break;

                    case 2:
                        stateNode.Add("value_red", this.value_red.ToString());
                        stateNode.Add("value_green", this.value_green.ToString());
                        stateNode.Add("value_blue", this.value_blue.ToString());
                        stateNode.Add("value_yellow", this.value_yellow.ToString());
                        stateNode.Add("value_white", this.value_white.ToString());
                        stateNode.Add("value_orange", this.value_orange.ToString());
                        break;

                    case 3:
                        stateNode.Add("counter_type", this.counter_type.ToString());
                        stateNode.Add("counter_color", this.counter_color.ToString());
                        break;

                    case 5:
                        stateNode.Add("counter_type", this.counter_type.ToString());
                        stateNode.Add("color_tag", this.COStateColor.ToString());
                        stateNode.Add("value_red", this.value_red.ToString());
                        stateNode.Add("value_green", this.value_green.ToString());
                        stateNode.Add("value_blue", this.value_blue.ToString());
                        stateNode.Add("value_yellow", this.value_yellow.ToString());
                        stateNode.Add("value_white", this.value_white.ToString());
                        stateNode.Add("value_orange", this.value_orange.ToString());
                        break;
                }
            }

            // Menu items always get a cmds array, even an empty one; pages get none.
            if (!IsPage)
            {
                JArray cmdsNode = new JArray();
                itemNode.Add("cmds", cmdsNode);

                // Same list-to-type mapping as the XML writer: 1, 3, 4, 7 and 8 for List 1 to 5.
                if (List > 0)
                {
                    var cmdNode = new JObject();
                    cmdsNode.Add(cmdNode);

                    if (List == 1)
                    {
                        cmdNode.Add("type", this.List.ToString());
                        cmdNode.Add("hierarchic", this.hierarchic.ToString());
                    }
                    if (List == 2)
                    {
                        cmdNode.Add("type", (this.List + 1).ToString());
                        cmdNode.Add("room", this.RoomID.ToString());
                    }
                    if (List == 3)
                    {
                        cmdNode.Add("type", (this.List + 1).ToString());
                        cmdNode.Add("device_group", this.FunctionID.ToString());
                    }
                    if (List == 4)
                    {
                        cmdNode.Add("type", (this.List + 3).ToString());
                        cmdNode.Add("floor", this.FloorID.ToString());
                        cmdNode.Add("hierarchic", this.hierarchic.ToString());
                    }
                    if (List == 5)
                    {
                        cmdNode.Add("type", (this.List + 3).ToString());
                        cmdNode.Add("app_url_iphone", this.appURL_iPhone);
                        cmdNode.Add("app_download_iphone", this.downloadURL_iPhone);
                        cmdNode.Add("app_url_ipad", this.appURL_iPad);
                        cmdNode.Add("app_download_ipad", this.downloadURL_iPad);
                        cmdNode.Add("app_url_android", this.appURL_Android);
                        cmdNode.Add("app_download_android", this.downloadURL_Android);
                    }
                }
                // Plugin commands here omit pluginFullSize.
                if (plugin1ID > 0)
                {
                    var cmdNode = new JObject();
                    cmdsNode.Add(cmdNode);

                    cmdNode.Add("type", "2");
                    cmdNode.Add("plugin_id", this.plugin1ID.ToString());
                    cmdNode.Add("pos", this.plugin1Pos.ToString());
                }
                if (plugin2ID > 0)
                {
                    var cmdNode = new JObject();
                    cmdsNode.Add(cmdNode);

                    cmdNode.Add("type", "2");
                    cmdNode.Add("plugin_id", this.plugin2ID.ToString());
                    cmdNode.Add("pos", this.plugin2Pos.ToString());
                }
                if (op > 0)
                {
                    var cmdNode = new JObject();
                    cmdsNode.Add(cmdNode);

                    cmdNode.Add("type", "5");
                    cmdNode.Add("tag", this.CO.ToString());
                    cmdNode.Add("op", this.op == 1 ? "set" : "toggle");
                    cmdNode.Add("value", this.val);
                }
                if (this.UrlMode > 0)
                {
                    var cmdNode = new JObject();
                    cmdsNode.Add(cmdNode);

                    cmdNode.Add("type", "6");

                    cmdNode.Add("urlmode", this.UrlMode.ToString());
                    cmdNode.Add("sb", this.sb ? "1" : "0");

                    cmdNode.Add("key", this.ID);

                    if (UrlMode == 1)
                    {
                        cmdNode.Add("url0", this.Url0);
                    }
                    else
                    {
                        cmdNode.Add("url1", this.Url1);
                        cmdNode.Add("url2", this.Url2);
                        cmdNode.Add("url3", this.Url3);
                        cmdNode.Add("url4", this.Url4);
                        cmdNode.Add("url5", this.Url5);
                    }
                }
            }

            // second_cmd is an object property rather than an array entry, with the same type
            // mapping as the XML writer.
            if (SecondAction > 0)
            {
                var cmdNode = new JObject();
                itemNode.Add("second_cmd", cmdNode);

                if (SecondAction == 1)
                {
                    cmdNode.Add("type", "3");
                    cmdNode.Add("room", this.SecondRoom.ToString());
                }
                if (SecondAction == 4)
                {
                    cmdNode.Add("type", "4");
                    cmdNode.Add("device_group", this.SecondFunction.ToString());
                }
                if (SecondAction >= 2 && SecondAction <= 3)
                {
                    cmdNode.Add("type", "5");
                    cmdNode.Add("tag", this.SecondCo.ToString());
                    cmdNode.Add("op", (this.SecondAction - 1) == 1 ? "set" : "toggle");
                    cmdNode.Add("value", this.SecondValue);
                }
            }
        }

        /// <summary>
        /// Reads a page element. It marks the object as a page before checking attributes, so even
        /// an element without attributes becomes a page. It reads the texts, icon, groups,
        /// visibility chain, colour marker, state and second-action fields, but none of the list,
        /// plugin, op or URL fields, which keep their existing values.
        /// </summary>
        internal void ReadPage(XmlReader xml)
        {
            IsPage = true;

            if (xml.HasAttributes)
            {
                ID = xml.GetAttribute("id");

                string rootIdStr = xml.GetAttribute("pageid");

                // Same guard as in Read: a missing or empty pageid keeps the existing pageID.
                if (!string.IsNullOrEmpty(rootIdStr))
                {
                    long.TryParse(rootIdStr, out pageID);
                }

                text1 = xml.GetAttribute("line1");
                text2 = xml.GetAttribute("line2");

                second_text1 = xml.GetAttribute("second_line1");
                second_text2 = xml.GetAttribute("second_line2");

                Icon = xml.GetAttribute("img");

                long.TryParse(xml.GetAttribute("usergrps"), out userGroups);
                var qcStr = xml.GetAttribute("qc");
                visibleInQC = qcStr == null || qcStr.ToLower() == "true";
                var gipcStr = xml.GetAttribute("gipc");
                visibleInIPhone = gipcStr == null || gipcStr.ToLower() == "true";
                var gacStr = xml.GetAttribute("gac");
                visibleInAndroid = gacStr == null ? visibleInIPhone : gacStr.ToLower() == "true";
                var ncpStr = xml.GetAttribute("ncp");
                visibleInNCP = ncpStr == null ? visibleInAndroid : ncpStr.ToLower() == "true";
                // A missing or non-numeric color_marker yields 0.
                if (!int.TryParse(xml.GetAttribute("color_marker"), out colorMarker)) colorMarker = 0;

                int.TryParse(xml.GetAttribute("state"), out state_type);
                long.TryParse(xml.GetAttribute("co_state"), out coState);
                long.TryParse(xml.GetAttribute("co_state_color"), out coStateColor);

                int.TryParse(xml.GetAttribute("color_on"), out color_on);
                int.TryParse(xml.GetAttribute("color_off"), out color_off);
                int.TryParse(xml.GetAttribute("value_led_red"), out value_red);
                int.TryParse(xml.GetAttribute("value_led_green"), out value_green);
                int.TryParse(xml.GetAttribute("value_led_blue"), out value_blue);
                int.TryParse(xml.GetAttribute("value_led_yellow"), out value_yellow);
                int.TryParse(xml.GetAttribute("value_led_white"), out value_white);
                int.TryParse(xml.GetAttribute("value_led_orange"), out value_orange);

                int.TryParse(xml.GetAttribute("counter_type"), out counter_type);
                int.TryParse(xml.GetAttribute("counter_color"), out counter_color);

                int.TryParse(xml.GetAttribute("sec_action"), out secondAction);
                long.TryParse(xml.GetAttribute("sec_room"), out secondRoom);
                long.TryParse(xml.GetAttribute("sec_function"), out secondFunction);
                long.TryParse(xml.GetAttribute("sec_co"), out secondCo);
                secondValue = xml.GetAttribute("sec_val");
                bool.TryParse(xml.GetAttribute("sec_pin"), out secondUsePin);
                long.TryParse(xml.GetAttribute("sec_pin_co"), out secondPinCo);
            }
        }

        /// <summary>
        /// Caption followed by the id in brackets; for example, text1 "Kitchen" and ID "12" give
        /// "Kitchen [12]".
        /// </summary>
        public override string ToString()
        {
            return text1 + " [" + ID + "]";
        }
    }
}
