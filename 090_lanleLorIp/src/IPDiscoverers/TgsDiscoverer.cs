using lanleLor.Ip.Communication;
using lanleLor.Ip.Devices;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Interfaces;
using lanleLor.Utils.Pool;
using System.Net;
using lanleLor.Base.Interfaces;

namespace lanleLor.Ip.IPDiscoverers
{
	/// <summary>
	/// Class that contains the fields and methods specific for TGS finder
	/// </summary>
	internal class TgsDiscoverer : SpecificIpDiscovererBase
	{
		/// <summary>
		/// Creates new instance o the class
		/// </summary>
		/// <param name="udpClientManager">instance of udp client</param>
		/// <param name="firmwareProvider">firmware provider</param>
		/// <param name="deviceComunication"></param>
		/// <param name="networkInterfacesInformationProvider"></param>
		internal TgsDiscoverer(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager, IFirmwareProvider firmwareProvider, IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
			: base(udpClientManager, firmwareProvider, deviceComunication, networkInterfacesInformationProvider)
		{
			DeviceType = DeviceType.Tgs;
			DiscoveryDestinationPort = 1900;
			DiscoveryString = "DISCOVERY_SEARCH_REQUEST\r\n\r\n";
			DiscoveryResponse = "DISCOVERY_SEARCH_RESPONSE\r\nTGS";
			InitializeDiscoveryBytes();
		}

		/// <summary>
		/// Returns new instance of device
		/// </summary>
		/// <returns>instance of concrete device</returns>
		public override IpDevice GetNewDeviceInstance()
		{
            return new TgsDevice(DeviceCommunication, NetworkInterfacesInformationProvider);
		}

		public override bool InitialAccept(string response)
		{
			return response.Contains("TGS");
		}
	}
}
