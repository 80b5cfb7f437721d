using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Communication;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Firmware.Firmwares;
using lanleLor.Utils;
using Newtonsoft.Json;

namespace lanleLor.Ip.Devices
{
    internal class MlcDevice : IpDevice
    {
        public override void Initialize(string response)
        {
            RawData = new RawData { Data = response};
            // The split keeps empty lines, so the indices count every line of the raw response.
            var responseLines = response.Split(new[]{"\n"}, StringSplitOptions.None);
            DeviceName = responseLines[2].Replace("DeviceName=", string.Empty).Trim();
            IPAddress = ParseIPAddress(responseLines[3]);
            MAC = ParseMACAddress(responseLines[7]);
        }

        public MlcDevice(IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceTypeRendered = "DRAVEVIO MLC";
            BusState = BusState.Na;
            ProgrammingMode = ProgrammingMode.NotAvailable;
        }

        public override void OpenWebSite()
        {
            System.Diagnostics.Process.Start($"https://{IPAddress}");
        }
    }
}
