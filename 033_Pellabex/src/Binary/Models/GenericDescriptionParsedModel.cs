using Pellabex.Binary.XmlGenerators;
using Pellabex.Binary.XmlGenerators.Values;
using Pellabex.Communication.Parser;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Pellabex.Binary.Models
{
    /// <summary>
    /// Turns raw description bytes into an XML model stream. Parse runs the bytes through the XML
    /// generator with the given layout nodes, numbers the entries under the first
    /// compressedDependencies element, and saves the document into ParsedModelStream. That property
    /// stays null until Parse has run.
    /// </summary>
    public class GenericDescriptionParsedModel : IParsedModel
    {
        private readonly byte[] _data;
        private IEnumerable<IBinarySerializedElementNode> _binarySerializedElementNodes;

        public MemoryStream ParsedModelStream { get; private set; }

        public GenericDescriptionParsedModel(byte[] data, IEnumerable<IBinarySerializedElementNode> binarySerializedElementNodes)
        {
            _data = data;
            _binarySerializedElementNodes = binarySerializedElementNodes;
        }

        /// <summary>
        /// Virtual so a subclass can supply a different generator for the same data stream.
        /// </summary>
        protected virtual IXmlGenerator CreateXmlGenerator(Stream stream) => new BinaryDescriptionXmlFileGeneration(stream);

        internal void Parse()
        {
            var memoryStream = new MemoryStream(_data);
            var xmlFileGeneration = CreateXmlGenerator(memoryStream);
            var xmlFile = xmlFileGeneration.Generate(_binarySerializedElementNodes);

            // Only the first compressedDependencies element found in document order is numbered.
            var compressedDependenciesElement = xmlFile.XmlDocument.Root.Descendants().FirstOrDefault(x => x.Name == "compressedDependencies");

            if (compressedDependenciesElement != null)
            {
                // Descendants covers every nested level in document order, so three descendants
                // get ids 32768, 32769 and 32770.
                int id = 32768;
                foreach (var desc in compressedDependenciesElement.Descendants())
                {
                    desc.Add(new XAttribute("id", id));
                    id++;
                }
            }

            var xmlModelStream = new MemoryStream();
            xmlFile.XmlDocument.Save(xmlModelStream);
            xmlModelStream.Flush();
            // Rewound so readers start at the beginning of the saved XML rather than at its end.
            xmlModelStream.Position = 0;

            ParsedModelStream = xmlModelStream;
        }
    }
}
