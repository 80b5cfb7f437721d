using System.Collections.Generic;
using System.Linq;
using lanleLor.Ip.Interfaces;

namespace lanleLor.Ip.ViewModels
{
    /// <summary>The device list shows the supported device types, all of them or the one selected.</summary>
    public class Filter : IFilter
    {
        private readonly ISupportedDevicesManager _supportedDevicesManager;

        public Filter(ISupportedDevicesManager supportedDevicesManager)
        {
            _supportedDevicesManager = supportedDevicesManager;
        }

        public IEnumerable<DeviceType> SupportedDeviceTypes => _supportedDevicesManager.GetSupportedDeviceTypes();

        public DeviceType? SelectedDeviceType { get; set; }

        public bool CheckIfDeviceShouldBeDisplayed(IIPDevice device)
        {
            return SupportedDeviceTypes.Contains(device.DeviceType) && (SelectedDeviceType == null || device.DeviceType == SelectedDeviceType);
        }
    }
}
