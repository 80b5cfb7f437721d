/*
 * Loads and saves the configured Controller for an Installation, reports whether it has CYTEZA,
 * Modbus or Zigbee devices, and returns the controller's bus device.
 */
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.Services.Controllers
{
    public interface IControllerManager
    {
        Controller ConfiguredController { get; set; }
        bool AreCytezaDevicesPresent(Installation installation);
        bool AreModbusDevicesPresent(Installation installation);
        bool AreZigbeeDevicesPresent(Installation installation);
        BusDevice GetControllerDevice();
        Controller Load(Installation installation, bool replaceControllerType);
        void Save(Controller controller);
    }
}
