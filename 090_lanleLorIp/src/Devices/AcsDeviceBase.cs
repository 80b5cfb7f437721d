/*
 * Shared base for devices of a given type with bus state and programming mode unavailable; it
 * parses name, address and MAC from fixed response lines and opens the web page over HTTP.
 */
using System;
using System.Diagnostics;
using System.Linq;
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Communication;

namespace lanleLor.Ip.Devices
{
    public abstract class AcsDeviceBase : IpDevice
    {
        protected AcsDeviceBase(DeviceType deviceType, IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = deviceType;
            BusState = BusState.Na;
            ProgrammingMode = ProgrammingMode.NotAvailable;
        }

        public override void Initialize(string response)
        {
            RawData = new RawData { Data = response};
            // Except is a set operation, so besides removing "\r" and empty lines it also
            // collapses duplicate lines, which shifts the indices 2, 3 and 7 used below.
            var responseLines = response.Split(new[]{"\n"}, StringSplitOptions.None).Except(new[] {"\r",""}).ToArray();
            DeviceName = responseLines[2].Replace("DeviceName=", string.Empty).Trim();
            IPAddress = ParseIPAddress(responseLines[3]);
            MAC = ParseMACAddress(responseLines[7]);
        }

        public override void OpenWebSite()
        {
            Process.Start($"http://{IPAddress}");
        }
    }
}
