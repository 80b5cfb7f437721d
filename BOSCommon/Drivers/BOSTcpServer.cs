using System.Net;
using System.Net.Sockets;
using BOSCommon.Log.Data;
using BOSCommon.Node.Common;

namespace BOSCommon.Drivers
{
    /// <summary>
    /// A TCP server run by a node: listens on Port (0 = a free port, read back from Port after StartServer),
    /// and hands each accepted connection to BeginReceive on its own task. The connection is closed when
    /// BeginReceive returns. StopServer cancels AbortSource, which the receive loops watch, and stops listening.
    /// </summary>
    public abstract class BOSTcpServer
    {
        private readonly NodeBase mNode;
        private TcpListener mListener;

        protected BOSTcpServer(NodeBase node, int port = 0)
        {
            mNode = node;
            Port = port;
        }

        public int Port { get; private set; }

        /// <summary>Cancelled when the server stops.</summary>
        public CancellationTokenSource AbortSource { get; private set; } = new CancellationTokenSource();

        public bool Running => mListener != null;

        public void StartServer()
        {
            if (mListener != null) return;
            AbortSource = new CancellationTokenSource();
            mListener = new TcpListener(IPAddress.Any, Port);
            mListener.Start();
            Port = ((IPEndPoint)mListener.LocalEndpoint).Port;
            var listener = mListener;
            Task.Run(() => AcceptAsync(listener));
        }

        public void StopServer()
        {
            AbortSource.Cancel();
            mListener?.Stop();
            mListener = null;
        }

        /// <summary>Serves one connection; returns when the connection is to be closed.</summary>
        public abstract void BeginReceive(NetworkStream stream, TcpClient client);

        public void Send(Stream stream, byte[] data)
        {
            stream.Write(data, 0, data.Length);
            stream.Flush();
        }

        /// <summary>False once the other side has closed the connection.</summary>
        public bool IsConnected(TcpClient client)
        {
            try
            {
                return client.Connected && !(client.Client.Poll(0, SelectMode.SelectRead) && client.Client.Available == 0);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private async Task AcceptAsync(TcpListener listener)
        {
            while (!AbortSource.IsCancellationRequested)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    BeginReceive(client.GetStream(), client);
                }
                catch (Exception exception)
                {
                    mNode.WriteDebug(DebugLogSourceType.Error, exception.Message);
                }
            }
        }
    }
}
