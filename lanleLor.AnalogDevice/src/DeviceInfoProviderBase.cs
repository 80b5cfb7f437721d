using lanleLor.Base;

namespace lanleLor.AnalogDevice
{
    /// <summary>Builds the description (DeviceInfo) of an analog device extension from its device type and name.</summary>
    public abstract class DeviceInfoProviderBase
    {
        protected DeviceInfoProviderBase(ushort deviceType, string deviceName)
        {
            DeviceType = deviceType;
            DeviceName = deviceName;
            DeviceInfo = new DeviceInfo { Properties = new DeviceInfoProperty[0], DeviceType = deviceType, DeviceName = deviceName };
        }

        protected DeviceInfo DeviceInfo { get; }
        protected ushort DeviceType { get; }
        protected string DeviceName { get; }

        public DeviceInfo ProvideDeviceInfo() => GetDeviceInfo();

        protected abstract DeviceInfo GetDeviceInfo();
    }
}
