/*
 * XML-serializable shapes for a statistics block: a Blocks root holds a list of Statistics, each
 * with figure elements placed directly and inside figureGroup elements, and every figure carries
 * only its id attribute.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pellabex.Models
{
    [System.Serializable]
    public class Blocks
    {
        [XmlArray("statistics")]
        public List<Statistics> Statistics { get; set; }
    }


    [System.Serializable]
    public class Statistics
    {
        [XmlElement("figure")]
        public List<figure> Figures { get; set; }

        [XmlElement("figureGroup")]
        public List<FigureGroup> FigureGroups { get; set; }
    }

    public class FigureGroup
    {
        [XmlElement("figure")]
        public List<figure> Figures { get; set; }
    }

    [System.Serializable]
    public class figure
    {
        [XmlAttribute("id")]
        public string Id { get; set; }
    }
}
