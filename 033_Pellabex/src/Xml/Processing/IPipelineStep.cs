/*
 * One step of the device description pipeline. Process takes the description and returns it,
 * StepExceptions collects the problems found, and CanContinue reports whether processing can go
 * on.
 */
using System.Collections.Generic;
using Pellabex.Models;

namespace Pellabex.Xml.Processing
{
    public interface IPipelineStep
    {
        bool CanContinue { get; }

        IEnumerable<PipelineStepException> StepExceptions { get; }

        DeviceDescription Process(DeviceDescription deviceDescription);
    }

	/// <summary>
	/// Problem categories. For functions, channels, parameters, devices, pairings and datapoint
	/// types there is a file, a format and an id variant, and the rest cover serialization, the
	/// device file, dependencies, inputs and outputs.
	/// </summary>
	public enum PipelineStepExceptionType
	{
		SerializationDeviceFileException,
		InncorectDeviceFileException,
		ParseDependencyObjectException,
		IncorrectDependencyException,
		IncorrectFunctionsFileException,
		IncorrectFunctionFormatException,
		IncorrectFunctionIdException,
		IncorrectChannelFileException,
		IncorrectChannelFormatException,
		IncorrectChannelIdException,
		IncorrectParameterFileException,
		IncorrectParameterFormatException,
		IncorrectParameterIdException,
		IncorrectDevicesFileException,
		IncorrectDeviceFormatException,
		IncorrectDeviceIdException,
		IncorrectPairingsFileException,
		IncorrectPairingFormatException,
		IncorrectPairingIdException,
		IncorrectDatapointTypesFileException,
		IncorrectDatapointTypeFormatException,
		IncorrectDatapointTypeIdException,
		IncorrectDependencyIdException,
		IncorrectInputIdIdException,
		IncorrectInputTypeFormatException,
		IncorrectOutputIdIdException,
		IncorrectOutputTypeFormatException,
	}
}
