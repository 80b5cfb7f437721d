using System.Collections.Generic;

namespace lanleLor.Ip.Interfaces
{
    /// <summary>The device types the IP module searches for.</summary>
    public interface ISupportedDevicesManager
    {
        IEnumerable<DeviceType> GetSupportedDeviceTypes();
    }
}
