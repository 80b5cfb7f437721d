using lanleLor.Ip.Communication;
using lanleLor.Ip.Devices;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Interfaces;
using lanleLor.Utils.Pool;
using System.Net;
using lanleLor.Base.Interfaces;

namespace lanleLor.Ip.IPDiscoverers
{
	internal class Iprs21Discoverer : SpecificIpDiscovererBase
	{
		/// <summary>
		/// Creates new instance of the class
		/// </summary>
		/// <param name="udpClientManager">instance of udp client</param>
		/// <param name="firmwareProvider">firmware provider</param>
		/// <param name="deviceComunication"></param>
		/// <param name="networkInterfacesInformationProvider"></param>
		internal Iprs21Discoverer(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager, IFirmwareProvider firmwareProvider, IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
			: base(udpClientManager, firmwareProvider, deviceComunication, networkInterfacesInformationProvider)
		{
			DiscoveryDestinationPort = 19000;
			DiscoveryString = "FWU_SEARCH\r\n\r\n";
			DiscoveryResponse = "FWU_INFO";
			DeviceType = DeviceType.Iprs21;
			InitializeDiscoveryBytes();
		}

		/// <summary>
		/// Returns new instance of device
		/// </summary>
		/// <returns>instance of concrete device</returns>
		public override IpDevice GetNewDeviceInstance()
		{
			return new Iprs21Device(DeviceCommunication, NetworkInterfacesInformationProvider);
		}

		public override bool InitialAccept(string line)
		{
			return line.Contains("IPR/S 2.1") || line.Contains("Bootloader IPR");
		}
	}
}
