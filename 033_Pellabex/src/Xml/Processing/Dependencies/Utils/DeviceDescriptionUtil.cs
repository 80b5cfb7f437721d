/*
 * Finds the dependency of a parameter, input or output of one channel in a parsed
 * DeviceDescription. GetFunction finds the channel by its hex Index and yields its Function. The
 * three lookups then find the item by the Handle that ReadParametersInfoStep or
 * ReadPairingsInfoStep attached, and resolve its dependency index against that function's
 * Dependencies. A missing channel, handle or dependency throws InvalidOperationException from
 * First instead of yielding null.
 */
using System.Linq;
using Pellabex.Models;

namespace Pellabex.Xml.Processing.Dependencies.Utils
{
	public static class DeviceDescriptionUtil
	{
		public static Function GetFunction(DeviceDescription deviceDescription, ushort channelIndex)
		{
			// Channel indices are stored as hex strings. Convert.ToUInt16 with base 16 accepts
			// "0x1A" and "1A" alike, and both give 26 for the comparison with channelIndex.
			return deviceDescription.Channels.First(x => System.Convert.ToUInt16(x.Index, 16) == channelIndex).Function;
		}

		public static Dependency GetParameterDependency(DeviceDescription deviceDescription, ushort channelIndex, string parameterHandle)
		{
			var function = GetFunction(deviceDescription, channelIndex);

			var parameter = function.Parameters.All().First(x => x.ParameterInfo.Handle == parameterHandle);
			// The cast yields null when the parameter type does not implement IDependencyIndex,
			// and reading DependencyIndex then throws NullReferenceException.
			var dependencyIndex = (parameter as IDependencyIndex).DependencyIndex;

			return function.Dependencies.First(x => x.Index == dependencyIndex);
		}

		public static Dependency GetInputDependency(DeviceDescription deviceDescription, ushort channelIndex,
			string inputHandle)
		{
			var function = GetFunction(deviceDescription, channelIndex);

			var input = function.Inputs.First(x => x.PairingInfo.Handle == inputHandle);

			// Only the exact string "0xFFFF" returns null. The comparison is ordinal, so "0xffff"
			// goes on to the lookup.
			return input.DependencyIndex == "0xFFFF" ? null : function.Dependencies.First(x => x.Index == input.DependencyIndex);
		}

		public static Dependency GetOutputDependency(DeviceDescription deviceDescription, ushort channelIndex,
			string outputHandle)
		{
			var function = GetFunction(deviceDescription, channelIndex);

			var output = function.Outputs.First(x => x.PairingInfo.Handle == outputHandle);
			return output.DependencyIndex == "0xFFFF" ? null : function.Dependencies.First(x => x.Index == output.DependencyIndex);
		}
	}
}
