/*
 * Exposes SupportedDevices as a get-only List property.
 */
using System.Collections.Generic;
using lanleLor.Base;

namespace lanleLor.Base.Interfaces
{
	public interface ISupportedDevicesViewModel
	{
		List<SupportedDevices> SupportedDevices { get; }
	}
}
