/*
 * Describes one client action record as a set of string properties, each mapped to the same
 * snake_case name for Json.NET and for XmlSerializer, so one object can be written to or read from
 * either format. It implements the ClientVeState interface and has no XmlRoot, so its element name
 * comes from whatever property or document contains it.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace Velvalin.Datatypes
{
    [Serializable]
    public class ClientAction : ClientVeState
    {
        /// <summary>
        /// Explicit backing field for Text; the property reads and writes it directly with no
        /// checks, so it behaves like the auto-properties below.
        /// </summary>
        private string _text;
        [JsonProperty(PropertyName = "text")]
        [XmlAttribute("text")]
        public string Text { get { return _text; } set { _text = value; } }
        [JsonProperty(PropertyName = "second_text")]
        [XmlAttribute("second_text")]
        public string Second_text { get; set; }
        [JsonProperty(PropertyName = "used_param")]
        [XmlAttribute("used_param")]
        public string Used_param { get; set; }
        [JsonProperty(PropertyName = "used_on")]
        [XmlAttribute("used_on")]
        public string Used_on { get; set; }
        [JsonProperty(PropertyName = "visible_slot")]
        [XmlAttribute("visible_slot")]
        public string Visible_slot { get; set; }
        [JsonProperty(PropertyName = "enable_slot")]
        [XmlAttribute("enable_slot")]
        public string Enable_slot { get; set; }
        /// <summary>
        /// Every value, including On_value and the From and To bounds with their _type companions,
        /// is kept as raw text; this class does no parsing or range check.
        /// </summary>
        [JsonProperty(PropertyName = "on_value")]
        [XmlAttribute("on_value")]
        public string On_value { get; set; }
        [JsonProperty(PropertyName = "from")]
        [XmlAttribute("from")]
        public string From { get; set; }
        [JsonProperty(PropertyName = "from_type")]
        [XmlAttribute("from_type")]
        public string From_type { get; set; }
        [JsonProperty(PropertyName = "to")]
        [XmlAttribute("to")]
        public string To { get; set; }
        [JsonProperty(PropertyName = "to_type")]
        [XmlAttribute("to_type")]
        public string To_type { get; set; }
    }
}
