using System;
using System.Text;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Interfaces;
using lanleLor.Utils.Pool;
using System.Net;
using lanleLor.Base.Logger;
using lanleLor.Ip.Devices;
using lanleLor.Ip.Communication;
using lanleLor.Base.Interfaces;

namespace lanleLor.Ip.IPDiscoverers
{
	/// <summary>
	/// Class that represents base of concrete finders
	/// </summary>
	public abstract class SpecificIpDiscovererBase : ISpecificIpDiscoverer
	{
		protected static readonly Logger Log = Logger.GetLogger();

		#region consts

		protected const int SleepAfterSendingDiscoverRequest = 3000;

		#endregion

		#region fields

		/// <summary>
		/// Pool of udp clients
		/// </summary>
		protected IResourcesPool<IPEndPoint, IUdpCustomClient> _udpClientManager;

		/// <summary>
		/// Firmware provider (xml)
		/// </summary>
		protected readonly IFirmwareProvider _firmwareProvider;

		protected IIPDeviceComunication DeviceCommunication;

		#endregion fields

		/// <summary>
		/// Returns the device instance represented by concrete finder
		/// </summary>
		/// <returns></returns>
		public abstract IpDevice GetNewDeviceInstance();
        protected INetworkInterfacesInformationProvider NetworkInterfacesInformationProvider { get; }

        #region Implementation of ISpecificIpDiscoverer

        /// <summary>
        /// Type of device that discoverer can detect
        /// </summary>
        public DeviceType DeviceType { get; protected set; }

		/// <summary>
		/// State of the discovery
		/// </summary>
		public bool IsRunning { get; protected set; }

		/// <summary>
		/// Reference to parent IpDiscoverer
		/// </summary>
		public IIpDiscoverer IPDiscoverer { get; set;}

		/// <summary>
		/// Port on which the discovery data is sent
		/// </summary>
		public ushort DiscoveryDestinationPort { get; set; }

		/// <summary>
		/// Discovery string for IPRS/S 2.1 and TGS
		/// </summary>
		public string DiscoveryString { get; set; }

		/// <summary>
		/// Data that identifies device type
		/// </summary>
		public byte[] DiscoveryBytes { get; protected set; }

		/// <summary>
		/// String representation containing device information
		/// </summary>
		protected internal string DiscoveryResponse { get; set; }

		#endregion Implementation of ISpecificIpDiscoverer

		/// <summary>
		/// Creates new instance of the class
		/// </summary>
		/// <param name="udpClientManager">instance of udp client</param>
		/// <param name="firmwareProvider">reference to firmware provider (xml)</param>
		/// <param name="deviceComunication"></param>
		/// <param name="networkInterfacesInformationProvider"></param>
		protected SpecificIpDiscovererBase(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager, IFirmwareProvider firmwareProvider, IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
		{
			_udpClientManager = udpClientManager;
            _firmwareProvider = firmwareProvider;
			DeviceCommunication = deviceComunication;
            NetworkInterfacesInformationProvider = networkInterfacesInformationProvider;
		}

		public virtual bool InitialAccept(string response)
		{
			return false;
        }
        protected void InitializeDiscoveryBytes()
        {
            DiscoveryBytes = new byte[DiscoveryString.Length + 1];
            Encoding.ASCII.GetBytes(DiscoveryString).CopyTo(DiscoveryBytes, 0);
            DiscoveryBytes[DiscoveryBytes.Length - 1] = 0x00;
        }
    }
}
