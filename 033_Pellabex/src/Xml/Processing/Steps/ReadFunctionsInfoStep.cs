/*
 * Attaches a FunctionInfo to each function of the description by matching Ids against the
 * provider's function list. An exception from the provider or the loop clears CanContinue and
 * returns null. Each unmatched function only records an IncorrectFunctionIdException, and
 * processing continues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pellabex.Models;
using Pellabex.Models.Info;
using Pellabex.Utils;

namespace Pellabex.Xml.Processing.Steps
{
	public class ReadFunctionsInfoStep : PipelineStepBase
	{
		private readonly IExternalDataProvider _externalDataProvider;

		public ReadFunctionsInfoStep(IXmlFileStreamProvider xmlInfoProvider, IExternalDataProvider externalDataProvider) : base(xmlInfoProvider)
		{
			_externalDataProvider = externalDataProvider;
		}

		public override DeviceDescription Process(DeviceDescription deviceDescription)
		{
			CanContinue = true;
			try
			{
				var functionsData = _externalDataProvider.ProvideFunctionInfos();
				ReadFunctionData(deviceDescription, functionsData);
				return deviceDescription;
			}
			catch (Exception e)
			{
				_exceptions.Add(new PipelineStepException(PipelineStepExceptionType.IncorrectFunctionsFileException, e));
				CanContinue = false;
				return null;

			}
		}

		private void ReadFunctionData(DeviceDescription deviceDescription,
			IEnumerable<FunctionInfo> functionsInfo)
		{
			foreach (var function in deviceDescription.Functions)
			{
				// A linear search for each function. functionsInfo is enumerated again for every
				// function, and with duplicate Ids the first entry wins.
				var functionInfo = functionsInfo.FirstOrDefault(x => x.Id == function.Id);
				if (functionInfo != null)
				{
					function.FunctionInfo = functionInfo;
				}
				else
				{
					_exceptions.Add(new PipelineStepException(PipelineStepExceptionType.IncorrectFunctionIdException));
				}
			}
		}
	}
}
