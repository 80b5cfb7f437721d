using System;
using System.Xml.Serialization;

namespace Pellabex.Models.Info
{
    /// <summary>
    /// A device of devices.xml, matched to a description by its id.
    /// </summary>
    [Serializable]
    [XmlRoot("device")]
    public class DeviceInfo
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("stringId")]
        public string StringId { get; set; }

        [XmlAttribute("handle")]
        public string Handle { get; set; }

        [XmlAttribute("description")]
        public string Description { get; set; }
    }
}
