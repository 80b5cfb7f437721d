/*
 * Resets an IPXS 21 device over UDP. The reset pattern is filled in with the MAC address and
 * turned into bytes by the base class. The bytes are then sent through a client borrowed from the
 * shared pool, keyed by the wildcard local end point.
 */
using System.Net;
using lanleLor.Utils.Pool;
using lanleLor.Ip.Interfaces;

namespace lanleLor.Ip.Communication
{
    public class IPXS21Communication : IPXSDeviceCommunicationBase
    {
        public IPXS21Communication(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientProvider)
            : base(udpClientProvider)
        { }

        public override void ResetDevice(IIPDevice device, IPEndPoint remoteEndPoint,
            string resetCommandPattern, string macAddress)
        {
            var resetCommandBytes = GetCommandBytes(string.Format(resetCommandPattern, macAddress));
            var localIpEndPoint = new IPEndPoint(IPAddress.Any, 0);
            // If the pool has no client for this key, the lambda supplies one bound to the
            // wildcard local end point and aimed at the remote device.
            var udpClient = this.UDPResourcesPool.GetResource(localIpEndPoint, (iplep) => new UdpCustomClient(localIpEndPoint, remoteEndPoint, false)).Resource;
            try
            {
                udpClient.Send(resetCommandBytes, resetCommandBytes.Length, remoteEndPoint);
            }
            finally
            {
                // Release happens in finally, so the pooled client goes back to the pool even when
                // Send throws.
                this.UDPResourcesPool.ReleaseResource(localIpEndPoint);
            }
        }
    }
}
