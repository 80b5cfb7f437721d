/*
 * An XML-serializable attribute group made of a handle, the handle of an optional parent group in
 * AttrGroup, and attribute tags that AttributeElement searches through along the parent chain.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Pellabex.Binary.Layout.BinaryTags.Models
{
    [Serializable]
    public class AttributeGroup
    {
        [XmlAttribute("handle")]
        public string Handle { get; set; }

        [XmlAttribute("attributeGroup")]
        public string AttrGroup { get; set; }

        [XmlElement("attributeTag")]
        public List<AttributeTag> AttributeTags { get; set; }
    }
}
