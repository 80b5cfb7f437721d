/*
 * Parses a discovery response into name, address, MAC and individual address, leaves the firmware
 * version empty and programming mode unavailable, and opens the web page over HTTP.
 */
using System;
using System.Diagnostics;
using System.Linq;
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Communication;
using lanleLor.Utils;

namespace lanleLor.Ip.Devices
{
    public class GmaDevice : IpDevice
    {
        private const string PaPreffix = "PA";

        public GmaDevice(IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Gma;
            DeviceTypeRendered = "DRAVEVIO GM/A 8.1";
        }

        public override void Initialize(string response)
        {
            RawData = new RawData { Data = response};
            // Lines are not filtered, so indices 2, 3 and 10 count every line and keep any
            // trailing "\r", which the Trim calls remove.
            var responseLines = response.Split(new []{"\n"}, StringSplitOptions.None);
            DeviceName = ParseDeviceName(responseLines[2]);
            IPAddress = ParseIPAddress(responseLines[3]);
            // The MAC line is searched for instead of read at a fixed index; when there is none,
            // MACAddress.DefaultAddress is used.
            var macLine = responseLines.FirstOrDefault(p => p.Contains(MacAddressPreffix));
            MAC = macLine != null ? ParseMACAddress(macLine) : MACAddress.DefaultAddress;
            FirmwareVersion = string.Empty;
            // Example: "PA1.1.5" becomes "1.1.5"; Replace removes every "PA" in the line, not only
            // the prefix.
            IndividualAddress = new IndividualAddress(responseLines[10].Replace(PaPreffix, String.Empty).Trim());
            ProgrammingMode = ProgrammingMode.NotAvailable;
        }

        public override void OpenWebSite()
        {
            Process.Start($"http://{IPAddress}");
        }

        private string ParseDeviceName(string value)
        {
            return value.Replace("DeviceName=", string.Empty).Trim();
        }
    }
}
