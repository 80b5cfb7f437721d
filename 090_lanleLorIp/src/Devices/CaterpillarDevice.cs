/*
 * Describes a device built on NullDeviceCommunication, so it has no working channel, and its
 * Initialize ignores the response, so its address must be set elsewhere. Firmware status is not
 * applicable, equality depends on the IP address alone, and its web page opens over HTTPS.
 */
using System.ComponentModel;
using System.Diagnostics;
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Communication;
using lanleLor.Ip.Firmware;
using lanleLor.Utils;

namespace lanleLor.Ip.Devices
{
    public class CaterpillarDevice : IpDevice
    {
        public CaterpillarDevice(INetworkInterfacesInformationProvider networkInterfacesInformationProvider) : base(new NullDeviceCommunication(), networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Caterpillar;
            RawData = new RawData();
            DeviceTypeRendered = ReflectionUtils.ExtractAttributeFromEnumValue<DescriptionAttribute>(DeviceType).Description;
            ProgrammingMode = ProgrammingMode.NotAvailable;
            FirmwareStatus = FirmwareStatus.NotApplicable;
        }

        public override void Initialize(string response)
        {
        }

        /// <summary>
        /// Two instances with the same IP address are equal even if their name, MAC or type differ.
        /// </summary>
        public override bool Equals(IpDevice other)
        {
            if (ReferenceEquals(other, null))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return Equals(other.IPAddress, IPAddress);
        }

        public override void OpenWebSite()
        {
            Process.Start($"https://{IPAddress}");
        }
    }
}
