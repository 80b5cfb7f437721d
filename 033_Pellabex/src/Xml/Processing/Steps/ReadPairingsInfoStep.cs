/*
 * Attaches PairingInfo to every input, output and scene stored datapoint of every function by
 * matching PairingId against the provider's pairing list. DeviceDescriptionUtil uses the Handle
 * values set here to find inputs and outputs. Provider or traversal exceptions clear CanContinue
 * and return null. Each unmatched item only adds an IncorrectPairingIdException, so one run can
 * record several without stopping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pellabex.Models.Info;
using Pellabex.Models;
using Pellabex.Utils;

namespace Pellabex.Xml.Processing.Steps
{
	public class ReadPairingsInfoStep : PipelineStepBase
	{
		private readonly IExternalDataProvider _externalDataProvider;

		public ReadPairingsInfoStep(IXmlFileStreamProvider xmlInfoProvider, IExternalDataProvider externalDataProvider) : base(xmlInfoProvider)
		{
			_externalDataProvider = externalDataProvider;
		}

		public override DeviceDescription Process(DeviceDescription deviceDescription)
		{
			CanContinue = true;
			try
			{
				var pairingInfos = _externalDataProvider.ProvidePairingInfos();
				ReadPairingData(deviceDescription, pairingInfos);
				return deviceDescription;
			}
			catch (Exception e)
			{
				_exceptions.Add(new PipelineStepException(PipelineStepExceptionType.IncorrectPairingsFileException, e));
				CanContinue = false;
				return null;

			}
		}

		private void ReadPairingData(DeviceDescription deviceDescription, IEnumerable<PairingInfo> pairingInfos)
		{
			// SelectMany flattens the inputs of all functions into one sequence. Each input is
			// matched on its own, so several items may end up sharing one PairingInfo object.
			foreach (var input in deviceDescription.Functions.SelectMany(x => x.Inputs))
			{

				var pairingData = pairingInfos.FirstOrDefault(x => x.Id == input.PairingId);
				if (pairingData != null)
				{
					input.PairingInfo = pairingData;
				}
				else
				{
					_exceptions.Add(new PipelineStepException(PipelineStepExceptionType.IncorrectPairingIdException));
				}
			}
			foreach (var output in deviceDescription.Functions.SelectMany(x => x.Outputs))
			{
				var pairingData = pairingInfos.FirstOrDefault(x => x.Id == output.PairingId);
				if (pairingData != null)
				{
					output.PairingInfo = pairingData;
				}
				else
				{
					_exceptions.Add(new PipelineStepException(PipelineStepExceptionType.IncorrectPairingIdException));
				}
			}
			// Each scene contributes its StoredDatapoint. A null StoredDatapoint throws when
			// PairingId is read, which ends in the catch in Process.
			foreach (var storedDatapoint in deviceDescription.Functions.SelectMany(x => x.Scenes)
				.Select(x => x.StoredDatapoint))
			{
				var pairingData = pairingInfos.FirstOrDefault(x => x.Id == storedDatapoint.PairingId);
				if (pairingData != null)
				{
					storedDatapoint.PairingInfo = pairingData;
				}
				else
				{
					_exceptions.Add(new PipelineStepException(PipelineStepExceptionType.IncorrectPairingIdException));
				}
			}
		}
	}
}
