/*
 * Reads the shared XML info resources into typed collections on request. Each public Provide
 * method asks the stream provider for one resource and wraps it in an XmlReader positioned on the
 * root element. It hands the reader to the serializer, stores the result in its field and returns
 * it. Nothing is reused between calls: each call opens and parses the resource again and
 * overwrites its field.
 */
using System.Collections.Generic;
using System.Xml;
using Pellabex.Binary.Layout.BinaryTags.Models;
using Pellabex.Models.Info;

namespace Pellabex.Utils
{
    public class ExternalDataProvider : IExternalDataProvider
    {
        /// <summary>
        /// Source of the raw resource streams, selected by XmlCommonInfoFile value.
        /// </summary>
        private readonly IXmlFileStreamProvider _xmlInfoProvider;
        private readonly IExternalDataSerializer _externalDataSerilaizer;

        /// <summary>
        /// Last result of each Provide call; replaced on every call.
        /// </summary>
        private IEnumerable<FunctionInfo> _functionInfos;
        private IEnumerable<ChannelInfo> _channelInfos;
        private IEnumerable<DatapointTypeInfo> _datapointTypeInfos;
        private IEnumerable<DeviceInfo> _deviceInfos;
        private IEnumerable<PairingInfo> _pairingInfos;
        private IEnumerable<ParameterInfo> _parameterInfos;
        private IEnumerable<StateInfo> _stateInfos;
        private BinaryTagsInfo _binaryTagInfo;

        public ExternalDataProvider(IXmlFileStreamProvider xmlInfoProvider, IExternalDataSerializer externalDataSerilaizer)
        {
            _xmlInfoProvider = xmlInfoProvider;
            _externalDataSerilaizer = externalDataSerilaizer;
        }

        private XmlReader ProvideXmlReader(XmlCommonInfoFile xmlCommonInfoFile)
        {
            // CloseInput makes disposing the reader also close the resource stream, so the using
            // blocks in the Load methods release both.
            var xmlReader = XmlReader.Create(_xmlInfoProvider.ProvideCommonFileStream(xmlCommonInfoFile), new XmlReaderSettings { CloseInput = true });
            // MoveToContent skips the declaration, comments and whitespace and leaves the reader
            // on the root element. That is where the serializer's element scans and the
            // BinaryTagsInfo deserialization begin.
            xmlReader.MoveToContent();

            return xmlReader;
        }

        private IEnumerable<FunctionInfo> LoadFunctionInfos()
        {
            // Disposing the reader here works because the serializer returns a filled List, not a
            // lazy sequence that would read from the reader after it is closed.
            using (var xmlReader = ProvideXmlReader(XmlCommonInfoFile.Functions))
            return _externalDataSerilaizer.SerializeFunctionInfo(xmlReader);
        }

        private IEnumerable<ChannelInfo> LoadChannelInfos()
        {
            using (var xmlReader = ProvideXmlReader(XmlCommonInfoFile.Channnels))
            return _externalDataSerilaizer.SerializeChannelInfo(xmlReader);
        }

        private IEnumerable<DatapointTypeInfo> LoadDatapointTypeInfos()
        {
            using (var xmlReader = ProvideXmlReader(XmlCommonInfoFile.DatapointTypes))
            return _externalDataSerilaizer.SerializeDatapointTypeInfo(xmlReader);
        }

        private IEnumerable<DeviceInfo> LoadDeviceInfos()
        {
            using (var xmlReader = ProvideXmlReader(XmlCommonInfoFile.Devices))
            return _externalDataSerilaizer.SerializeDeviceInfo(xmlReader);
        }

        private IEnumerable<PairingInfo> LoadPairingInfos()
        {
            using (var xmlReader = ProvideXmlReader(XmlCommonInfoFile.Pairings))
            return _externalDataSerilaizer.SerializePairingInfo(xmlReader);
        }

        private IEnumerable<ParameterInfo> LoadParameterInfos()
        {
            using (var xmlReader = ProvideXmlReader(XmlCommonInfoFile.Parameters))
            return _externalDataSerilaizer.SerializeParameterInfo(xmlReader);
        }

        private IEnumerable<StateInfo> LoadStateInfos()
        {
            using (var xmlReader = ProvideXmlReader(XmlCommonInfoFile.States))
            return _externalDataSerilaizer.SerializeStateInfo(xmlReader);
        }

        private BinaryTagsInfo LoadBinaryTagInfo()
        {
            // Binary tags are a single object deserialized from the root element rather than a
            // list of repeated elements.
            using (var xmlReader = ProvideXmlReader(XmlCommonInfoFile.BinaryTags))
            return _externalDataSerilaizer.SerializeBinaryTagsInfo(xmlReader);
        }

        #region IExternalDataProvider

        public IEnumerable<FunctionInfo> ProvideFunctionInfos()
        {
            // Reloads the resource on each call, so repeated calls return distinct collections.
            _functionInfos = LoadFunctionInfos();
            return _functionInfos;
        }

        public IEnumerable<ChannelInfo> ProvideChannelInfos()
        {
            _channelInfos = LoadChannelInfos();
            return _channelInfos;
        }

        public IEnumerable<DatapointTypeInfo> ProvideDatapointTypeInfos()
        {
            _datapointTypeInfos = LoadDatapointTypeInfos();
            return _datapointTypeInfos;
        }

        public IEnumerable<DeviceInfo> ProvideDeviceInfos()
        {
            _deviceInfos = LoadDeviceInfos();
            return _deviceInfos;
        }

        public IEnumerable<PairingInfo> ProvidePairingInfos()
        {
            _pairingInfos = LoadPairingInfos();
            return _pairingInfos;
        }

        public IEnumerable<ParameterInfo> ProvideParameterInfos()
        {
            _parameterInfos = LoadParameterInfos();
            return _parameterInfos;
        }

        public IEnumerable<StateInfo> ProvideStateInfos()
        {
            _stateInfos = LoadStateInfos();
            return _stateInfos;
        }

        public BinaryTagsInfo ProvideBinaryTagInfo()
        {
            _binaryTagInfo = LoadBinaryTagInfo();
            return _binaryTagInfo;
        }

        #endregion


    }
}
