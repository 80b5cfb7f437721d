/*
 * Returns the SupportedDevices entries as an enumerable sequence.
 */
using System.Collections.Generic;

namespace lanleLor.Base.Interfaces
{
	public interface ISupportedDevicesContainer
	{
		IEnumerable<SupportedDevices> GetSupportedDevices();
	}
}
