using System;
using System.Net;

using System.Net.Sockets;

namespace dalnetix.Net
{
    /// <summary>
    /// <code>UDPListener</code> for network messages.
    /// </summary>
    public sealed class UDPListener : NetworkListener
    {
        /// <value>UDP client to bind to port</value>
        private UdpClient udpClient = null;

        /// <value>UDP server to listen for messages</value>
        private UdpClient udpServer = null;

        /// <value>UDP context</value>
        private UdpState udpState = null;

        /// <value>IPEndPoint containing the binding address and port</value>
        private IPEndPoint localEndPoint;

        /// <summary>
        /// Create a new <code>UDPListener</code> object
        /// </summary>
        /// <param name="port"><c>int</c> containing the port to listen on</param>
        /// <param name="receiver"><c>Action</c> Receiver function to receive a given message</param>
        public UDPListener(int port, Action<byte[]> receiver)
            : base(IPAddress.Any, port, receiver)
        {
        }

        /// <summary>
        /// Create a new <code>UDPListener</code> object
        /// </summary>
        /// <param name="address"><c>IPAddress</c> object containing the interface to listen on</param>
        /// <param name="port"><c>int</c> containing the port to listen on</param>
        /// <param name="receiver"><c>Action</c> Receiver function to receive a given message</param>
        public UDPListener(IPAddress address, int port, Action<byte[]> receiver) 
            : base(address, port, receiver)
        {
        }

        /// <value>
        /// If listening and is connected
        /// </value>
        public override bool Connected
        {
            get { return (this.udpServer != null && this.udpServer.Client != null && this.udpServer.Client.IsBound); }
        }

        /// <summary>
        /// Connect to a UDP network interface,
        /// then start up the UDP thread and the message dispatcher.
        /// </summary>
        public override void Connect()
        {
            if (!this.Connected)
            {
                this.udpClient = new UdpClient();
                this.localEndPoint = new IPEndPoint(this.Address, this.Port);
                this.udpServer = new UdpClient(this.localEndPoint);
                this.udpState = new UdpState();
                this.udpState.endPoint = this.localEndPoint;
                this.udpState.udp = this.udpServer;
            }
        }

        /// <summary>
        /// Close the UDP connection
        /// </summary>
        public override void Close()
        {
            if (this.Connected)
            {
                // Stop the listener
                this.Stop();

                // Close UDP client and server
                try
                {
                    if (udpServer != null) udpServer.Close();
                }
                catch (SocketException) { }

                try
                {
                    if (udpClient != null) udpClient.Close();
                }
                catch (SocketException) { }

                // Clear the worker thread
                if (this.WorkerIsAlive())
                {
                    this.Worker.Abort();
                }
            }
        }

        /// <summary>
        /// Start an asynchronous UDP read operation
        /// </summary>
        protected override void Listen()
        {
            try
            {
                // Wait for connection
                udpServer.BeginReceive(new AsyncCallback(OnReceive), udpState);
            }
            catch (ObjectDisposedException)
            {
                // UDP client has been disposed|released
            }
            catch (SocketException)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Receiving message event handler
        /// </summary>
        /// <param name="ar"><c>IAsyncResult</c> the result of an asynchronous operation to listen for a UDP message</param>
        private void OnReceive(IAsyncResult ar)
        {
            if (!this.StopEvent.WaitOne(0))
            {
                UdpClient u = ((UdpState)(ar.AsyncState)).udp;
                IPEndPoint e = ((UdpState)(ar.AsyncState)).endPoint;

                try
                {
                    // Get message bytes and offset
                    Byte[] buffer = u.EndReceive(ar, ref e);
                    
                    // Must dispatch in UI thread since receiver will most likely be used in UI
                    this.Dispatcher.Invoke(this.Receiver, new object[] { buffer });
                }
                catch (ObjectDisposedException)
                {
                    // UDP client has been disposed|released
                }
                catch (SocketException)
                {
                    this.Close();
                }
                finally
                {
                    // Begin new asynchronous read operation
                    try
                    {
                        u.BeginReceive(new AsyncCallback(OnReceive), udpState);
                    }
                    catch (ObjectDisposedException)
                    {
                        // UDP client has been disposed|released
                    }
                    catch (SocketException)
                    {
                        this.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Class UDPListener with member UdpClient and IPEndPoint
        /// </summary>
        private sealed class UdpState
        {
            /// <summary>
            /// Object udp
            /// </summary>
            public UdpClient udp;
            /// <summary>
            /// Object endPoint
            /// </summary>
            public IPEndPoint endPoint;
        }
    }
}
