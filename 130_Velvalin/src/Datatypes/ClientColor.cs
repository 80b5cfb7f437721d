/*
 * Extends ClientValueCase with color settings: a range string, separate slot references for red,
 * green, blue, white and alpha, and further slot strings such as hs4byte_slot. Each property is a
 * string written under one snake_case name for JSON and for the XML attribute.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace Velvalin.Datatypes
{
    [Serializable]
    public class ClientColor : ClientValueCase
    {
        [JsonProperty(PropertyName = "range")]
        [XmlAttribute("range")]
        public string Range { get; set; }
        /// <summary>
        /// Each channel slot is independent; any of them may be null, and XmlSerializer then leaves
        /// that attribute out.
        /// </summary>
        [JsonProperty(PropertyName = "red_slot")]
        [XmlAttribute("red_slot")]
        public string RedSlot { get; set; }
        [JsonProperty(PropertyName = "green_slot")]
        [XmlAttribute("green_slot")]
        public string GreenSlot { get; set; }
        [JsonProperty(PropertyName = "blue_slot")]
        [XmlAttribute("blue_slot")]
        public string BlueSlot { get; set; }
        [JsonProperty(PropertyName = "white_slot")]
        [XmlAttribute("white_slot")]
        public string WhiteSlot { get; set; }
        [JsonProperty(PropertyName = "alpha_slot")]
        [XmlAttribute("alpha_slot")]
        public string AlphaSlot { get; set; }
        [JsonProperty(PropertyName = "slot_definition")]
        [XmlAttribute("slot_definition")]
        public string SlotDefinition { get; set; }
        /// <summary>
        /// The C# name Cyteza3byte_slotSlot does not match its wire name cyteza3byte_slot;
        /// serialization follows the attribute names, so renaming the property leaves the format
        /// unchanged.
        /// </summary>
        [JsonProperty(PropertyName = "cyteza3byte_slot")]
        [XmlAttribute("cyteza3byte_slot")]
        public string Cyteza3byte_slotSlot { get; set; }
        [JsonProperty(PropertyName = "hs4byte_slot")]
        [XmlAttribute("hs4byte_slot")]
        public string Hs4byteSlot { get; set; }
        [JsonProperty(PropertyName = "hs4byte_slot_rm")]
        [XmlAttribute("hs4byte_slot_rm")]
        public string Hs4byteSlotRm { get; set; }
        [JsonProperty(PropertyName = "tw_colortemperature_rm")]
        [XmlAttribute("tw_colortemperature_rm")]
        public string TwColortemperatureRm { get; set; }
        [JsonProperty(PropertyName = "tw_brightness_rm")]
        [XmlAttribute("tw_brightness_rm")]
        public string TwBrightnessRm { get; set; }
    }
}
