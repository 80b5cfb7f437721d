/*
 * Builds the layout XML document from a sequence of binary serialized element nodes. Generate
 * creates an empty document with a UTF-8 declaration and adds one root element named description,
 * which carries the XML Schema instance namespace and a schema location. The root is filled with
 * the XML that each node's own ToXmlNode produces, and the document is wrapped as a Layout
 * XmlFile.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Pellabex.Binary.XmlGenerators.Layout
{
    public class BinaryLayoutXmlFileGenerator : IXmlGenerator
    {
        public XmlFile Generate(IEnumerable<IBinarySerializedElementNode> binaryElementNode)
        {
            var doc = CreateXmlDocumentWithDeclaration();

            doc.Add(GenerateContentToRootElement(binaryElementNode));

            return new XmlFile(XmlFileType.Layout, doc);
        }

        private XDocument CreateXmlDocumentWithDeclaration()
        {
            return new XDocument() { Declaration = new XDeclaration("1.0", "utf-8", null) };
        }

        private XElement GenerateContentToRootElement(IEnumerable<IBinarySerializedElementNode> binaryElementNode)
        {
            var xsiNameSpace = XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance");

            // Declaring xmlns:xsi on the root lets the schema location attribute serialize with
            // the xsi prefix instead of a generated one.
            return new XElement
            (
                "description",
                new XAttribute(XNamespace.Xmlns + "xsi", xsiNameSpace.NamespaceName),
                new XAttribute(xsiNameSpace + "noNamespaceSchemaLocation", "./resources.xsd"),
                GenerateContent(binaryElementNode)
            );
        }

        private IEnumerable<XElement> GenerateContent(IEnumerable<IBinarySerializedElementNode> binaryElementNodes)
        {
            return binaryElementNodes.Select(x =>
            {
                return x.ToXmlNode();
            });
        }
    }
}
