/*
 * Shared base for devices whose bus state and programming mode are unavailable; it reads name,
 * address and MAC from fixed lines of the discovery response and opens the web page over HTTP.
 */
using System;
using System.Diagnostics;
using lanleLor.Ip.Communication;
using lanleLor.Base.Interfaces;

namespace lanleLor.Ip.Devices
{
    public abstract class QasDeviceBase : IpDevice
    {
        protected QasDeviceBase(IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, networkInterfacesInformationProvider)
        {
            BusState = BusState.Na;
            ProgrammingMode = ProgrammingMode.NotAvailable;
        }

        public override void Initialize(string response)
        {
            RawData = new RawData { Data = response };
            // No lines are filtered, so the address at index 4 and the MAC at index 8 count every
            // line, including empty ones.
            var responseLines = response.Split(new[] { "\n" }, StringSplitOptions.None);
            DeviceName = responseLines[2].Replace("DeviceName=", string.Empty).Trim();
            IPAddress = ParseIPAddress(responseLines[4]);
            MAC = ParseMACAddress(responseLines[8]);
        }

        public override void OpenWebSite()
        {
            Process.Start($"http://{IPAddress}");
        }
    }
}
