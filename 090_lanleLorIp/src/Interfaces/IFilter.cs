using System.Collections.Generic;

namespace lanleLor.Ip.Interfaces
{
    /// <summary>Which device types the device list offers, and which one is selected (null: all).</summary>
    public interface IFilter
    {
        IEnumerable<DeviceType> SupportedDeviceTypes { get; }
        DeviceType? SelectedDeviceType { get; set; }

        bool CheckIfDeviceShouldBeDisplayed(IIPDevice device);
    }
}
