/*
 * Attaches the DeviceInfo whose Id equals the description's Id, taken from the external data
 * provider. An exception clears CanContinue and returns null. A missing match only records an
 * IncorrectDeviceIdException and leaves CanContinue true, so the pipeline goes on without
 * DeviceInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pellabex.Models;
using Pellabex.Models.Info;
using Pellabex.Utils;

namespace Pellabex.Xml.Processing.Steps
{
	public class ReadDeviceInfoStep : PipelineStepBase
	{
		private readonly IExternalDataProvider _externalDataProvider;

		public ReadDeviceInfoStep(IXmlFileStreamProvider xmlInfoProvider, IExternalDataProvider externalDataProvider) : base(xmlInfoProvider)
		{
			_externalDataProvider = externalDataProvider;
		}

		public override DeviceDescription Process(DeviceDescription deviceDescription)
		{
			CanContinue = true;
			try
			{
				var deviceInfos = _externalDataProvider.ProvideDeviceInfos();
				ReadDeviceData(deviceDescription, deviceInfos);
				return deviceDescription;
			}
			catch (Exception e)
			{
				_exceptions.Add(new PipelineStepException(PipelineStepExceptionType.IncorrectDevicesFileException, e));
				CanContinue = false;
				return null;

			}
		}

		private void ReadDeviceData(DeviceDescription deviceDescription,
			IEnumerable<DeviceInfo> deviceInfos)
		{
			// If several entries share the Id, the first one wins.
			var deviceInfo = deviceInfos.FirstOrDefault(x => x.Id == deviceDescription.Id);
			if (deviceInfo != null)
			{
				deviceDescription.DeviceInfo = deviceInfo;
			}
			else
			{
				_exceptions.Add(new PipelineStepException(PipelineStepExceptionType.IncorrectDeviceIdException));
			}
		}
	}
}
