using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Pellabex.Binary.Layout;
using Pellabex.Communication;
using Pellabex.Communication.Parser;
using Pellabex.Communication.Parser.FlexibleFileFormat;
using Pellabex.Communication.Parser.Strategies;
using Pellabex.Communication.Responses;
using Pellabex.Utils;
using Xunit;

namespace DeviceTool.Tests
{
    /// <summary>
    /// 033: a device-description binary block (flexible file of version, layout and values) parsed into XML.
    /// </summary>
    public class PellabexTests
    {
        private const string BinaryTags =
            "<binaryTags><elements>" +
            "<elementTag id=\"8001\" name=\"description\"><attributeTag id=\"01\" name=\"version\" length=\"1\"/><attributeTag id=\"02\" name=\"id\" length=\"2\"/></elementTag>" +
            "<elementTag id=\"8002\" name=\"parameter\"><attributeTag id=\"01\" name=\"index\" length=\"1\"/></elementTag>" +
            "</elements></binaryTags>";

        /// <summary>The binary tag table, which the device tool ships as a resource of its own.</summary>
        private class TagsStreamProvider : IXmlFileStreamProvider
        {
            public Stream ProvideCommonFileStream(XmlCommonInfoFile xmlInfoFile) => new MemoryStream(Encoding.UTF8.GetBytes(BinaryTags));
            public void SetDeviceName(string fileName) { }
            public void SetParsedModelStream(MemoryStream stream) { }
            public Stream ProvideDeviceFileStream() => throw new NotSupportedException();
            public void SetFilesPath(string xmlProjectManifestPrefix, string deviceDefinitionsProjectManifextPrefix, Assembly assembly) { }
        }

        private static byte[] Triplet(PropertyType type, params byte[] data) =>
            new[] { (byte)type, (byte)(data.Length >> 8), (byte)data.Length }.Concat(data).ToArray();

        private static IBinaryParser Parser() =>
            new BinaryParser(new FlexibleFileFormatReader(), new ParsingStrategyFactory(
                new BinaryLayoutBuilder(new ExternalDataProvider(new TagsStreamProvider(), new ExternalDataSerializer()))));

        private static MemoryStream Block(BinaryBlockId id, bool withValues)
        {
            byte[] layout = { 0x80, 0x01, 0x01, 0x00, 0x02, 0x00, 0xFF, 0x01, 0x80, 0x02, 0x01, 0x00, 0xFF, 0x00 };
            byte[] values = { 0x05, 0x12, 0x34, 0x02, 0x0A, 0x0B };
            var file = new byte[] { 1, 2, 3, 4, 0, 1 }
                .Concat(Triplet(PropertyType.BinaryBlockId, (byte)id))
                .Concat(Triplet(PropertyType.GenericDeviceDescriptionVersion, 1))
                .Concat(Triplet(PropertyType.GenericDeviceDescriptionLayout, layout));
            if (withValues) file = file.Concat(Triplet(PropertyType.GenericDeviceDescriptionValues, values));
            return new MemoryStream(file.ToArray());
        }

        [Fact]
        public void GenericDeviceDescriptionBlockIsParsedIntoTheDescriptionXml()
        {
            IParsedBinaryBlock block = Parser().Parse(Block(BinaryBlockId.GenericDescriptionOfTheDevice, true));

            Assert.Equal(BinaryBlockId.GenericDescriptionOfTheDevice, block.BlockId);
            XElement description = XDocument.Load(block.ParsedModel.ParsedModelStream).Root;
            Assert.Equal("description", description.Name.LocalName);
            Assert.Equal("0x05", (string)description.Attribute("version"));
            Assert.Equal("0x1234", (string)description.Attribute("id"));
            Assert.Equal(new[] { "0x0A", "0x0B" }, description.Elements("parameter").Select(p => (string)p.Attribute("index")));
        }

        [Fact]
        public void IncompleteOrUnsupportedBlocksAreRefused()
        {
            Assert.Throws<ArgumentException>(() => Parser().Parse(Block(BinaryBlockId.GenericDescriptionOfTheDevice, false)));
            Assert.Throws<NotImplementedException>(() => Parser().Parse(Block(BinaryBlockId.ErrorMemory, true)));
        }

        [Fact]
        public void BinaryBlockDescriptionResponseReadsChannelSizeAndMemoryMethod()
        {
            var response = new BinaryBlockDescriptionResponse(new byte[] { 0xD0, 8, 0x00, 0x03, 0x01, 0x00, 0x00, 0x01, 0x2C, 0x01 });
            Assert.Equal(3, response.Channel);
            Assert.Equal(300u, response.Size);
            Assert.True(response.FPC2MemoryMethod);
            Assert.True(new BinaryBlockDescriptionResponse(new byte[9]).FPCMemoryMethod);
            Assert.Throws<ArgumentException>(() => new BinaryBlockDescriptionResponse(new byte[8]));
        }
    }
}
