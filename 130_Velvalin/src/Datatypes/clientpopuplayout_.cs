/*
 * Popup layout interfaces: a base with layout and grid strings, and a derived interface that adds
 * cell. Each property is mapped to a JSON property and an XML attribute of the same name.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Velvalin.Datatypes
{
  public interface ClientPopupLayout
  {
    [JsonProperty(PropertyName = "layout")]
    [XmlAttribute("layout")]
    string Layout { get; set; }
    [JsonProperty(PropertyName = "grid")]
    [XmlAttribute("grid")]
    string Grid { get; set; }
  }

  public interface ClientPopupLayoutCell : ClientPopupLayout
  {
    [JsonProperty(PropertyName = "cell")]
    [XmlAttribute("cell")]
    string Cell { get; set; }
  }
}
