/*
 * Describes a static icon that implements the popup and panel layout interfaces. Its layout, cell,
 * grid and ico strings are attributes, and a nested visible element holds its visibility.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace Velvalin.Datatypes
{
    [Serializable]
    [XmlRoot("icon", Namespace = "", IsNullable = false)]
    public class ClientIcon : ClientVeStateExtended, ClientIconText, ClientPopupContent, ClientPanelLayout, ClientPopupLayoutCell, ClientPopupLayout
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
        /// <summary>
        /// Visible is a complex type, so it serializes as a child visible element rather than an
        /// attribute; when it is null it is left out of the XML.
        /// </summary>
        [JsonProperty(PropertyName = "visible")]
        [XmlElement(ElementName = "visible")]
        public ClientVisible Visible { get; set; }
    }
}
