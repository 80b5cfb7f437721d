using System;
using System.Xml.Serialization;

namespace Pellabex.Models.Info
{
    /// <summary>
    /// A state of states.xml.
    /// </summary>
    [Serializable]
    [XmlRoot("state")]
    public class StateInfo
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("stringId")]
        public string StringId { get; set; }

        [XmlAttribute("datapointTypeId")]
        public string DatapointTypeId { get; set; }

        [XmlAttribute("handle")]
        public string Handle { get; set; }

        [XmlAttribute("description")]
        public string Description { get; set; }
    }
}
