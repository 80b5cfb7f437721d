using System;
using System.Xml.Serialization;

namespace Pellabex.Models.Info
{
    /// <summary>
    /// A datapoint type of datapoint_types.xml: the size of its values in bits.
    /// </summary>
    [Serializable]
    [XmlRoot("datapointType")]
    public class DatapointTypeInfo
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("stringId")]
        public string StringId { get; set; }

        /// <summary>
        /// Size of a value in bits.
        /// </summary>
        [XmlAttribute("length")]
        public int Length { get; set; }

        [XmlAttribute("handle")]
        public string Handle { get; set; }

        [XmlAttribute("description")]
        public string Description { get; set; }
    }
}
