/*
 * Resolves XML content to streams from embedded assembly resources. SetFilesPath must run before
 * ProvideCommonFileStream so the resource prefixes and source assembly are known. SetDeviceName
 * must run before ProvideDeviceFileStream, unless a parsed model stream has been supplied, which
 * then takes precedence.
 */
using System.IO;
using System.Reflection;

namespace Pellabex.Utils
{
    public class XmlFileStreamProvider : IXmlFileStreamProvider
    {
        public XmlFileStreamProvider()
        {

        }

        /// <summary>
        /// The prefixes and the assembly are set only by SetFilesPath; before that call they are
        /// null.
        /// </summary>
        private string _xmlProjectManifestPrefix;
        private string _binaryProjectManifestPrefix;
        private string _deviceDefinitionsProjectManifextPrefix;
        private Assembly _sourceAssembly;

        private string _deviceFileName;
        /// <summary>
        /// When set, this replaces the embedded device file in ProvideDeviceFileStream.
        /// </summary>
        private MemoryStream _parsedModelStream;

        public Stream ProvideCommonFileStream(XmlCommonInfoFile xmlInfoFile)
        {
            switch (xmlInfoFile)
            {
                case XmlCommonInfoFile.Channnels: return GetXmlEmbeddedResource($"{_xmlProjectManifestPrefix}.channels.xml", _sourceAssembly);
                case XmlCommonInfoFile.Functions: return GetXmlEmbeddedResource($"{_xmlProjectManifestPrefix}.functions.xml", _sourceAssembly);
                case XmlCommonInfoFile.DatapointTypes: return GetXmlEmbeddedResource($"{_xmlProjectManifestPrefix}.datapoint_types.xml", _sourceAssembly);
                case XmlCommonInfoFile.Devices: return GetXmlEmbeddedResource($"{_xmlProjectManifestPrefix}.devices.xml", _sourceAssembly);
                case XmlCommonInfoFile.Pairings: return GetXmlEmbeddedResource($"{_xmlProjectManifestPrefix}.pairings.xml", _sourceAssembly);
                case XmlCommonInfoFile.Parameters: return GetXmlEmbeddedResource($"{_xmlProjectManifestPrefix}.parameters.xml", _sourceAssembly);
                case XmlCommonInfoFile.States: return GetXmlEmbeddedResource($"{_xmlProjectManifestPrefix}.states.xml", _sourceAssembly);

                // Binary tags come from the assembly running this code with a fixed prefix, not
                // from the caller's source assembly. Any value outside the listed cases throws.
                case XmlCommonInfoFile.BinaryTags: return GetXmlEmbeddedResource($"{_binaryProjectManifestPrefix}.binary_tags.xml", Assembly.GetExecutingAssembly());
                default:
                    throw new System.Exception("Not implemented case");
            }
        }

        private Stream GetXmlEmbeddedResource(string fileName, Assembly assembly)
        {
            return EmbededResourceUtil.GetStream(fileName, assembly);
        }

        public Stream ProvideDeviceFileStream()
        {
            if (_parsedModelStream != null)
                return new MemoryStream(_parsedModelStream.ToArray());
            // The resource name is the device definitions prefix, a dot, and the name given to
            // SetDeviceName.
            return GetXmlEmbeddedResource($"{_deviceDefinitionsProjectManifextPrefix}.{_deviceFileName}", _sourceAssembly);
        }

        public void SetDeviceName(string fileName)
        {
            _deviceFileName = fileName;
        }

        public void SetParsedModelStream(MemoryStream stream)
        {
            _parsedModelStream = stream;
        }

        public void SetFilesPath(string xmlProjectManifestPrefix, string deviceDefinitionsProjectManifextPrefix, Assembly sourceAssembly)
        {
            _sourceAssembly = sourceAssembly;
            _xmlProjectManifestPrefix = xmlProjectManifestPrefix;
            _binaryProjectManifestPrefix = "Epos.Binary.Layout.BinaryTags.Files";
            _deviceDefinitionsProjectManifextPrefix = deviceDefinitionsProjectManifextPrefix;
        }
    }
}
