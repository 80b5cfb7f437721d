/*
 * Interfaces for loading the shared XML info files. IXmlFileStreamProvider hands out a stream for
 * each XmlCommonInfoFile kind or for the device file, and IExternalDataSerializer turns an
 * XmlReader over such a stream into info models. IExternalDataProvider then exposes the resulting
 * collections. SetFilesPath supplies the manifest prefixes and the assembly that the streams are
 * taken from, and SetDeviceName gives the device file name.
 */
using System.Collections.Generic;
using System.IO;
using Pellabex.Binary.Layout.BinaryTags.Models;
using Pellabex.Models.Info;
using System.Xml;

namespace Pellabex.Utils
{
    public interface IExternalDataProvider
    {
		IEnumerable<FunctionInfo> ProvideFunctionInfos();

		IEnumerable<ChannelInfo> ProvideChannelInfos();

		IEnumerable<ParameterInfo> ProvideParameterInfos();

		IEnumerable<DeviceInfo> ProvideDeviceInfos();

		IEnumerable<PairingInfo> ProvidePairingInfos();

		IEnumerable<DatapointTypeInfo> ProvideDatapointTypeInfos();

		BinaryTagsInfo ProvideBinaryTagInfo();
	}

    public interface IExternalDataSerializer
    {
        BinaryTagsInfo SerializeBinaryTagsInfo(XmlReader xmlReader);

        IEnumerable<FunctionInfo> SerializeFunctionInfo(XmlReader xmlReader);

        IEnumerable<ChannelInfo> SerializeChannelInfo(XmlReader xmlReader);

        IEnumerable<DatapointTypeInfo> SerializeDatapointTypeInfo(XmlReader xmlReader);

        IEnumerable<DeviceInfo> SerializeDeviceInfo(XmlReader xmlReader);

        IEnumerable<PairingInfo> SerializePairingInfo(XmlReader xmlReader);

        IEnumerable<ParameterInfo> SerializeParameterInfo(XmlReader xmlReader);

        IEnumerable<StateInfo> SerializeStateInfo(XmlReader xmlReader);
    }

	public interface IXmlFileStreamProvider
	{
		Stream ProvideCommonFileStream(XmlCommonInfoFile xmlInfoFile);

		void SetDeviceName(string fileName);

		void SetParsedModelStream(MemoryStream stream);

		Stream ProvideDeviceFileStream();

		void SetFilesPath(string xmlProjectManifestPrefix, string deviceDefinitionsProjectManifextPrefix, System.Reflection.Assembly assembly);
	}

	/// <summary>
	/// Has one member per common info file. BinaryTags is the only one the serializer returns as a
	/// single object rather than a sequence.
	/// </summary>
	public enum XmlCommonInfoFile
	{
		Functions,
		Channnels,
		BinaryTags,
		DatapointTypes,
		Devices,
		Pairings,
		Parameters,
		States
	}


	/// <summary>
	/// Source of a single stream, with no choice of file.
	/// </summary>
	public interface IInfoFileProvider
	{
		Stream Provide();
	}
}
