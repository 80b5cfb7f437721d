/*
 * Holds one button of a touch panel page. Read takes its settings from the attributes of the
 * reader's current element. The two Write overloads emit the same button either as a btn XML
 * element or as properties on a given JObject. Both writers share one layout: the base attributes
 * first, then one command for each active setting, in the fixed order list, plugin slots,
 * operation and URL. The container passes a mode and a 1-based position, which together decide the
 * button's pos value. If Write runs before Read, every numeric setting is zero and no command is
 * produced.
 */
using System;
using System.Xml;
using Newtonsoft.Json.Linq;

namespace Velvalin.Datatypes
{
    public class MyTouchButton
    {
        #region [ Variables ]

        private string val;
        private string url1, url2, url3, url4, url5;
        /// <summary>
        /// A plugin slot becomes active only when its ID is above zero, and the operation command
        /// only when op is above zero. co is written as the tag of that operation command.
        /// functionID is written as the device group of the list command. Each of these fields is
        /// zero when its attribute is absent or not a valid number.
        /// </summary>
        private long functionID, floorID, roomID, plugin1ID, plugin1Pos, plugin2ID, plugin2Pos, plugin3ID, plugin3Pos, op, co;
        private ulong userGroups;
        /// <summary>
        /// Selects the list command: 1, 2, 3 and 4 are written as output types 1, 3, 4 and 7, and 0
        /// or less writes no list command.
        /// </summary>
        private int list;
        /// <summary>
        /// 0 means no URL command, 1 sends url0 alone, and any other positive value sends url1 to
        /// url5.
        /// </summary>
        private int urlMode;
        /// <summary>
        /// close is written on the button as 1 or 0, while sb is copied only into the URL command.
        /// </summary>
        private bool close, sb;

        #endregion

        public MyTouchButton() { }

        private MyTouchButton(string id, string caption, string icon)
            : this()
        {
            ID = id;
            Caption = caption;
            Icon = icon;
        }

        #region [ Properties ]

        #region [ Public ]

        internal string ID { get; private set; }
        internal string Caption { get; private set; }
        internal string Icon { get; private set; }
        internal string Url0 { get; set;}
        internal string Url1 { get { return url1; } set { url1 = value; } }
        internal string Url2 { get { return url2; } set { url2 = value; } }
        internal string Url3 { get { return url3; } set { url3 = value; } }
        internal string Url4 { get { return url4; } set { url4 = value; } }
        internal string Url5 { get { return url5; } set { url5 = value; } }
        internal long CO { get { return co; } }
        internal int UrlMode { get { return urlMode; } }

        #endregion
        #endregion

        /// <summary>
        /// Reads only the attributes of the element the reader is on and does not move the reader,
        /// so the caller drives the traversal. If the element has no attributes, nothing changes. A
        /// failed TryParse leaves its field at zero or false, so an absent or malformed number
        /// simply disables the command that depends on it.
        /// </summary>
        internal void Read(XmlReader xml)
        {
            if (xml.HasAttributes)
            {
                ID = xml.GetAttribute("id");
                Caption = xml.GetAttribute("caption");
                Icon = xml.GetAttribute("img");
                int.TryParse(xml.GetAttribute("list"), out list);
                ulong.TryParse(xml.GetAttribute("usergrps"), out userGroups);
                long.TryParse(xml.GetAttribute("function"), out functionID);
                long.TryParse(xml.GetAttribute("room"), out roomID);
                long.TryParse(xml.GetAttribute("floor"), out floorID);
                long.TryParse(xml.GetAttribute("plugin1"), out plugin1ID);
                long.TryParse(xml.GetAttribute("pos1"), out plugin1Pos);
                long.TryParse(xml.GetAttribute("plugin2"), out plugin2ID);
                long.TryParse(xml.GetAttribute("pos2"), out plugin2Pos);
                long.TryParse(xml.GetAttribute("plugin3"), out plugin3ID);
                long.TryParse(xml.GetAttribute("pos3"), out plugin3Pos);
                long.TryParse(xml.GetAttribute("op"), out op);
                long.TryParse(xml.GetAttribute("co"), out co);
                val = xml.GetAttribute("val");
                // Compared case-insensitively, so "True" and "TRUE" both set close. A missing
                // attribute becomes the empty string and means false. sb below uses bool.TryParse
                // instead and is false for anything it cannot parse.
                close = (xml.GetAttribute("close") ?? string.Empty).ToLower() == "true";
                int.TryParse(xml.GetAttribute("urlmode"), out urlMode);
                Url0 = xml.GetAttribute("url0");
                Url1 = xml.GetAttribute("url1");
                Url2 = xml.GetAttribute("url2");
                Url3 = xml.GetAttribute("url3");
                Url4 = xml.GetAttribute("url4");
                Url5 = xml.GetAttribute("url5");
                bool.TryParse(xml.GetAttribute("sb"), out sb);
            }
        }

