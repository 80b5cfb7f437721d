/*
 * Fills the inherited DeviceInfo from an embedded definition loaded with the CalbevioExtension type,
 * then sets one input channel, the constant device type and the name passed to the constructor,
 * and returns it.
 */
using lanleLor.AnalogDevice;
using lanleLor.Base;

namespace lanleLor.Calbevio
{
    public class CalbevioDeviceInfoProvider : DeviceInfoProviderBase
    {
        public CalbevioDeviceInfoProvider(ushort deviceType, string deviceName) : base(deviceType, deviceName)
        {
        }

        protected override DeviceInfo GetDeviceInfo()
        {
            const ushort deviceType = 41114;

            DeviceInfo.Append(DeviceInfoExtension.LoadDeviceInfo("lanleLor.Calbevio.Calbevio.knxml", typeof(CalbevioExtension)));
            DeviceInfo.NumberOfInputChannels = 1;
            DeviceInfo.DeviceType = deviceType;
            DeviceInfo.DeviceName = DeviceName;

            return DeviceInfo;
        }
    }
}
