using System;
using System.Xml.Serialization;
using Pellabex.Models.Info;

namespace Pellabex.Models
{
    /// <summary>
    /// A parameter holding several values of one datapoint type; it is not read with the single parameters.
    /// </summary>
    [Serializable]
    public class ParameterArray : IParameter, IDependencyIndex
    {
        [XmlAttribute("index")]
        public string Index { get; set; }

        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("dependencyIndex")]
        public string DependencyIndex { get; set; }

        [XmlAttribute("offset")]
        public string Offset { get; set; }

        [XmlAttribute("length")]
        public string Length { get; set; }

        [XmlIgnore]
        public ParameterInfo ParameterInfo { get; set; }
    }
}
