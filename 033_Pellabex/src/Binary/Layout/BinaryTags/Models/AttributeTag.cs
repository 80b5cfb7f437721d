/*
 * Describes one attribute, read from XML, that AttributeElement matches against an attribute
 * token's id.
 */
using System;
using System.Xml.Serialization;

namespace Pellabex.Binary.Layout.BinaryTags.Models
{
    [Serializable]
    public class AttributeTag
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        /// <summary>
        /// Kept as text; the values LayoutIterator parses it as a hexadecimal byte count.
        /// </summary>
        [XmlAttribute("length")]
        public string Length { get; set; }

        [XmlAttribute("format")]
        public string Format { get; set; }

        [XmlAttribute("handle")]
        public string Handle { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("flagSet")]
        public string FlagSet { get; set; }

        [XmlAttribute("description")]
        public string Description { get; set; }
    }
}
