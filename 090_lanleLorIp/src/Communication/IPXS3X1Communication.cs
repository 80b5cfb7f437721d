/*
 * Resets one device by encoding an IPXS3X1ResetCommand for its MAC and sending it once through a
 * pooled UDP client. The client is bound on the local address that found the device. Commands, LED
 * blinking and name lookup come unchanged from IPXSDeviceCommunicationBase.
 */
using System.Net;
using lanleLor.Ip.Interfaces;
using lanleLor.Utils;
using lanleLor.Utils.Pool;

namespace lanleLor.Ip.Communication
{
    public class IPXS3X1Communication : IPXSDeviceCommunicationBase
    {
        public IPXS3X1Communication(IResourcesPool<IPEndPoint, IUdpCustomClient> udpPool)
            : base(udpPool) { }

        public override void ResetDevice(IIPDevice device, IPEndPoint ipEndPoint, string resetCommandPattern, string macAddress)
        {
            var resetCommand = new IPXS3X1ResetCommand(new MACAddress(macAddress));
            var resetCommandBytes = resetCommand.Encode();
            // Binds to the local address that discovered the device, on fixed port 3671, so the
            // pool key and the sending socket belong to that interface.
            var localEndPoint = new IPEndPoint(device.IPAddressUsedToFindDevice, 3671);

            var remoteEndPoint = ipEndPoint;
            var udpClient = UDPResourcesPool.GetResource(
                localEndPoint, iplep => new UdpCustomClient(localEndPoint, remoteEndPoint, false));
            try
            {
                udpClient.Resource.Send(resetCommandBytes, resetCommandBytes.Length, remoteEndPoint);
            }
            finally
            {
                // The key released must be the same endpoint used to get the client.
                UDPResourcesPool.ReleaseResource(localEndPoint);
            }

        }
    }

}
