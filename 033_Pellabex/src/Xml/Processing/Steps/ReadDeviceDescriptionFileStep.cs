/*
 * Builds the DeviceDescription by XML-deserializing the provider's device file stream into a
 * Description root and returning its DeviceDescription. On success CanContinue is set true. Any
 * exception is recorded as a serialization failure, clears CanContinue and yields null.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Pellabex.Models;
using Pellabex.Utils;

namespace Pellabex.Xml.Processing.Steps
{
	public class ReadDeviceDescriptionFileStep : PipelineStepBase
	{
		public ReadDeviceDescriptionFileStep(IXmlFileStreamProvider xmlInfoProvider) : base(xmlInfoProvider) 
		{
		}

		public override DeviceDescription Process(DeviceDescription deviceDescription)
		{
			var stream = _xmlInfoProvider.ProvideDeviceFileStream();
			try
			{
				var desc = DeserializeDeviceDescriptionFromFile(stream);
				CanContinue = true;
				return desc;
			}
			catch (Exception e)
			{
				CanContinue = false;
				_exceptions.Add(new PipelineStepException(PipelineStepExceptionType.SerializationDeviceFileException, e));
				return null;
			}
		}

		private DeviceDescription DeserializeDeviceDescriptionFromFile(Stream deviceFileStream)
		{

			// Disposing the StreamReader also closes the provided stream.
			using (var sr = new StreamReader(deviceFileStream))
			{
				var serializer = new XmlSerializer(typeof(Description));
				var desc = (Description)serializer.Deserialize(sr);
				return desc.DeviceDescription;
			}

		}
	}
}
