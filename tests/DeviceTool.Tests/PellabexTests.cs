using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Pellabex.Binary.Layout;
using Pellabex.Communication;
using Pellabex.Communication.Parser;
using Pellabex.Communication.Parser.FlexibleFileFormat;
using Pellabex.Communication.Parser.Strategies;
using Pellabex.Communication.Responses;
using Pellabex.Models;
using Pellabex.Utils;
using Pellabex.Xml.Processing.Steps;
using Xunit;

namespace DeviceTool.Tests
{
    /// <summary>
    /// 033: a device-description binary block (flexible file of version, layout and values) parsed into XML.
    /// </summary>
    public class PellabexTests
    {
        /// <summary>The tag table as the program loads it: the resource shipped with 033.</summary>
        private static XmlFileStreamProvider ShippedTables()
        {
            var provider = new XmlFileStreamProvider();
            provider.SetFilesPath("Extension.Xml", "Extension.Devices", typeof(XmlFileStreamProvider).Assembly);
            return provider;
        }

        private static byte[] Triplet(PropertyType type, params byte[] data) =>
            new[] { (byte)type, (byte)(data.Length >> 8), (byte)data.Length }.Concat(data).ToArray();

        private static IBinaryParser Parser() =>
            new BinaryParser(new FlexibleFileFormatReader(), new ParsingStrategyFactory(
                new BinaryLayoutBuilder(new ExternalDataProvider(ShippedTables(), new ExternalDataSerializer()))));

        private static MemoryStream Block(BinaryBlockId id, bool withValues)
        {
            // description > device (id, version) > functions > function (id) x2
            byte[] layout = { 0x80, 0x01, 0xFF, 0x01, 0x80, 0x02, 0x01, 0x00, 0x02, 0x00, 0xFF, 0x01, 0x80, 0x11, 0xFF, 0x01, 0x80, 0x12, 0x01, 0x00, 0xFF, 0x00, 0xFF, 0x00, 0xFF, 0x00 };
            byte[] values = { 0x01, 0x12, 0x34, 0x05, 0x01, 0x02, 0x00, 0x0A, 0x00, 0x0B };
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
            var provider = ShippedTables();
            provider.SetParsedModelStream(block.ParsedModel.ParsedModelStream);
            DeviceDescription device = new ReadDeviceDescriptionFileStep(provider).Process(null);
            Assert.Equal("0x1234", device.Id);
            Assert.Equal("0x05", device.Version);
            Assert.Equal(new[] { "0x000A", "0x000B" }, device.Functions.Select(f => f.Id));
        }

        [Fact]
        public void IncompleteOrUnsupportedBlocksAreRefused()
        {
            Assert.Throws<ArgumentException>(() => Parser().Parse(Block(BinaryBlockId.GenericDescriptionOfTheDevice, false)));
            Assert.Throws<NotImplementedException>(() => Parser().Parse(Block(BinaryBlockId.ErrorMemory, true)));
        }

        [Fact]
        public void LastTripletWithoutDataIsRead()
        {
            var file = new byte[] { 1, 2, 3, 4, 0, 1 }.Concat(Triplet(PropertyType.DescriptionString)).ToArray();
            Assert.Equal(0, new FlexibleFileFormatReader().Read(new MemoryStream(file)).DataTriplets.Single().DataLength);
        }

        [Fact]
        public void InfoFileWithoutWhitespaceBetweenEntriesKeepsEveryEntry()
        {
            XmlReader Reader(string xml) { var reader = XmlReader.Create(new StringReader(xml)); reader.MoveToContent(); return reader; }
            var serializer = new ExternalDataSerializer();
            Assert.Equal(new[] { "A", "B", "C" }, serializer.SerializeFunctionInfo(Reader(
                "<functions><function id=\"1\" handle=\"A\"/><function id=\"2\" handle=\"B\"/><function id=\"3\" handle=\"C\"/></functions>")).Select(f => f.Handle));
            Assert.Equal(new[] { "A", "B" }, serializer.SerializeChannelInfo(Reader(
                "<channels><channel id=\"1\" handle=\"A\"/><channel id=\"2\" handle=\"B\"/></channels>")).Select(c => c.Handle));
        }

        [Fact]
        public void StateRequestSplitOverFramesCountsEachChannelsLengthByte()
        {
            // three channels (address, value index) and the frame length byte, two-byte values, at most 10 bytes an answer
            var chunks = RequestUtils.SplitChannelAndIndexesPayload(new byte[] { 0, 1, 5, 0, 2, 5, 0, 3, 5, 11 }.ToList(), 2, 10);
            Assert.Equal(new[] { 8, 5 }, chunks.Select(c => (int)c.Last()));
            Assert.Equal(new[] { 7, 4 }, chunks.Select(c => c.Length));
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
