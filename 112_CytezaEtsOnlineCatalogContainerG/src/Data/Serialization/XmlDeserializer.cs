/*
 * Loads a bulk upload from XML in three steps: it parses the stream, checks it against the
 * embedded schema, and maps the root element into a BulkUploadJson. The mapping goes through an
 * IDeserializerReader built from the root by a factory passed in at construction.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Properties;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data.Serialization {
    public class XmlDeserializer : IDeserializer {
        /// <summary>
        /// A factory that wraps an XElement in a reader, so the way elements are read can be
        /// supplied from outside.
        /// </summary>
        private readonly Func<XElement, IDeserializerReader> _getDeserializerReader;

        public XmlDeserializer(Func<XElement, IDeserializerReader> getDeserializerReader) {
            _getDeserializerReader = getDeserializerReader;
        }

        public BulkUploadJson Deserialize(Stream inputStream) {
            XDocument document;
            // Any DTD in the input stops the load, and no external resource is resolved.
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (XmlReader xmlReader = XmlReader.Create(inputStream, settings)) {
                document = XDocument.Load(xmlReader);
            }
            // Validation must run before mapping, so an invalid document never reaches the
            // deserializers.
            Validate(document);
            return new BulkUploadJson().Deserialize(_getDeserializerReader(document.Root));
        }

        private void Validate(XDocument xDocument) {
            // The schema is parsed from resources on every call and added with an empty target
            // namespace, so it applies to elements that have no namespace.
            XDocument xsd = XDocument.Parse(Resources.Schema);

            XmlSchemaSet schemas = new XmlSchemaSet();
            using (XmlReader reader = xsd.CreateReader()) {
                // Add default schema
                schemas.Add("", reader);

                var messages = new System.Collections.Generic.List<string>();
                // Collects every message instead of stopping at the first. Warnings are also
                // passed to this handler, so they also cause the exception below.
                xDocument.Validate(schemas, (sender, args) => {
                    messages.Add(args.Message);
                });

                if (messages.Count > 0) {
                    // All messages are joined one per line into a single XmlException.
                    throw new XmlException(string.Join(Environment.NewLine, messages));
                }
            }
        }
    }
}
