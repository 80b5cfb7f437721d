/*
 * Models a button as popup content with layout, grid, text, icon and selection-highlight strings,
 * plus three lists of actions under action_repeat, action_up and action_down. Through these lists
 * the button is linked to ClientActionRepeat, ClientActionUp and ClientActionDown, so a serialized
 * button carries its action definitions alongside its appearance.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Velvalin.Datatypes
{
    [Serializable]
    [XmlRoot("button", Namespace = "", IsNullable = false)]
    public class ClientButton : ClientVeStateExtended, ClientPopupContent, ClientPopupLayout
    {
        /// <summary>
        /// ContentType has no serialization attribute, so each library's default handling applies
        /// under the plain name ContentType.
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
        [JsonProperty(PropertyName = "text")]
        [XmlAttribute("text")]
        public string Text { get; set; }
        [JsonProperty(PropertyName = "icon")]
        [XmlAttribute("icon")]
        public string Icon { get; set; }
        [JsonProperty(PropertyName = "icon_bg")]
        [XmlAttribute("icon_bg")]
        public string IconBg { get; set; }
        [JsonProperty(PropertyName = "icon_selected")]
        [XmlAttribute("icon_selected")]
        public string IconSelected { get; set; }
        [JsonProperty(PropertyName = "selected_slot")]
        [XmlAttribute("selected_slot")]
        public string SelectedSlot { get; set; }
        [JsonProperty(PropertyName = "selected_value")]
        [XmlAttribute("selected_value")]
        public string SelectedValue { get; set; }
        [JsonProperty(PropertyName = "selected_from")]
        [XmlAttribute("selected_from")]
        public string SelectedFrom { get; set; }
        [JsonProperty(PropertyName = "selected_to")]
        [XmlAttribute("selected_to")]
        public string SelectedTo { get; set; }

        /// <summary>
        /// With XmlElement on a list, XmlSerializer writes each entry as a repeated action_repeat
        /// sibling element with no wrapping list element, and JSON writes an array. The up and down
        /// lists work the same way, so entries end up grouped by kind rather than kept in one
        /// shared order.
        /// </summary>
        [JsonProperty(PropertyName = "action_repeat")]
        [XmlElement(ElementName = "action_repeat")]
        public List<ClientActionRepeat> Action_repeat { get; set; }
        [JsonProperty(PropertyName = "action_up")]
        [XmlElement(ElementName = "action_up")]
        public List<ClientActionUp> Action_up { get; set; }
        [JsonProperty(PropertyName = "action_down")]
        [XmlElement(ElementName = "action_down")]
        public List<ClientActionDown> Action_Down { get; set; }
    }
}
