/*
 * Hands out firmware-update notification HTTP hosts. Each host is bound to the IP address used to
 * discover the device and to its own local port. Ports come from a counter that starts at 60246
 * and rises by one per host. The lock keeps concurrent callers from receiving the same port, and
 * Reset rewinds the counter so ports are reused from the start.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using lanleLor.Base.Logger;

namespace lanleLor.Ip.IPRS30.Interfaces
{
    public class FirmwareUpdateNotificationReceiverHttpHostFactory : IFirmwareUpdateNotificationReceiverHttpHostFactory
    {
        private readonly object _lock = new object();
        /// <summary>
        /// The next port to assign; only this class changes it.
        /// </summary>
        public int PortBase { get; private set; }

        public FirmwareUpdateNotificationReceiverHttpHostFactory()
        {
            Reset();
        }

        public IFirmwareUpdateNotificationReceiverHttpHost CreateNotificationReceiver(Iprs3NotificationReceiverService notificationReceiverService, IPAddress ipAddressUsedToDiscoverDevice, IUpdateableDevice device)
        {
            lock (_lock)
            {
                // Post-increment: after a Reset, the first host gets 60246 and the next gets
                // 60247.
                var port = PortBase++;

                var httpHost = new FirmwareUpdateNotificationReceiverHttpHost(notificationReceiverService,
                    ipAddressUsedToDiscoverDevice, port);

                return httpHost;
            }
        }

        private void UnlockPortOnFirewallBySendingFakeData(IUpdateableDevice device, IPEndPoint localEndPoint)
        {
            var portsFlowingBack = Enumerable.Range(55508, 10).Concat(new[] { 41624, 41625 }).ToArray();

            foreach (var port in portsFlowingBack)
            {
                try
                {
                    using (var tcpClient = new TcpClient(localEndPoint))
                    {
                        tcpClient.Connect(device.IPAddress, port);

                        var request =
                            "POST / HTTP/1.1\r\nContent-Type: text/xml\r\nUser-Agent: XML-RPC.NET\r\nHost: 10.3.101.233:19003\r\nContent-Length: 114\r\n\r\n<?xml version=\"1.0\"?>\r\n<methodCall>\r\n  <methodName>fwu.getIpCpuFwVersion</methodName>\r\n  <params />\r\n</methodCall>";

                        var buffer = Encoding.ASCII.GetBytes(request);
                        tcpClient.GetStream().Write(buffer, 0, buffer.Length);
                    }
                }
                catch (System.Exception e)
                {
                    Logger.GetLogger().LogError(e.Message);
                }
            }
        }

        /// <summary>
        /// The constructor also calls this, so a new factory starts at 60246.
        /// </summary>
        public void Reset()
        {
            PortBase = 60246;
        }
    }
}
