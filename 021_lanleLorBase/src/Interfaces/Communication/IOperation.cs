/*
 * Describes an operation bound to a device property that runs through an IDeviceAccess for one
 * channel.
 */
using System.Collections.Generic;
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Base.Interfaces.Communication
{
	public interface IOperation
	{
		DeviceInfo DeviceInfo { get; }
		DeviceInfoProperty DeviceInfoProperty { get; }
		object Value { get; }
		/// <summary>
		/// Returns a sequence, so one call may yield results for several properties or channels.
		/// </summary>
		IEnumerable<IOperationResult> Execute(IDeviceAccess deviceAccess, int channel, double timerRates);
		string Name { get; }
		string UserFriendlyName { get; set; }
	}
}
