/*
 * Turns a binary layout stream into a layout model. The element generator first reads the stream
 * into a sorted list of layout nodes, and the XML generator then turns that list into the XmlFile
 * held by the returned BinaryLayout. Both helpers are created once in the constructor and reused
 * on every call.
 */
using Pellabex.Binary.Layout.Tokens;
using Pellabex.Binary.Models;
using Pellabex.Binary.XmlGenerators;
using Pellabex.Binary.XmlGenerators.Layout;
using Pellabex.Utils;
using System;
using System.Collections.Generic;
using System.IO;

namespace Pellabex.Binary.Layout
{
    public class BinaryLayoutBuilder : ILayoutBuilder
    {
        private readonly IBinaryLayoutElementsGenerator _binaryTokensGenerator;
        private readonly IXmlGenerator _xmlGenerator;

        public BinaryLayoutBuilder(IExternalDataProvider externalDataProvider)
        {
            if (externalDataProvider == null)
            {
                throw new ArgumentNullException("externalDataProvider cannot be null");
            }

            _binaryTokensGenerator = new BinaryLayoutElementsGenerator(externalDataProvider);
            _xmlGenerator = new BinaryLayoutXmlFileGenerator();
        }

        public BinaryLayout Build(Stream stream)
        {
             var nodes = _binaryTokensGenerator.Generate(stream);
            return new BinaryLayout(_xmlGenerator.Generate(nodes));
        }

        /// <summary>
        /// Returns the node list that Build would pass to the XML generator, without producing any
        /// XML.
        /// </summary>
        public IEnumerable<IBinarySerializedElementNode> Nodes(Stream stream)
        {
            return _binaryTokensGenerator.Generate(stream);
        }
    }
}
