/*
 * Fakes discovery for GUI testing without touching the network. Search() builds five devices from
 * canned reply strings, names each one after its rendered type and raises IpDeviceDiscoveredEvent
 * for them one at a time with short pauses. Search(params IPAddress[]) only raises
 * DiscoveryCompleted, and the remaining search methods and settings do nothing.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using lanleLor.Base.Network;
using lanleLor.Ip.Devices;
using lanleLor.Ip.Interfaces;
using lanleLor.Utils;

namespace lanleLor.Ip.IPDiscoverers
{
    public class GuiTestIpDiscoverer
    {
        /// <summary>
        /// Canned replies in the devices' line format: lines are separated by CRLF, and DHCP, IP,
        /// subnet and gateway share one tab-separated line. IPS/S and IPR/S replies start with
        /// FWU_INFO.
        /// </summary>
        public const string IpsResponse = "FWU_INFO\r\nDRAVEVIO IPS/S 2.1.0117\r\nMacAddr=00:0C:DE:04:50:A7\r\nDHCP=0\tIpAddr=10.3.101.88\tSubnet=255.255.255.0\tGateway=10.3.101.1\r\nBaseT=100 MBit/s\r\nSerNum=00:02:A7:04:FF:50\r\nProjectID=0\r\n\r\nPA=0x1115\r\nECU 9.0v3.0\r\nProgMode=OFF\r\nBusState=OK\r\nFtLSM=Loaded";
        /// <summary>
        /// IprsResponse1 differs from this reply only in its MAC and IP fields.
        /// </summary>
        public const string IprsResponse0 = "FWU_INFO\r\nDRAVEVIO IPR/S 2.1.0117\r\nMacAddr=00:0C:DE:04:50:A7\r\nDHCP=0\tIpAddr=10.3.101.88\tSubnet=255.255.255.0\tGateway=10.3.101.1\r\nBaseT=100 MBit/s\r\nSerNum=00:02:A7:04:FF:50\r\nProjectID=0\r\nRoutingMC=224.0.23.12\r\nPA=0x1115\r\nECU 9.0v3.0\r\nProgMode=OFF\r\nBusState=OK\r\nFtLSM=Loaded";
        public const string IprsResponse1 = "FWU_INFO\r\nDRAVEVIO IPR/S 2.1.0117\r\nMacAddr=00:0C:DE:04:50:C7\r\nDHCP=0\tIpAddr=10.3.101.90\tSubnet=255.255.255.0\tGateway=10.3.101.1\r\nBaseT=100 MBit/s\r\nSerNum=00:02:A7:04:FF:50\r\nProjectID=0\r\nRoutingMC=224.0.23.12\r\nPA=0x1115\r\nECU 9.0v3.0\r\nProgMode=OFF\r\nBusState=OK\r\nFtLSM=Loaded";
        public const string Iprs3Response0 = "FWU_INFO\r\nDRAVEVIO IPR/S 3.0.000\r\nMacAddr=00:0C:DE:04:50:C7\r\nDHCP=0\tIpAddr=127.0.0.1\tSubnet=255.255.255.0\tGateway=10.3.101.1\r\nBaseT=100 MBit/s\r\nSerNum=00:02:A7:04:FF:50\r\nProjectID=0\r\nRoutingMC=224.0.23.12\r\nPA=0x1116\r\nECU 9.0v3.0\r\nProgMode=OFF\r\nBusState=OK\r\nFtLSM=Loaded";
        /// <summary>
        /// IG/S, TGS and GM/A replies start with DISCOVERY_SEARCH_RESPONSE instead, which is the
        /// response text IgsDiscoverer and GmaDiscoverer expect.
        /// </summary>
        public const string IgsResponse = "DISCOVERY_SEARCH_RESPONSE\r\nDRAVEVIO EIB/IP Gateway IG/S 1.1 (v1.5.6)\r\nState=Normal\r\nAppLSM=Loaded, FtLSM=Loaded, ParLSM=Loaded\r\nIpAddr=172.24.240.11\r\nSubnet=255.255.0.0\r\nGateway=172.24.224.9\r\nSerNum=00:02:05:00:ff:01\r\nMacAddr=00:0c:de:00:01:05\r\nBaseT=10 MBit/s\r\nPA=0x1100\r\nBusState=OK\r\nECU DevType=0xa003, AppVersion=1.0\r\nProject ID=0\r\nRouting= Multicasts on addr 239.192.39.238\r\nBuild=R1.00.0232.0000 \r\nBuilddate=25.08.2006";
        public const string TgsResponse = "DISCOVERY_SEARCH_RESPONSE\r\nTGS 3.2 (v0.1.28)\r\nIpAddr=172.24.240.25\r\nSubnet=255.255.0.0\r\nGateway=172.24.224.9\r\nSerNum=00-02-a0-df-89-91\r\nMacAddr=00:0c:de:df:91:a0\r\nBaseT=100 MBit/s\r\nFirmware=6/1/1.1\r\nBuildnumber:R1.00.0158.0000 \r\nPA 1.1.132\r\nDeviceName=TG/S";
        public const string GmaResponse = "DISCOVERY_SEARCH_RESPONSE\r\n        GM/A 8.1\r\n        DeviceName=\r\n        IpAddr=10.3.54.22\r\n        Subnet=255.255.252.0\r\n        Gateway=10.3.52.1\r\n        SerNum=\r\n        MacAddr=00:0c:de:00:01:7b\r\n        Firmware=\r\n        Buildnumber:1.0.283.30044\r\n        PA 15.15.255\r\n        ECUAppState=error";

        /// <summary>
        /// Reports a fixed set of test devices via events
        /// </summary>
        public void Search()
        {
            // Devices are built with a null communication object, so they hold only the data
            // Initialize parses from the canned reply. The name is then copied from the rendered
            // type text.
            IpssDeviceBase ipDevice1 = new Ipss21Device(null, new NetworkInterfacesInformationProvider());
            ipDevice1.Initialize(IpsResponse);
            ipDevice1.DeviceName = ipDevice1.DeviceTypeRendered;

            IpssDeviceBase iprsDevice1 = new Iprs21Device(null, new NetworkInterfacesInformationProvider());
            iprsDevice1.Initialize(IprsResponse0);
            iprsDevice1.DeviceName = iprsDevice1.DeviceTypeRendered;

            IgsDevice igsDevice = new IgsDevice(null, new NetworkInterfacesInformationProvider());
            igsDevice.Initialize(IgsResponse);
            igsDevice.DeviceName = igsDevice.DeviceTypeRendered;

            TgsDevice tgsDevice = new TgsDevice(null, new NetworkInterfacesInformationProvider());
            tgsDevice.Initialize(TgsResponse);
            tgsDevice.DeviceName = tgsDevice.DeviceTypeRendered;

            // Iprs311Device gets null for its communication, operations factory, device access and
            // unicast group manager; only the network-interface provider is real.
            Iprs311Device iprs3Device = new Iprs311Device(null, null, null, null, new NetworkInterfacesInformationProvider());
            iprs3Device.Initialize(Iprs3Response0);
            iprs3Device.DeviceName = iprs3Device.DeviceTypeRendered;

            // Six 150 ms sleeps block the caller for about 900 ms in total and space the events
            // out. Search() never raises DiscoveryCompleted.
            Thread.Sleep(150);
            IpDeviceDiscoveredEvent(this, new IpDeviceDiscoveredEventArgs(ipDevice1));
            Thread.Sleep(150);
            IpDeviceDiscoveredEvent(this, new IpDeviceDiscoveredEventArgs(iprsDevice1));
            Thread.Sleep(150);
            IpDeviceDiscoveredEvent(this, new IpDeviceDiscoveredEventArgs(igsDevice));
            Thread.Sleep(150);
            IpDeviceDiscoveredEvent(this, new IpDeviceDiscoveredEventArgs(tgsDevice));
            Thread.Sleep(150);
            IpDeviceDiscoveredEvent(this, new IpDeviceDiscoveredEventArgs(iprs3Device));
            Thread.Sleep(150);
        }

        /// <summary>
        /// Both events start with an empty handler, so they can be raised without a null check even
        /// when nobody has subscribed.
        /// </summary>
        public event EventHandler<IpDeviceDiscoveredEventArgs> IpDeviceDiscoveredEvent = (a, b) => { };
        public event EventHandler DiscoveryCompleted = (a, b) => { };

        public void Search(params IPAddress[] ipAddress)
        {
            // Reports completion immediately, whatever addresses are passed, and raises no device
            // event.
            DiscoveryCompleted(this, EventArgs.Empty);
        }

        public void SearchAsync()
        {
        }

        /// <summary>
        /// Plain settable properties that nothing in this class reads.
        /// </summary>
        public IEnumerable<IIPDevice> DiscoveredDevices { get; set; }
        public bool SearchInParallelOverNetworkInterfaces { get; set; }
        public bool SearchInParallelForAllDeviceTypes { get; set; }
        public int WaitingTimeAfterSendingDiscoverRequest { get; set; }

        public Action<IIPDevice> ActionOnIpDeviceDiscovery { get; set; }

        /// <summary>
        /// The type-specific searches report nothing and raise no event.
        /// </summary>
        public void Search(DeviceType deviceType)
        {
        }

        public void Search(DeviceType deviceType, MACAddress macAddress)
        {
        }
    }
}
