/*
 * Extends the static icon shape with a ClientContent case table under content and with child
 * elements for position, size, the four clip edges and visibility. It implements the same
 * interfaces as ClientIcon, so either can stand where those interfaces are expected, but only this
 * type carries the nested elements; icon_dyn is its XML root.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace Velvalin.Datatypes
{
    [Serializable]
    [XmlRoot("icon_dyn", Namespace = "", IsNullable = false)]
    public class ClientIconDyn : ClientVeStateExtended, ClientIconText, ClientPopupContent, ClientPanelLayout, ClientPopupLayoutCell, ClientPopupLayout
    {
        public string ContentType { get; set; }
        [JsonProperty(PropertyName = "layout")]
        [XmlAttribute("layout")]
        public string Layout { get; set; }
        [JsonProperty(PropertyName = "cell")]
        [XmlAttribute("cell")]
        public string Cell { get; set; }
        [JsonProperty(PropertyName = "grid")]
        [XmlAttribute("grid")]
        public string Grid { get; set; }
        [JsonProperty(PropertyName = "ico")]
        [XmlAttribute("ico")]
        public string Ico { get; set; }
        [JsonProperty(PropertyName = "content")]
        [XmlElement(ElementName = "content")]
        public ClientContent Content { get; set; }
        [JsonProperty(PropertyName = "left")]
        [XmlElement(ElementName = "left")]
        public ClientLeft Left { get; set; }
        /// <summary>
        /// Top reuses the ClientLeft type, so left and top share one element shape and differ only
        /// in element name.
        /// </summary>
        [JsonProperty(PropertyName = "top")]
        [XmlElement(ElementName = "top")]
        public ClientLeft Top { get; set; }
        [JsonProperty(PropertyName = "width")]
        [XmlElement(ElementName = "width")]
        public ClientWidth Width { get; set; }
        [JsonProperty(PropertyName = "height")]
        [XmlElement(ElementName = "height")]
        public ClientWidth Height { get; set; }
        /// <summary>
        /// Width, height and the four clip edges all use ClientWidth; each is an optional child
        /// element and is omitted from XML when null.
        /// </summary>
        [JsonProperty(PropertyName = "clip_top")]
        [XmlElement(ElementName = "clip_top")]
        public ClientWidth Clip_top { get; set; }
        [JsonProperty(PropertyName = "clip_bottom")]
        [XmlElement(ElementName = "clip_bottom")]
        public ClientWidth Clip_bottom { get; set; }
        [JsonProperty(PropertyName = "clip_left")]
        [XmlElement(ElementName = "clip_left")]
        public ClientWidth Clip_left { get; set; }
        [JsonProperty(PropertyName = "clip_right")]
        [XmlElement(ElementName = "clip_right")]
        public ClientWidth Clip_right { get; set; }
        [JsonProperty(PropertyName = "visible")]
        [XmlElement(ElementName = "visible")]
        public ClientVisible Visible { get; set; }
    }
}
