/*
 * Builds the type-specific discoverer for a DeviceType and hands each one the UDP client pool,
 * firmware provider and network-interface provider this factory was given. Every arm except Rpi
 * also receives a communication object, which is requested from the communication factory for that
 * same device type at creation time. A few types receive extra dependencies, some are mapped to
 * null, and any value without an arm throws.
 */
using System;
using System.Net;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Ip.Communication;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Interfaces;
using lanleLor.Ip.IPRS30;
using lanleLor.Utils.Pool;

namespace lanleLor.Ip.IPDiscoverers
{
    public class DiscovererFactory : IDiscovererFactory
    {
        /// <summary>
        /// Pool of UDP clients keyed by endpoint, passed unchanged into every discoverer.
        /// </summary>
        private readonly IResourcesPool<IPEndPoint, IUdpCustomClient> _udpClientManager;
        private readonly IFirmwareProvider _firmwareProvider;
        /// <summary>
        /// Asked for a communication object on each Create call for the requested type. Nothing is
        /// cached in this class.
        /// </summary>
        private readonly IIPDeviceCommunicationFactory _deviceCommunicationFactory;
        /// <summary>
        /// Only the Ipss311, Iprs311 and Abas discoverers receive this operations factory.
        /// </summary>
        private readonly IOperationsFactory _iprs3XxOperationsFactory;
        /// <summary>
        /// Used only by the Ipss311 and Iprs311 discoverers.
        /// </summary>
        private readonly IDeviceAccess _deviceAccess;
        /// <summary>
        /// Passed only to the Iprs311 discoverer.
        /// </summary>
        private readonly IUnicastGroupManager _unicastGroupManager;
        /// <summary>
        /// Given to every discoverer, including Rpi.
        /// </summary>
        private readonly INetworkInterfacesInformationProvider _networkInterfacesInformationProvider;

