using System;
using System.Collections.Generic;
using System.Linq;
using lanleLor.Ip.Interfaces;

namespace lanleLor.Ip.IPDiscoverers
{
    /// <summary>Every device type of the IP module is searched for.</summary>
    public class SupportedDevicesManager : ISupportedDevicesManager
    {
        public IEnumerable<DeviceType> GetSupportedDeviceTypes()
        {
            return Enum.GetValues(typeof(DeviceType)).Cast<DeviceType>();
        }
    }
}
