/*
 * Holds one repeat action: a click count plus type, border, slot, value and def_value strings,
 * each serialized under the same snake_case name in JSON and XML, with action_repeat as its XML
 * root name.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace Velvalin.Datatypes
{
    [Serializable]
    [XmlRoot("action_repeat", Namespace = "", IsNullable = false)]
    public class ClientActionRepeat : ClientVeStateExtended, ClientVeState
    {
        /// <summary>
        /// Click is an int, so XmlSerializer always writes it, as 0 when unset, while null strings
        /// are left out of the XML.
        /// </summary>
        [JsonProperty(PropertyName = "click")]
        [XmlAttribute("click")]
        public int Click { get; set; }
        [JsonProperty(PropertyName = "type")]
        [XmlAttribute("type")]
        public string Type { get; set; }
        [JsonProperty(PropertyName = "border")]
        [XmlAttribute("border")]
        public string Border { get; set; }
        [JsonProperty(PropertyName = "slot")]
        [XmlAttribute("slot")]
        public string Slot { get; set; }
        [JsonProperty(PropertyName = "value")]
        [XmlAttribute("value")]
        public string Value { get; set; }
        [JsonProperty(PropertyName = "def_value")]
        [XmlAttribute("def_value")]
        public string Def_value { get; set; }

    }
}
