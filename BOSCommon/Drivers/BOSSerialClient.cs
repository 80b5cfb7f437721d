using System.IO.Ports;
using System.Text;
using BOSCommon.Drivers.Common;
using BOSCommon.Log.Data;
using BOSCommon.Node.Common;

namespace BOSCommon.Drivers
{
    /// <summary>How a driver writes the bytes it sends and receives to the debug log.</summary>
    public enum DebugType
    {
        Hex,
        ASCII,
    }

    /// <summary>
    /// A driver that talks to its device over a serial port. Connect opens the port and calls Start; the bytes
    /// that come in are handed to OnReceive. Commands are queued (Enqueue) and written one at a time, WriteDelay
    /// milliseconds apart: the next one waits until the device acknowledged the last (LastPacket) or its
    /// acknowledgement timed out. Disconnect calls Stop and closes the port; Reconnect does both, waits and
    /// connects again.
    /// </summary>
    public abstract class BOSSerialClient
    {
        private readonly object mQueueLock = new object();
        private readonly Queue<QueueItemAck> mQueue = new Queue<QueueItemAck>();
        private readonly SemaphoreSlim mQueued = new SemaphoreSlim(0);
        private SerialPort mPort;
        private CancellationTokenSource mStop;
        private bool mWanted;

        protected BOSSerialClient(NodeBase device, string portName, int baudRate, int dataBits, Parity parity, StopBits stopBits, Handshake handshake)
        {
            NodeObject = device;
            PortName = portName;
            BaudRate = baudRate;
            DataBits = dataBits;
            Parity = parity;
            StopBits = stopBits;
            Handshake = handshake;
        }

        /// <summary>The node of the device this driver drives.</summary>
        public NodeBase NodeObject { get; }

        public string PortName { get; }
        public int BaudRate { get; }
        public int DataBits { get; }
        public Parity Parity { get; }
        public StopBits StopBits { get; }
        public Handshake Handshake { get; }

        public virtual DebugType DebugEncoding => DebugType.Hex;

        /// <summary>Pause between two written commands, in milliseconds.</summary>
        public virtual int WriteDelay => 0;

        /// <summary>The command written last, until the next one is written.</summary>
        public QueueItemAck LastPacket { get; private set; }

        /// <summary>True once the device answered (ConnectionEstablished), until the port closes.</summary>
        public bool Connected { get; private set; }

        public static List<string> GetPortNames() => SerialPort.GetPortNames().ToList();

        /// <summary>Opens the port and starts the device's conversation; a port that can't be opened is retried after 30 s.</summary>
        public void Connect()
        {
            mWanted = true;
            Open();
        }

        /// <summary>Closes the connection for good (until Connect).</summary>
        public void Disconnect()
        {
            mWanted = false;
            Close();
        }

        /// <summary>Closes the connection and, unless Disconnect is called meanwhile, opens it again after a pause (milliseconds).</summary>
        public void Reconnect(string reason, int delay)
        {
            NodeObject.WriteDebug(DebugLogSourceType.Driver, "Reconnect", reason);
            Close();
            Task.Delay(delay).ContinueWith(_ =>
            {
                lock (mQueueLock)
                    if (!mWanted || mPort != null) return;
                Open();
            });
        }

        private void Open()
        {
            var port = new SerialPort(PortName, BaudRate, Parity, DataBits, StopBits) { Handshake = Handshake };
            try
            {
                port.Open();
            }
            catch (Exception exception)
            {
                NodeObject.DeviceException("[CannotOpenPort] " + PortName + ": " + exception.Message);
                Reconnect("port not available", 30000);
                return;
            }
            mStop = new CancellationTokenSource();
            mPort = port;
            var token = mStop.Token;
            Task.Run(() => ReadLoop(port, token));
            Task.Run(() => WriteLoop(port, token));
            Start();
        }

        private void Close()
        {
            mStop?.Cancel();
            if (mPort == null) return;
            Stop();
            ClearQueue();
            Connected = false;
            try
            {
                mPort.Close();
            }
            catch (Exception)
            {
                // the port is gone already
            }
            mPort = null;
        }

        /// <summary>The device answered: the connection stands.</summary>
        public void ConnectionEstablished() => Connected = true;

        public void Enqueue(QueueItemAck item)
        {
            lock (mQueueLock) mQueue.Enqueue(item);
            mQueued.Release();
        }

        public void ClearQueue()
        {
            lock (mQueueLock) mQueue.Clear();
        }

        /// <summary>Called after the port opened.</summary>
        public virtual void Start()
        {
        }

        /// <summary>Called before the port closes.</summary>
        public virtual void Stop()
        {
        }

        /// <summary>Bytes that came from the device.</summary>
        public abstract void OnReceive(byte[] data);

        private string Describe(byte[] data) =>
            DebugEncoding == DebugType.ASCII ? Encoding.ASCII.GetString(data) : BitConverter.ToString(data).Replace('-', ' ');

        private void ReadLoop(SerialPort port, CancellationToken token)
        {
            var buffer = new byte[4096];
            while (!token.IsCancellationRequested)
            {
                int count;
                try
                {
                    count = port.BaseStream.Read(buffer, 0, buffer.Length);
                }
                catch (Exception exception)
                {
                    if (!token.IsCancellationRequested) Reconnect(exception.Message, 3000);
                    return;
                }
                if (count <= 0) continue;
                var data = buffer.Take(count).ToArray();
                OnReceive(data);
            }
        }

        private void WriteLoop(SerialPort port, CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                try
                {
                    mQueued.Wait(token);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                QueueItemAck item;
                lock (mQueueLock)
                {
                    if (mQueue.Count == 0) continue;
                    item = mQueue.Dequeue();
                }
                LastPacket = item;
                try
                {
                    NodeObject.WriteDebug(DebugLogSourceType.Send, item.Name, Describe(item.Data));
                    port.BaseStream.Write(item.Data, 0, item.Data.Length);
                    port.BaseStream.Flush();
                }
                catch (Exception exception)
                {
                    if (!token.IsCancellationRequested) Reconnect(exception.Message, 3000);
                    return;
                }
                item.WaitForAck();
                if (item.TimedOut) NodeObject.WriteDebug(DebugLogSourceType.Warning, item.Name, "no answer");
                if (WriteDelay > 0) Thread.Sleep(WriteDelay);
            }
        }
    }
}
