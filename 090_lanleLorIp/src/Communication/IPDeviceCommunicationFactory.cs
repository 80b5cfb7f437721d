/*
 * Chooses the communication implementation for a device type and passes the same UDP client pool
 * to each one it creates. The 311 and 351 types share IPXS3X1Communication, and the 21 types share
 * IPXS21Communication. Any other value gets a NullDeviceCommunication object instead of null.
 */
using System.Net;
using lanleLor.Utils.Pool;
using lanleLor.Ip.Interfaces;

namespace lanleLor.Ip.Communication
{
    public class IPDeviceCommunicationFactory : IIPDeviceCommunicationFactory
    {
        /// <summary>
        /// The same pool instance is handed to every communication object this factory creates.
        /// </summary>
        private readonly IResourcesPool<IPEndPoint, IUdpCustomClient> _udpClientsPool;

        public IPDeviceCommunicationFactory(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientsPool)
        {
            _udpClientsPool = udpClientsPool;
        }

        public IIPDeviceComunication CreateDeviceComunication(DeviceType deviceType)
        {
            switch (deviceType)
            {
                case DeviceType.Iprs311:
                case DeviceType.Iprs351:
                case DeviceType.Ipss311:
                case DeviceType.Ipss351:
                    return new IPXS3X1Communication(_udpClientsPool);
                case DeviceType.Ipss21:
                case DeviceType.Iprs21:
                    return new IPXS21Communication(_udpClientsPool);
                default:
                    return new NullDeviceCommunication();
            }
        }
    }
}
