/*
 * Models an edit field shown as popup content: layout and grid placement, icon and title, the slot
 * it edits, and len, prec, min and max values with unit, info and modify settings. Every setting
 * is a string mapped to the same name in JSON and as an XML attribute, and edit is the XML root
 * name.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace Velvalin.Datatypes
{
    [Serializable]
    [XmlRoot("edit", Namespace = "", IsNullable = false)]
    public class ClientEdit : ClientVeStateExtended, ClientPopupContent, ClientPopupLayout
    {
        /// <summary>
        /// Unattributed, so ContentType is serialized under its property name by each library's
        /// default rules.
        /// </summary>
        public string ContentType { get; set; }
        [JsonProperty(PropertyName = "layout")]
        [XmlAttribute("layout")]
        public string Layout { get; set; }
        [JsonProperty(PropertyName = "grid")]
        [XmlAttribute("grid")]
        public string Grid { get; set; }
        [JsonProperty(PropertyName = "type")]
        [XmlAttribute("type")]
        public string Type { get; set; }
        [JsonProperty(PropertyName = "icon_bg")]
        [XmlAttribute("icon_bg")]
        public string IconBg { get; set; }
        [JsonProperty(PropertyName = "down_ico")]
        [XmlAttribute("down_ico")]
        public string DownIco { get; set; }
        [JsonProperty(PropertyName = "title")]
        [XmlAttribute("title")]
        public string Title { get; set; }
        [JsonProperty(PropertyName = "slot")]
        [XmlAttribute("slot")]
        public string Slot { get; set; }
        /// <summary>
        /// Len, Prec, Min and Max are strings, so values such as 10 or 2.5 pass through as text
        /// exactly as written, and this class does no parsing or bound check; a missing attribute
        /// leaves null, while an empty one gives an empty string.
        /// </summary>
        [JsonProperty(PropertyName = "len")]
        [XmlAttribute("len")]
        public string Len { get; set; }
        [JsonProperty(PropertyName = "prec")]
        [XmlAttribute("prec")]
        public string Prec { get; set; }
        [JsonProperty(PropertyName = "min")]
        [XmlAttribute("min")]
        public string Min { get; set; }
        [JsonProperty(PropertyName = "max")]
        [XmlAttribute("max")]
        public string Max { get; set; }
        [JsonProperty(PropertyName = "unit")]
        [XmlAttribute("unit")]
        public string Unit { get; set; }
        [JsonProperty(PropertyName = "info")]
        [XmlAttribute("info")]
        public string Info { get; set; }
        [JsonProperty(PropertyName = "modify")]
        [XmlAttribute("modify")]
        public string Modify { get; set; }
    }
}
