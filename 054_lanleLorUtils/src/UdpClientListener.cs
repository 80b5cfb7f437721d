using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace lanleLor.Utils
{
    /// <summary>Data received by a UDP client, with the local and the sender's address.</summary>
    public class UdpListenerEventArgs : EventArgs
    {
        public UdpListenerEventArgs(byte[] receivedData, IPAddress localIPAddress, IPAddress remoteIPAddress)
        {
            ReceivedData = receivedData;
            LocalIPAddress = localIPAddress;
            RemoteIPAddress = remoteIPAddress;
        }

        public byte[] ReceivedData { get; }
        public IPAddress LocalIPAddress { get; }
        public IPAddress RemoteIPAddress { get; }
    }

    /// <summary>
    /// A UDP socket bound to one local endpoint that may broadcast, and that raises DataReceived for
    /// every datagram it receives until it is disposed.
    /// </summary>
    public class UdpClientListener : IDisposable
    {
        private UdpClient _udpClient;
        private IPAddress _localAddress;

        public event EventHandler<UdpListenerEventArgs> DataReceived;

        public void Start(IPEndPoint localEndPoint)
        {
            _udpClient = new UdpClient(localEndPoint) { EnableBroadcast = true };
            _localAddress = localEndPoint.Address;
            Task.Run(ReceiveLoop);
        }

        public Task<int> SendTo(IPEndPoint remoteEndPoint, byte[] data)
        {
            return _udpClient.SendAsync(data, data.Length, remoteEndPoint);
        }

        private async Task ReceiveLoop()
        {
            var client = _udpClient;
            while (client == _udpClient)
            {
                UdpReceiveResult result;
                try
                {
                    result = await client.ReceiveAsync();
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (SocketException)
                {
                    if (client != _udpClient)
                        return;
                    continue;
                }
                DataReceived?.Invoke(this, new UdpListenerEventArgs(result.Buffer, _localAddress, result.RemoteEndPoint.Address));
            }
        }

        public void Dispose()
        {
            var client = _udpClient;
            _udpClient = null;
            client?.Close();
        }
    }
}
