/*
 * Maps the DHCP digit in a device setting line to how the device gets its address, for the device
 * models that derive from this base.
 */
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Communication;
using System;
using System.Text.RegularExpressions;

namespace lanleLor.Ip.Devices
{
    public abstract class Ipxs21DeviceBase : IpssDeviceBase
    {
        protected Ipxs21DeviceBase(IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider) : base(deviceComunication, networkInterfacesInformationProvider)
        {
        }


        protected override IpAssignmentMethod ParseIpAssignmentMethod(string line)
        {
            try
            {
                // Captures one digit after "DHCP="; with no match the value is empty and ends as
                // unknown, and "DHCP=12" yields "1".
                var dhcpValue = Regex.Match(line, @"DHCP=(?<DhcpValue>\d)").Groups["DhcpValue"].Value;
                if (dhcpValue == "0")
                    return IpAssignmentMethod.Fixed;

                if (dhcpValue == "1")
                    return IpAssignmentMethod.AutoIpOrDHCPOption2;

                return IpAssignmentMethod.Unknwon;

            }
            catch (Exception)
            {
                // A null line makes Regex.Match throw, which ends here.
                return IpAssignmentMethod.Unknwon;
            }
        }
    }
}
