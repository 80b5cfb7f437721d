using System.Net;
using System.Net.Sockets;

namespace lanleLor.Ip
{
    /// <summary>The state handed to each receive callback of a UdpCustomClient.</summary>
    public class UdpState
    {
        public IPEndPoint RemoteEndPoint { get; set; }
        public UdpClient UdpClient { get; set; }
    }
}
