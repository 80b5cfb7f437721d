/*
 * Wraps a UdpClient to send datagrams with byte-count logging, receive synchronously with a
 * timeout, or run a self-rearming background receive loop that raises DataReceived once per
 * datagram. One lock object serializes Send, Dispose and the receive callback, so once Dispose
 * sets IsDisposed under that lock, no later send or callback uses the socket.
 * SendAndWaitForResponse returns only after a DataReceived event fires, which in this class comes
 * from the loop started when beginReceive is true.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using lanleLor.Ip.Interfaces;
using lanleLor.Utils;

namespace lanleLor.Ip
{
    public class UdpCustomClient : IUdpCustomClient
    {
        private static readonly Base.Logger.Logger Log = Base.Logger.Logger.GetLogger();

        public const int ClosingUdpClientSemaphoreTimeout = 1000;

        /// <summary>
        /// Milliseconds a blocking send may take; the constructor applies it to the socket, and
        /// Receive later overwrites it.
        /// </summary>
        public const int SendTimeout = 1500;

        private readonly object _disposingLock = new object();

        public event EventHandler<UdpListenerEventArgs> DataReceived;

        public UdpCustomClient(IPEndPoint localEndPoint, IPEndPoint remoteEndPoint, bool beginReceive)
        {
            // Without a local endpoint the client is unbound, and the OS picks a local port on the
            // first send.
            UdpClient = localEndPoint != null ? new UdpClient(localEndPoint) : new UdpClient();
            UdpClient.Client.SendTimeout = SendTimeout;

            // This state object is handed to every receive callback; its RemoteEndPoint is never
            // overwritten, because EndReceive writes into a local copy.
            var udpState = new UdpState { RemoteEndPoint = remoteEndPoint, UdpClient = UdpClient };
            if (beginReceive)
            {
                // Only this first receive is started here; each callback starts the next one.
                UdpClient.BeginReceive(UdpReceiveAsyncCallback, udpState);
            }
        }

        ~UdpCustomClient()
        {
            // The finalizer path closes the socket but leaves IsDisposed false.
            Dispose(false);
        }

        public void Dispose()
        {
            // Waiting on the lock lets an in-flight Send or receive callback finish before the
            // socket is closed.
            lock (_disposingLock)
            {
                Dispose(true);
            }
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Setting the flag before Close, under the lock, makes a pending receive callback
                // return without calling EndReceive.
                IsDisposed = true;
                GC.SuppressFinalize(this);
            }

            UdpClient?.Close();
        }

        public IPEndPoint LocalEndPoint => (IPEndPoint)UdpClient.Client.LocalEndPoint;

        public bool IsDisposed { get; private set; }

        public UdpClient UdpClient { get; set; }

        public int Send(byte[] data, int bytes, IPEndPoint ipEndPoint)
        {
            lock (_disposingLock)
            {
                if (IsDisposed)
                {
                    return 0;
                }

                var numberOfSentBytes = UdpClient.Send(data, bytes, ipEndPoint);

                // A zero or negative count is logged and then reported as a socket failure.
                if (numberOfSentBytes <= 0)
                {
                    Log.LogInfo("Number of sent bytes to from {0} to {1}: {2}", UdpClient.Client.LocalEndPoint, ipEndPoint, numberOfSentBytes);
                    throw new SocketException();
                }
                Log.LogDebug(null, "Number of sent bytes from {0} to {1}: {2}", UdpClient.Client.LocalEndPoint, ipEndPoint, numberOfSentBytes);

                return numberOfSentBytes;
            }
        }

        /// <summary>
        /// Synchronously recieves data on established <see cref="UdpClient"/>.
        /// </summary>
        /// <param name="remoteEndPoint">IP endpoint from where sent data was received.</param>
        /// <param name="receiveTimeout">Time in milliseconds to wait for incomming packets.</param>
        /// <exception cref="SocketException">A socket error occurred while recieving datagrams.</exception>
        /// <exception cref="InvalidOperationException">The UdpClient is not connected to a remote host..</exception>
        /// <exception cref="ObjectDisposedException">The <see cref="UdpClient"/> is closed.</exception>
        public byte[] Receive(ref IPEndPoint remoteEndPoint, int receiveTimeout)
        {
            // Both timeouts stay on the socket after this call, so later sends use receiveTimeout
            // too.
            UdpClient.Client.ReceiveTimeout = receiveTimeout;
            UdpClient.Client.SendTimeout = receiveTimeout;

            return UdpClient.Receive(ref remoteEndPoint);
        }

        public byte[] SendAndWaitForResponse(byte[] dataToBeSent, IPEndPoint remoteEndPoint)
        {
            var waitForResponseEvent = new AutoResetEvent(false);
            byte[] result = null;

            // The handler runs on the receive callback thread; the captured result and event carry
            // the reply back to this thread.
            EventHandler<UdpListenerEventArgs> handler = (object sender, UdpListenerEventArgs args) =>
            {
                result = args.ReceivedData;
                waitForResponseEvent.Set();
            };
            DataReceived += handler;

            try
            {
                // This sends on UdpClient directly, so it bypasses the lock, the disposed check and
                // the logging in Send.
                var numberOfDataBytes = UdpClient.Send(dataToBeSent, dataToBeSent.Length, remoteEndPoint);
                if (numberOfDataBytes != dataToBeSent.Length)
                {
                    throw new InvalidOperationException("Not whole data has been sent.");
                }

                // Blocks with no timeout until any datagram arrives after the subscription.
                waitForResponseEvent.WaitOne();
            }
            finally
            {
                lock (_disposingLock)
                {
                    DataReceived -= handler;
                }
                waitForResponseEvent.Dispose();
            }

            return result;
        }

        private void UdpReceiveAsyncCallback(IAsyncResult asyncResult)
        {
            lock (_disposingLock)
            {
                if (IsDisposed)
                {
                    return;
                }

                var udpState = (UdpState)asyncResult.AsyncState;

                var remoteEndPoint = udpState.RemoteEndPoint;
                // EndReceive replaces the local remoteEndPoint with the actual sender, e.g. the
                // replying device's address and port.
                byte[] receivedData;
                try
                {
                    receivedData = udpState.UdpClient.EndReceive(asyncResult, ref remoteEndPoint);
                }
                catch (SocketException ex)
                {
                    Log.LogInfo("Receive on {0} failed: {1}", udpState.UdpClient.Client.LocalEndPoint, ex.SocketErrorCode);
                    udpState.UdpClient.BeginReceive(UdpReceiveAsyncCallback, udpState);
                    return;
                }

                var localEndPoint = (IPEndPoint)udpState.UdpClient.Client.LocalEndPoint;
                // Only the IP addresses are passed on; both port numbers are dropped.
                OnDataReceived(receivedData, localEndPoint.Address, remoteEndPoint.Address);

                // Re-arming inside the lock means Dispose cannot close the socket between this
                // datagram and the next receive.
                udpState.UdpClient.BeginReceive(UdpReceiveAsyncCallback, udpState);
            }
        }

        protected void OnDataReceived(byte[] dataReceived, IPAddress localIpAddress, IPAddress remoteIpAddress)
        {
            // Handlers run while the lock is held, so a handler that calls Send or Dispose on
            // another thread and waits for it would block forever.
            DataReceived?.Invoke(this, new UdpListenerEventArgs(dataReceived, localIpAddress, remoteIpAddress));
        }
    }
}
