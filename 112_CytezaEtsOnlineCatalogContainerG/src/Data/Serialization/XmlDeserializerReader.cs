/*
 * Wraps one LINQ to XML element as an IDeserializerReader. It gives access to child elements as
 * new readers and to attributes as strings or parsed enum values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data.Serialization {
    public class XmlDeserializerReader : IDeserializerReader {
        private readonly XElement _xElement;

        public XmlDeserializerReader(XElement xElement) {
            _xElement = xElement;
        }

        /// <summary>
        /// A missing container element gives an empty list, never null, so callers can assign the
        /// result directly.
        /// </summary>
        public IEnumerable<T> Element<T>(string elementName, Func<IDeserializerReader, IEnumerable<T>> selector) {
            var reader = Element(elementName);
            if (reader != null) return selector(reader);
            return new List<T>();
        }

        /// <summary>
        /// Only the first child with this name is used, and null is returned when there is none.
        /// </summary>
        public IDeserializerReader Element(string elementName) {
            var xElement = _xElement.Element(elementName);
            if (xElement != null) {
                return new XmlDeserializerReader(xElement);
            }
            return null;
        }

        /// <summary>
        /// A lazy sequence that creates a new reader for each matching child on every enumeration.
        /// </summary>
        public IEnumerable<IDeserializerReader> Elements(string elementName) {
            return _xElement.Elements(elementName).Select(element => new XmlDeserializerReader(element));
        }

        public string Attribute(string attributeName) {
            var attribute = _xElement.Attribute(attributeName);
            return attribute == null ? null : attribute.Value;
        }

        /// <summary>
        /// Enum.Parse is case-sensitive and also accepts numeric strings. An unknown name throws
        /// ArgumentException, and a missing attribute gives null.
        /// </summary>
        public T? Attribute<T>(string attributeName) where T : struct {
            var attributeValue = Attribute(attributeName);
            return attributeValue == null ? null : (T?) Enum.Parse(typeof (T), attributeValue);
        }
    }
}
