using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Communication
{
    /// <summary>
    /// Holds the device access (bus or simulation) the communication currently goes through.
    /// </summary>
    public class Communication : ICommunication
    {
        public Communication(IDeviceAccess deviceAccess)
        {
            DeviceAccess = deviceAccess;
        }

        public IDeviceAccess DeviceAccess { get; set; }

        public bool SimulationEnabled => DeviceAccess is SimulatedDeviceAccess;
    }
}
