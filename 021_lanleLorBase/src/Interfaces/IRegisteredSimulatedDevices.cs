/*
 * Registers simulated devices from loaded extensions and exposes them, their groups, and a lookup
 * by address.
 */
using System.Collections.Generic;

namespace lanleLor.Base.Interfaces
{
	public interface IRegisteredSimulatedDevices
	{
		void RegisterSimulatedDevices(IEnumerable<IExtension> loadedExtensions);
		IEnumerable<SimulatedDevice> AvailableDevices { get; }
		IEnumerable<SimulatedDevicesGroup> SimulatedDevicesGroups { get; }

		bool TryGetValue(string address, out SimulatedDevice device);
	}
}