        /// <summary>
        /// Only stores the dependencies; no discoverer is created until Create is called.
        /// </summary>
        public DiscovererFactory(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager,
            IFirmwareProvider firmwareProvider, IIPDeviceCommunicationFactory deviceCommunicationFactory,
            IOperationsFactory iprs3XxOperationsFactory, IDeviceAccess deviceAccess,
            IUnicastGroupManager unicastGroupManager,
            INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
        {
            _udpClientManager = udpClientManager;
            _firmwareProvider = firmwareProvider;
            _deviceCommunicationFactory = deviceCommunicationFactory;
            _iprs3XxOperationsFactory = iprs3XxOperationsFactory;
            _deviceAccess = deviceAccess;
            _unicastGroupManager = unicastGroupManager;
            _networkInterfacesInformationProvider = networkInterfacesInformationProvider;
        }

        /// <summary>
        /// Returns a new discoverer for deviceType, or null. The branding argument reaches only the
        /// Abas discoverer and is ignored for every other type.
        /// </summary>
        public ISpecificIpDiscoverer Create(DeviceType deviceType, IBranding branding)
        {
            // Iprs351, Ipss351 and Caterpillar yield null, which AbbipDiscoverer filters out, so
            // no search runs for those types. Any enum value not listed throws ArgumentException.
            // Because AbbipDiscoverer calls Create for every supported type, a single unlisted
            // supported type makes the whole search fail. For example, Gma creates a GmaDiscoverer
            // with a communication object made for Gma.
            return deviceType switch
            {
                DeviceType.Ipss21 => new Ipss21Discoverer(_udpClientManager, _firmwareProvider,
                    _deviceCommunicationFactory.CreateDeviceComunication(deviceType), _networkInterfacesInformationProvider),
                DeviceType.Iprs21 => new Iprs21Discoverer(_udpClientManager, _firmwareProvider,
                    _deviceCommunicationFactory.CreateDeviceComunication(deviceType), _networkInterfacesInformationProvider),

                DeviceType.Tgs => new TgsDiscoverer(_udpClientManager, _firmwareProvider,
                    _deviceCommunicationFactory.CreateDeviceComunication(deviceType), _networkInterfacesInformationProvider),
                DeviceType.Igs => new IgsDiscoverer(_udpClientManager, _firmwareProvider,
                    _deviceCommunicationFactory.CreateDeviceComunication(deviceType), _networkInterfacesInformationProvider),
                DeviceType.Gma => new GmaDiscoverer(_udpClientManager, _firmwareProvider,
                    _deviceCommunicationFactory.CreateDeviceComunication(deviceType), _networkInterfacesInformationProvider),
                DeviceType.Ipss311 => new Ipss311Discoverer(_udpClientManager, _firmwareProvider,
                    _deviceCommunicationFactory.CreateDeviceComunication(deviceType), _iprs3XxOperationsFactory,
                    _deviceAccess, _networkInterfacesInformationProvider),
                DeviceType.Iprs311 => new Iprs311Discoverer(_udpClientManager, _firmwareProvider,
                    _deviceCommunicationFactory.CreateDeviceComunication(deviceType), _iprs3XxOperationsFactory,
                    _deviceAccess, _unicastGroupManager, _networkInterfacesInformationProvider),

                DeviceType.Iprs351 or DeviceType.Ipss351 or DeviceType.Caterpillar => null,
                DeviceType.Abas => new AbasDiscoverer(_udpClientManager, _firmwareProvider,
                    _deviceCommunicationFactory.CreateDeviceComunication(deviceType), _iprs3XxOperationsFactory,
                    branding, _networkInterfacesInformationProvider),
                DeviceType.Acs111 => new Acs111Discoverer(_udpClientManager, _firmwareProvider,
                    _deviceCommunicationFactory.CreateDeviceComunication(deviceType), _networkInterfacesInformationProvider),
                DeviceType.Acs121 => new Acs121Discoverer(_udpClientManager, _firmwareProvider,
                    _deviceCommunicationFactory.CreateDeviceComunication(deviceType), _networkInterfacesInformationProvider),
                DeviceType.Qas1161 => new Qas1161Discoverer(_udpClientManager, _firmwareProvider,
                    _deviceCommunicationFactory.CreateDeviceComunication(deviceType), _networkInterfacesInformationProvider),
                DeviceType.Qas1641 => new Qas1641Discoverer(_udpClientManager, _firmwareProvider,
                    _deviceCommunicationFactory.CreateDeviceComunication(deviceType), _networkInterfacesInformationProvider),
                DeviceType.Qas3161 => new Qas3161Discoverer(_udpClientManager, _firmwareProvider,
                    _deviceCommunicationFactory.CreateDeviceComunication(deviceType), _networkInterfacesInformationProvider),
                DeviceType.Qas3641 => new Qas3641Discoverer(_udpClientManager, _firmwareProvider,
                    _deviceCommunicationFactory.CreateDeviceComunication(deviceType), _networkInterfacesInformationProvider),
                DeviceType.Qas4161 => new Qas4161Discoverer(_udpClientManager, _firmwareProvider,
                    _deviceCommunicationFactory.CreateDeviceComunication(deviceType), _networkInterfacesInformationProvider),
                DeviceType.Qas4641 => new Qas4641Discoverer(_udpClientManager, _firmwareProvider,
                    _deviceCommunicationFactory.CreateDeviceComunication(deviceType), _networkInterfacesInformationProvider),
                DeviceType.Qgs3161 => new Qgs3161Discoverer(_udpClientManager, _firmwareProvider,
                    _deviceCommunicationFactory.CreateDeviceComunication(deviceType), _networkInterfacesInformationProvider),
                DeviceType.Qgs3641 => new Qgs3641Discoverer(_udpClientManager, _firmwareProvider,
                    _deviceCommunicationFactory.CreateDeviceComunication(deviceType), _networkInterfacesInformationProvider),
                DeviceType.Qgs4161 => new Qgs4161Discoverer(_udpClientManager, _firmwareProvider,
                    _deviceCommunicationFactory.CreateDeviceComunication(deviceType), _networkInterfacesInformationProvider),
                DeviceType.Qgs4641 => new Qgs4641Discoverer(_udpClientManager, _firmwareProvider,
                    _deviceCommunicationFactory.CreateDeviceComunication(deviceType), _networkInterfacesInformationProvider),
                DeviceType.Rpi => new RpiDiscoverer(_udpClientManager, _firmwareProvider, _networkInterfacesInformationProvider),
                _ => throw new ArgumentException("Unknown device type"),
            };
        }
    }
}
