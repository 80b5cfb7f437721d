/*
 * Defines the property set for a button's up action, and through ClientActionDown, which adds
 * nothing, for its down action too. Scalar settings are XML attributes and JSON properties with
 * the same name, while the nested selection content is a child element. An action therefore
 * carries flat slot references alongside a table of cases.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace Velvalin.Datatypes
{
    /// <summary>
    /// XmlRoot names the element only when an instance is the document root; inside ClientButton
    /// the name comes from the XmlElement on Action_up instead.
    /// </summary>
    [Serializable][XmlRoot("action_up", Namespace = "", IsNullable = false)]
    public class ClientActionUp : ClientVeStateExtended, ClientVeState
    {
        [JsonProperty(PropertyName = "id")]
        [XmlAttribute("id")]
        public string Id { get; set; }
        /// <summary>
        /// Click, From_time and To_time are ints, so XmlSerializer always emits them and writes 0
        /// when unset, and a non-numeric attribute makes deserialization fail; every other field is
        /// a string and is dropped from XML when null.
        /// </summary>
        [JsonProperty(PropertyName = "click")]
        [XmlAttribute("click")]
        public int Click { get; set; }
        [JsonProperty(PropertyName = "type")]
        [XmlAttribute("type")]
        public string Type { get; set; }
        [JsonProperty(PropertyName = "slot")]
        [XmlAttribute("slot")]
        public string Slot { get; set; }
        [JsonProperty(PropertyName = "mode")]
        [XmlAttribute("mode")]
        public string Mode { get; set; }
        [JsonProperty(PropertyName = "pin_slot")]
        [XmlAttribute("pin_slot")]
        public string Pin_slot { get; set; }
        [JsonProperty(PropertyName = "value")]
        [XmlAttribute("value")]
        public string Value { get; set; }
        /// <summary>
        /// The code name differs from the wire name: this property is Source in C# but src in JSON
        /// and XML.
        /// </summary>
        [JsonProperty(PropertyName = "src")]
        [XmlAttribute("src")]
        public string Source { get; set; }
        [JsonProperty(PropertyName = "from_time")]
        [XmlAttribute("from_time")]
        public int From_time { get; set; }
        [JsonProperty(PropertyName = "to_time")]
        [XmlAttribute("to_time")]
        public int To_time { get; set; }
        [JsonProperty(PropertyName = "dim2warm")]
        [XmlAttribute("dim2warm")]
        public string Dim2Warm { get; set; }
        /// <summary>
        /// Several settings come in pairs with and without an _rm suffix, such as tw_brightness and
        /// tw_brightness_rm; each member of a pair is a separate string, and nothing here links or
        /// checks them.
        /// </summary>
        [JsonProperty(PropertyName = "tw_colortemperature")]
        [XmlAttribute("tw_colortemperature")]
        public string TwColortemperature { get; set; }
        [JsonProperty(PropertyName = "tw_colortemperature_rm")]
        [XmlAttribute("tw_colortemperature_rm")]
        public string TwColortemperatureRm { get; set; }
        [JsonProperty(PropertyName = "tw_brightness")]
        [XmlAttribute("tw_brightness")]
        public string TwBrightness { get; set; }
        [JsonProperty(PropertyName = "tw_brightness_rm")]
        [XmlAttribute("tw_brightness_rm")]
        public string TwBrightnessRm { get; set; }
        [JsonProperty(PropertyName = "tw_dim2warm")]
        [XmlAttribute("tw_dim2warm")]
        public string TwDim2Warm { get; set; }
        [JsonProperty(PropertyName = "storage_pin_slot")]
        [XmlAttribute("storage_pin_slot")]
        public string StoragePinSlot { get; set; }
        /// <summary>
        /// The storage slot fields are independent strings; any of them may be null, and this class
        /// requires none of them.
        /// </summary>
        [JsonProperty(PropertyName = "set_storage_slot")]
        [XmlAttribute("set_storage_slot")]
        public string SetStorageSlot { get; set; }
        [JsonProperty(PropertyName = "get_storage_slot")]
        [XmlAttribute("get_storage_slot")]
        public string GetStorageSlot { get; set; }
        [JsonProperty(PropertyName = "storage_recall_slot")]
        [XmlAttribute("storage_recall_slot")]
        public string StorageRecallSlot { get; set; }
        [JsonProperty(PropertyName = "storage_save_slot")]
        [XmlAttribute("storage_save_slot")]
        public string StorageSaveSlot { get; set; }
        [JsonProperty(PropertyName = "hs4byte_slot")]
        [XmlAttribute("hs4byte_slot")]
        public string Hs4byteSlot { get; set; }
        [JsonProperty(PropertyName = "hs4byte_slot_rm")]
        [XmlAttribute("hs4byte_slot_rm")]
        public string Hs4byteSlotRm { get; set; }
        [JsonProperty(PropertyName = "slot_definition")]
        [XmlAttribute("slot_definition")]
        public string SlotDefinition { get; set; }
        [JsonProperty(PropertyName = "colorspace")]
        [XmlAttribute("colorspace")]
        public string Colorspace { get; set; }
        [JsonProperty(PropertyName = "slider_white")]
        [XmlAttribute("slider_white")]
        public string SliderWhite { get; set; }
        [JsonProperty(PropertyName = "slidermode")]
        [XmlAttribute("slidermode")]
        public string Slidermode { get; set; }

        /// <summary>
        /// Selection is a complex type, so it is written as a nested selection element holding
        /// ClientContent rather than as an attribute; in JSON it becomes a nested object under
        /// selection.
        /// </summary>
        [JsonProperty(PropertyName = "selection")]
        [XmlElement(ElementName = "selection")]
        public ClientContent Content { get; set; }


    }
}
