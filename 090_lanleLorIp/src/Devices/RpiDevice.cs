/*
 * Describes a device built on NullDeviceCommunication whose pipe-separated response supplies its
 * name and address; its web page opens over HTTP on port 8000.
 */
using System;
using System.Diagnostics;
using System.Net;
using lanleLor.Ip.Communication;

namespace lanleLor.Ip.Devices
{
    public class RpiDevice : IpDevice
    {
        public RpiDevice() :
            base(new NullDeviceCommunication())
        {
            DeviceType = DeviceType.Rpi;
            DeviceName = "RPI";
            ProgrammingMode = ProgrammingMode.NotAvailable;
        }
        public override void Initialize(string response)
        {
            RawData = new RawData
                      {
                          Data = response
                      };
            var responseLines = response.Split('|');
            DeviceName = responseLines[1];
            var connectionData = responseLines[2].Split(',');
            IPAddress = IPAddress.Parse(connectionData[2]);
        }


        public override void OpenWebSite()
        {
            Process.Start($"http://{IPAddress}:8000");
        }
    }

}
