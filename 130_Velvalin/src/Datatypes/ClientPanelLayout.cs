/*
 * Interface for a layout and a cell string, each mapped to a JSON property and an XML attribute of
 * the same name.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Velvalin.Datatypes
{
  public interface ClientPanelLayout
  {
    [JsonProperty(PropertyName = "layout")]
    [XmlAttribute("layout")]
    string Layout { get; set; }
    [JsonProperty(PropertyName = "cell")]
    [XmlAttribute("cell")]
    string Cell { get; set; }
  }
}
