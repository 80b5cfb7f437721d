using System;
using System.Net;
using System.Net.Sockets;

using System.Windows.Threading;
using dalnetix.Net.Util;

namespace dalnetix.Net
{
    /// <summary>
    /// MulticastListener for network messages.
    /// </summary>
    public sealed class MulticastListener : NetworkListener
    {
        private const int DefaultBufferSize = 256;

        /// <value>Multicast socket multicast address</value>
        private IPAddress multicastAddress;
        /// <value>Multicast option</value>
        private MulticastOption multicastOption;
        /// <value>Multicast socket</value>
        private Socket multicastSocket;
        /// <value>Multicast socket endpoint</value>
        private EndPoint localEndPoint;

        /// <value>Multicast listener buffer size (defaults to <code>DefaultBufferSize</code>)</value>
        public int BufferSize { get; set; }

        /// <summary>
        /// Create a new <code>MulticastListener</code> object.
        /// (Local address default is accessible local IPv4 address, but will not work on networks with many accessible IPv4 interfaces,
        /// so using the aother contructor with a <code>localAddress</code> paramter is preferred.)
        /// </summary>
        /// <param name="multicastAddress"><c>IPAddress</c> object containing the multicast address (ex: IPAddress.Parse("229.0.0.0"))</param>
        /// <param name="multicastPort"><c>int</c> containing the multicast port</param>
        /// <param name="receiver"><c>Action</c> Receiver delegate to receive a byte array message</param>
        /// <see cref="MulticastListener.MulticastListener(System.Net.IPAddress, int, System.Net.IPAddress, Action{byte[]})"/>
        public MulticastListener(IPAddress multicastAddress, int multicastPort, Action<byte[]> receiver)
            : this(multicastAddress, multicastPort, NetUtils.GetLocalIPv4Address(), receiver)
        {
        }

        /// <summary>
        /// Create a new <code>MutilcastListener</code> object
        /// </summary>
        /// <param name="multicastAddress"><c>IPAddress</c> object containing the multicast address (ex: IPAddress.Parse("229.0.0.0"))</param>
        /// <param name="multicastPort"><c>int</c> containing the multicast port</param>
        /// <param name="localAddress"><c>IPAddress</c> object containing the local interface address</param>
        /// <param name="receiver"><c>Action</c> Receiver delegate to receive a byte array message</param>
        public MulticastListener(IPAddress multicastAddress, int multicastPort, IPAddress localAddress, Action<byte[]> receiver) 
            : base(localAddress, multicastPort, receiver)
        {
            this.multicastAddress = multicastAddress;
            this.BufferSize = DefaultBufferSize;
        }

        /// <summary>
        /// Destructor for MulticastListener
        /// </summary>
        ~MulticastListener()
        {
            if (this.multicastSocket != null)
            {
                this.multicastSocket.Close();
            }
        }

        /// <summary>
        /// Connect to a multicast network interface,
        /// then start up the multicast thread and the message dispatcher.
        /// </summary>
        public override void Connect()
        {
            if (!this.Connected)
            {
                // Create and bind multicast socket
                this.multicastSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                this.localEndPoint = new IPEndPoint(this.Address, this.Port);

                // Allow multiple sockets to us the same group port
                this.multicastSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

                this.multicastSocket.Bind(this.localEndPoint);
                
                // Create and set multicast option
                this.multicastOption = new MulticastOption(this.multicastAddress, this.Address);
                this.multicastSocket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, this.multicastOption);

                // Connected
                this.Connected = true;
            }
        }

        /// <summary>
        /// Close multicast connection
        /// </summary>
        public override void Close()
        {
            if (this.Connected)
            {
                // Stop the listener
                this.Stop();

                // Close the multicast socket
                if (this.multicastSocket != null && this.multicastSocket.IsBound)
                {
                    this.multicastSocket.Close();
                    this.multicastSocket = null;
                }

                // Not connected anymore
                this.Connected = false;

                // Clear the worker thread
                if (this.WorkerIsAlive())
                {
                    this.Worker.Abort();
                }
            }
        }

        /// <summary>
        /// Continuously receive messages from network
        /// </summary>
        protected override void Listen()
        {
            
            // Buffer for reading data
            byte[] messageBuffer = new byte[this.BufferSize];

            // Receive broadcast messages
            while (!this.StopEvent.WaitOne(0))
            {
                try
                {
                    // Receive UDP message
                    int length = this.multicastSocket.ReceiveFrom(messageBuffer, ref this.localEndPoint); 

                    // Must dispatch in UI thread since receiver will most likely be used in UI
                    byte[] message = new byte[length];
                    Array.Copy(messageBuffer, message, length);
                    this.Dispatcher.Invoke(this.Receiver, new object[] { message });
                }
                catch (SocketException ex)
                {
                    // Skip a datagram that does not fit in the buffer and keep listening
                    if (ex.SocketErrorCode == SocketError.MessageSize)
                    {
                        continue;
                    }
                    this.Close();
                }
            }
        }
    }
}