        /// <summary>
        /// Emits one btn element with a cmd child for each active setting, in the order list,
        /// plugins 1 to 3, op, URL. The writer must be positioned where a child element is allowed.
        /// </summary>
        internal void Write(XmlTextWriter xml, int mode, int position)
        {
            xml.WriteStartElement("btn");
            xml.WriteAttributeString("id", this.ID);
            // In mode 0 every button gets pos 0; otherwise the caller's running index is used,
            // e.g. the third button gets 3.
            xml.WriteAttributeString("pos", (mode == 0) ? "0" : position.ToString());
            xml.WriteAttributeString("ico_up", this.Icon);
            // Derives the pressed icon by removing every ".xaml" and appending "_down.xaml":
            // "lamp.xaml" becomes "lamp_down.xaml", and a null Icon gives just "_down.xaml".
            xml.WriteAttributeString("ico_down", (this.Icon ?? string.Empty).Replace(".xaml", "") + "_down.xaml");
            xml.WriteAttributeString("text", this.Caption);
            xml.WriteAttributeString("close", close ? "1" : "0");
            if (list > 0)
            {
                xml.WriteStartElement("cmd");
                // The output type is not list itself. List 2 is written as type 3, 3 as 4 and 4 as
                // 7, each together with the room, device group or floor ID it needs.
                if (list == 1)
                    xml.WriteAttributeString("type", list.ToString());
                if (list == 2)
                {
                    xml.WriteAttributeString("type", (list + 1).ToString());
                    xml.WriteAttributeString("room", roomID.ToString());
                }
                if (list == 3)
                {
                    xml.WriteAttributeString("type", (list + 1).ToString());
                    xml.WriteAttributeString("device_group", functionID.ToString());
                }
                if (list == 4)
                {
                    xml.WriteAttributeString("type", (list + 3).ToString());
                    xml.WriteAttributeString("floor", floorID.ToString());
                }
                xml.WriteEndElement();
            }
            // Each of the three plugin slots becomes its own type 2 command with its plugin ID and
            // position, so up to three plugin commands can follow one another.
            if (plugin1ID > 0)
            {
                xml.WriteStartElement("cmd");
                xml.WriteAttributeString("type", "2");
                xml.WriteAttributeString("plugin_id", plugin1ID.ToString());
                xml.WriteAttributeString("pos", plugin1Pos.ToString());
                xml.WriteEndElement();
            }
            if (plugin2ID > 0)
            {
                xml.WriteStartElement("cmd");
                xml.WriteAttributeString("type", "2");
                xml.WriteAttributeString("plugin_id", plugin2ID.ToString());
                xml.WriteAttributeString("pos", plugin2Pos.ToString());
                xml.WriteEndElement();
            }
            if (plugin3ID > 0)
            {
                xml.WriteStartElement("cmd");
                xml.WriteAttributeString("type", "2");
                xml.WriteAttributeString("plugin_id", plugin3ID.ToString());
                xml.WriteAttributeString("pos", plugin3Pos.ToString());
                xml.WriteEndElement();
            }
            if (op > 0)
            {
                xml.WriteStartElement("cmd");
                xml.WriteAttributeString("type", "5");
                xml.WriteAttributeString("tag", this.CO.ToString());
                // op 1 means set and any other positive op means toggle; val is passed through
                // unchanged as the value.
                xml.WriteAttributeString("op", op == 1 ? "set" : "toggle");
                xml.WriteAttributeString("value", val);
                xml.WriteEndElement();
            }
            if (this.UrlMode > 0)
            {
                xml.WriteStartElement("cmd");
                xml.WriteAttributeString("type", "6");
                xml.WriteAttributeString("urlmode", this.UrlMode.ToString());
                // The button ID doubles as the key of the URL command.
                xml.WriteAttributeString("key", this.ID);
                xml.WriteAttributeString("sb", sb ? "1" : "0");
                // Mode 1 writes url0 only. Every other positive mode leaves url0 out and writes
                // the five numbered URLs url1 to url5.
                if (UrlMode == 1)
                    xml.WriteAttributeString("url0", Url0);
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
            xml.WriteEndElement();
        }

        /// <summary>
        /// Builds the same content as the XML writer, but as properties on the given JObject plus a
        /// commands array. The commands array is always added, and is empty when no setting is
        /// active. JObject.Add throws when a property name already exists, so the object must be
        /// fresh for each button.
        /// </summary>
        internal void Write(Newtonsoft.Json.Linq.JObject button, int mode, int position)
        {
            button.Add("id", this.ID);
            button.Add("pos", (mode == 0) ? "0" : position.ToString());
            button.Add("ico_up", this.Icon);
            button.Add("ico_down", (this.Icon ?? string.Empty).Replace(".xaml", "") + "_down.xaml");
            button.Add("text", this.Caption);
            button.Add("close", close ? "1" : "0");
            var commands = new JArray();
            // Only list values 1 to 4 add a command here, with the same type mapping as the XML
            // writer.
            if (list > 0)
            {
                if (list == 1){
                    JObject tmp ;
                    tmp = new JObject();
                    tmp.Add("type", list.ToString());
                    commands.Add(tmp);
                }
                if (list == 2)
                {
                    JObject tmp;
                    tmp = new JObject();
                    tmp.Add("type", (list+1).ToString());
                    tmp.Add("room", roomID.ToString());
                    commands.Add(tmp);
                }
                if (list == 3)
                {
                    JObject tmp;
                    tmp = new JObject();
                    tmp.Add("type", (list + 1).ToString());
                    tmp.Add("device_group", functionID.ToString());
                    commands.Add(tmp);
                }
                if (list == 4)
                {
                    JObject tmp;
                    tmp = new JObject();
                    tmp.Add("type", (list + 3).ToString());
                    tmp.Add("floor", floorID.ToString());
                    commands.Add(tmp);
                }
            }
            if (plugin1ID > 0)
            {
                JObject tmp ;
                tmp = new JObject();
                tmp.Add("type", "2");
                tmp.Add("plugin_id", plugin1ID.ToString());
                tmp.Add("pos", plugin1Pos.ToString());
                commands.Add(tmp);
            }
            if (plugin2ID > 0)
            {
                JObject tmp;
                tmp = new JObject();
                tmp.Add("type", "2");
                tmp.Add("plugin_id", plugin2ID.ToString());
                tmp.Add("pos", plugin2Pos.ToString());
                commands.Add(tmp);
            }
            if (plugin3ID > 0)
            {
                JObject tmp;
                tmp = new JObject();
                tmp.Add("type", "2");
                tmp.Add("plugin_id", plugin3ID.ToString());
                tmp.Add("pos", plugin3Pos.ToString());
                commands.Add(tmp);
            }
            if (op > 0)
            {
                JObject tmp;
                tmp = new JObject();
                tmp.Add("type", "5");
                tmp.Add("tag", this.CO.ToString());
                tmp.Add("op", op == 1 ? "set" : "toggle");
                tmp.Add("value", val);
                commands.Add(tmp);
            }
            if (this.UrlMode > 0)
            {
                JObject tmp;
                tmp = new JObject();
                tmp.Add("type", "6");
                tmp.Add("urlmode", this.UrlMode.ToString());
                tmp.Add("key", this.ID);
                tmp.Add("sb", sb ? "1" : "0");
                if (UrlMode == 1)
                    tmp.Add("url0", Url0);
                else
                {
                    tmp.Add("url1", Url1);
                    tmp.Add("url2", Url2);
                    tmp.Add("url3", Url3);
                    tmp.Add("url4", Url4);
                    tmp.Add("url5", Url5);
                }
                commands.Add(tmp);
            }
            // Added last, so commands follows the scalar properties in the serialized object.
            button.Add("commands", commands);
        }
    }
}
