using System.Collections.Generic;
using System.Linq;
using lanleLor.Base;
using lanleLor.Base.Interfaces;

namespace lanleLor.GUI
{
    /// <summary>
    /// The simulated devices that the loaded extensions offer, by address; the simulation mode
    /// connects to them instead of a bus device.
    /// </summary>
    public class RegisteredSimulatedDevices : IRegisteredSimulatedDevices
    {
        private readonly Dictionary<string, SimulatedDevice> _devices = new Dictionary<string, SimulatedDevice>();

        public void RegisterSimulatedDevices(IEnumerable<IExtension> loadedExtensions)
        {
            foreach (var extension in loadedExtensions)
            {
                extension.InitializeSimulationMode();
                var device = extension.SimulatedDevice;
                if (device == null)
                    continue;
                if (string.IsNullOrEmpty(device.Address))
                    device.Address = extension.DeviceInfo.DeviceName;
                if (string.IsNullOrEmpty(device.Group))
                    device.Group = extension.GetProductRange(BrandingMode.Both);
                _devices[device.Address] = device;
            }
        }

        public IEnumerable<SimulatedDevice> AvailableDevices => _devices.Values;

        public IEnumerable<SimulatedDevicesGroup> SimulatedDevicesGroups =>
            _devices.Values.GroupBy(d => d.Group ?? string.Empty).Select(g => new SimulatedDevicesGroup(g.Key, g));

        public bool TryGetValue(string address, out SimulatedDevice device) => _devices.TryGetValue(address ?? string.Empty, out device);
    }
}
