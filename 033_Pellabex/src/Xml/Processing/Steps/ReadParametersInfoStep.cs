/*
 * Attaches ParameterInfo to every parameter of the device and of its functions by matching Ids
 * against the provider's parameter list. The seven typed parameter collections are gathered into
 * one IParameter list, device-level first, and then matched one by one.
 * DeviceDescriptionUtil.GetParameterDependency searches the Handle set here. Provider or traversal
 * exceptions clear CanContinue and return null. Each unmatched parameter adds an
 * IncorrectParameterIdException, and processing goes on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pellabex.Models.Info;
using Pellabex.Models;
using Pellabex.Utils;

namespace Pellabex.Xml.Processing.Steps
{
	public class ReadParametersInfoStep : PipelineStepBase
	{
		private readonly IExternalDataProvider _externalDataProvider;

		public ReadParametersInfoStep(IXmlFileStreamProvider xmlInfoProvider, IExternalDataProvider externalDataProvider) : base(xmlInfoProvider)
		{
			_externalDataProvider = externalDataProvider;
		}

		public override DeviceDescription Process(DeviceDescription deviceDescription)
		{
			CanContinue = true;
			try
			{
				var parameterInfos = _externalDataProvider.ProvideParameterInfos();
				ReadParameterData(deviceDescription, parameterInfos);
				return deviceDescription;
			}
			catch (Exception e)
			{
				_exceptions.Add(new PipelineStepException(PipelineStepExceptionType.IncorrectParameterFileException, e));
				CanContinue = false;
				return null;

			}
		}

		private void ReadParameterData(DeviceDescription deviceDescription,
			IEnumerable<ParameterInfo> parameterInfos)
		{
			var parameterList = new List<IParameter>();

			var descriptionParameters = new List<IParameter>();

			// The ?. and ?? pair turns a missing device Parameters object, or a null list, into an
			// empty list. A device with no device-level parameters then adds nothing instead of
			// throwing.
			descriptionParameters.AddRange(deviceDescription.Parameters?.ParameterEnumLongs ??
			                               new List<ParameterEnumLong>());
			descriptionParameters.AddRange(deviceDescription.Parameters?.EnumParameters ?? new List<EnumParameter>());
			descriptionParameters.AddRange(deviceDescription.Parameters?.ParameterValueShorts ??
			                               new List<ParameterValueShort>());
			descriptionParameters.AddRange(deviceDescription.Parameters?.ParameterEnumBytes ??
			                               new List<ParameterEnumByte>());
			descriptionParameters.AddRange(deviceDescription.Parameters?.ParameterValueBytes ??
			                               new List<ParameterValueByte>());
			descriptionParameters.AddRange(deviceDescription.Parameters?.ParameterValueLongs ??
			                               new List<ParameterValueLong>());
			descriptionParameters.AddRange(deviceDescription.Parameters?.ParameterArrays ?? new List<ParameterArray>());

			// Function-level lists have no null guard. A function whose Parameters, or one of
			// these lists, is null throws, and the catch in Process records that as
			// IncorrectParameterFileException.
			var functionParameters = new List<IParameter>();
			functionParameters.AddRange(deviceDescription.Functions.SelectMany(x => x.Parameters.ParameterEnumLongs));
			functionParameters.AddRange(deviceDescription.Functions.SelectMany(x => x.Parameters.EnumParameters));
			functionParameters.AddRange(deviceDescription.Functions.SelectMany(x => x.Parameters.ParameterValueShorts));
			functionParameters.AddRange(deviceDescription.Functions.SelectMany(x => x.Parameters.ParameterEnumBytes));
			functionParameters.AddRange(deviceDescription.Functions.SelectMany(x => x.Parameters.ParameterValueBytes));
			functionParameters.AddRange(deviceDescription.Functions.SelectMany(x => x.Parameters.ParameterValueLongs));
			functionParameters.AddRange(deviceDescription.Functions.SelectMany(x => x.Parameters.ParameterArrays));
			parameterList.AddRange(descriptionParameters);
			parameterList.AddRange(functionParameters);

			// The order is device lists then function lists, type by type. It matters only for the
			// order in which missing-Id exceptions are recorded.
			foreach (var parameter in parameterList)
			{
				var parameterInfo = parameterInfos.FirstOrDefault(x => x.Id == parameter.Id);
				if (parameterInfo != null)
				{
					parameter.ParameterInfo = parameterInfo;
				}
				else
				{
					_exceptions.Add(new PipelineStepException(PipelineStepExceptionType.IncorrectParameterIdException));
				}
			}
		}
	}
}
