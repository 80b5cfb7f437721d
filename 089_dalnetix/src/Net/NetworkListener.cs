using System;
using System.Net;

using System.Threading;
using System.Windows.Threading;

namespace dalnetix.Net
{

    /// <summary>
    /// Abstract <code>NetworkListener</code> object.
    /// 
    /// Listen for network messages on a seperate thread using a given delegate (which will be invoked in the UI thread).
    /// </summary>
    public abstract class NetworkListener
    {
        private const ThreadPriority DefaultPriority = ThreadPriority.BelowNormal;

        /// <value>Dispatcher to use when invoking the final receiver delegate.</value>
        protected Dispatcher Dispatcher { get; private set; }
        /// <value>Delegate used to receive messages </value>
        protected Action<byte[]> Receiver{ get; private set; }
        /// <value>Network listening thread</value>
        protected Thread Worker { get; private set; }

        public virtual bool Connected { get; protected set; }

        protected IPAddress Address { get; private set; }
        protected int Port { get; private set; }
        /// <see cref="System.Threading.ManualResetEvent"/>
        protected ManualResetEvent StopEvent { get; private set; }

        /// <value>The network listening thread priority</value>
        public ThreadPriority Priority { get; set; }

        /// <summary>
        /// Connect to a network interface,
        /// then start up the network thread and the message dispatcher.
        /// </summary>
        public abstract void Connect();

        /// <summary>
        /// Close the network connection
        /// </summary>
        public abstract void Close();

        /// <summary>
        /// Start the network listening thread if it is not running.
        /// 
        /// Before starting a new thread, calls <c>Abort</c> on the existing thread just in case.
        /// </summary>
        /// <see cref="System.Threading.Thread.Abort(object)"/>
        public void Start()
        {
            if (this.Connected)
            {
                this.StopEvent.Reset();

                if (this.Worker == null)
                {
                    this.Work();
                }
                else if (!this.Worker.IsAlive)
                {
                    // Just in case
                    this.Worker.Abort();
                    this.Work();
                }
            }
        }

        /// <summary>
        /// Stop the network listening thread if it is running
        /// </summary>
        public void Stop()
        {
            if (this.WorkerIsAlive())
            {
                this.StopEvent.Set();
            }
        }

        /// <summary>
        /// Start the worker thread.
        /// Blocks current thread until new thread is alive.
        /// </summary>
        private void Work()
        {
            this.Worker = new Thread(Listen);
            this.Worker.Priority = this.Priority;
            this.Worker.Start();
            while (!this.Worker.IsAlive);
        }

        /// <summary>
        /// Check whether the worker thread is alive
        /// </summary>
        protected bool WorkerIsAlive()
        {
            return this.Worker != null && this.Worker.IsAlive;
        }

        /// <summary>
        /// Handles listening for network messages after connection
        /// </summary>
        protected abstract void Listen();
        
        /// <summary>
        /// Create a new <code>NetworkListener</code> object
        /// </summary>
        /// <param name="address"><c>IPAddress</c> object containing the interface to listen on</param>
        /// <param name="port"><c>int</c> containing the port to listen on</param>
        /// <param name="receiver"><c>Action</c> Receiver delegate to receive a byte array message</param>
        public NetworkListener(IPAddress address, int port, Action<byte[]> receiver)
        {
            this.Address = address;
            this.Port = port;
            this.Receiver = receiver;

            this.Priority = DefaultPriority;
            this.StopEvent = new ManualResetEvent(false);

            this.Dispatcher = Dispatcher.CurrentDispatcher;
        }
    }

}
