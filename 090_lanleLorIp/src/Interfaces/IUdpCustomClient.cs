using System;
using System.Net;
using lanleLor.Utils;

namespace lanleLor.Ip.Interfaces
{
    /// <summary>A UDP client shared through the resources pool: sends commands and receives the devices' answers.</summary>
    public interface IUdpCustomClient : IDisposable
    {
        event EventHandler<UdpListenerEventArgs> DataReceived;

        IPEndPoint LocalEndPoint { get; }
        bool IsDisposed { get; }

        int Send(byte[] data, int bytes, IPEndPoint ipEndPoint);
        byte[] Receive(ref IPEndPoint remoteEndPoint, int receiveTimeout);
        byte[] SendAndWaitForResponse(byte[] dataToBeSent, IPEndPoint remoteEndPoint);
    }
}
