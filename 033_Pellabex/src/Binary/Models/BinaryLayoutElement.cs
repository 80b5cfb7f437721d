/*
 * One node of the layout tree built by BinaryLayoutElementsGenerator. It holds the element token
 * and its resolved tag, its attributes and child nodes, its slash-separated path, and flags set by
 * instruction tokens. The values LayoutIterator walks these nodes to read data, ToXmlNode renders
 * one node without recursing into its children, and CompareTo orders nodes by path.
 */
using Pellabex.Binary.Iterator.Layout.Tokens;
using Pellabex.Binary.Layout.BinaryTags.Models;
using Pellabex.Binary.XmlGenerators;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Pellabex.Binary.Models
{
    public class BinaryLayoutElement : IBinarySerializedElementNode, IComparable
    {
        public ElementToken BinaryElementToken { get; private set; }

        /// <summary>
        /// Null when the tag info has no entry for the token's id. Every output then falls back to
        /// "tag:" and the numeric tag value.
        /// </summary>
        public ElementTag ElementTag { get; set; }

        public IList<AttributeElement> AttributesElements { get; private set; }

        public IList<BinaryLayoutElement> Children { get; private set; }

        /// <summary>
        /// Set by the generator before sorting; CompareTo and ToXmlNode both expect it to be
        /// non-null.
        /// </summary>
        public string Path { get; set; }

        public int Offset { get; set; }

        /// <summary>
        /// When set, the values iterator steps back one byte after reading this element's
        /// attributes, and a parent treats this child's count as 1.
        /// </summary>
        public bool Combined { get; set; }

        public bool LargeCount { get; set; }

        public bool Set { get; set; }

        public int MaxOccurrence { get; set; }

        public int MaxChildCount { get; set; }

        public BinaryLayoutElement(ElementToken token, ElementTag elementTag)
        {
            AttributesElements = new List<AttributeElement>();
            Children = new List<BinaryLayoutElement>();
            BinaryElementToken = token;
            ElementTag = elementTag;
        }

        /// <summary>
        /// Produces a "layout" element with name and path, any of the combined, set and largeCount
        /// attributes that are true, one "value" per attribute, and one reference per child.
        /// Children are written by name only, not as nested layouts.
        /// </summary>
        public XElement ToXmlNode()
        {
            var xmlLayoutNode = new XElement("layout");
            AddCommonAttribiutes(xmlLayoutNode);
            AddFlagsAttribiutes(xmlLayoutNode);
            AddAttribiutesNodes(xmlLayoutNode);
            AddChildrenNodes(xmlLayoutNode);

            return xmlLayoutNode;
        }

        private void AddCommonAttribiutes(XElement xmlLayoutNode)
        {
            var name = new XAttribute("name", ElementTag != null ? ElementTag.Name : $"tag:{BinaryElementToken.TagValue}");
            var path = new XAttribute("path", Path);

            xmlLayoutNode.Add(name, path);
        }

        private void AddFlagsAttribiutes(XElement xmlLayoutNode)
        {
            if (Combined)
            {
                xmlLayoutNode.Add(new XAttribute("combined", "true"));
            }

            if (Set)
            {
                xmlLayoutNode.Add(new XAttribute("set", "true"));
            }

            if (LargeCount)
            {
                xmlLayoutNode.Add(new XAttribute("largeCount", "true"));
            }
        }

        private void AddAttribiutesNodes(XElement xmlLayoutNode)
        {
            foreach (var attribute in AttributesElements)
            {
                var name = new XAttribute("name", attribute.AttributeTag != null ? attribute.AttributeTag.Name : $"tag:{attribute.Token.TagValue}");
                // Without a resolved tag the length falls back to the same "tag:" text as the
                // name.
                var length = new XAttribute("length", attribute.AttributeTag != null ? attribute.AttributeTag.Length : $"tag:{attribute.Token.TagValue}");
                var valueNode = new XElement("value");

                if (name != null)
                {
                    valueNode.Add(name);
                }

                if (length != null)
                {
                    valueNode.Add(length);
                }

                xmlLayoutNode.Add(valueNode);
            }
        }

        private void AddChildrenNodes(XElement xmlLayoutNode)
        {
            foreach (var child in Children)
            {
                var layout = new XAttribute("layout", child.ElementTag != null ? child.ElementTag.Name : $"tag:{child.BinaryElementToken.TagValue}");
                // A set element lists its children as "entry" items; any other element lists them
                // as "array" items.
                var childNode = Set ? new XElement("entry") : new XElement("array");

                if (layout != null)
                {
                    childNode.Add(layout);
                }
 
                xmlLayoutNode.Add(childNode);
            }
        }

        /// <summary>
        /// Orders first by the number of path segments, then by the first segment that differs. For
        /// example, "a/b" is greater than "a", and "a/b" is less than "a/c" because "b" sorts
        /// before "c". A null argument sorts before this one, and any object that is not a
        /// BinaryLayoutElement throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }

            var element = obj as BinaryLayoutElement;

            if (element == null)
            {
                throw new Exception("Object is not BinaryLayoutElement");
            }

            var thisPathSeq = Path.Split('/');
            var another = element.Path.Split('/');

            if (thisPathSeq.Length < another.Length)
            {
                return -1;
            }
            else if (thisPathSeq.Length > another.Length)
            {
                return 1;
            }

            for (int i = 0; i < thisPathSeq.Length; i++)
            {
                if (thisPathSeq[i].CompareTo(another[i]) != 0)
                {
                    return thisPathSeq[i].CompareTo(another[i]);
                }
            }

            return 0;
        }
    }
}
