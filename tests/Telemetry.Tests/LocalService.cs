using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Telemetry.Tests
{
    /// <summary>Test stand-in for the telemetry service: a loopback listener that answers 200 and keeps each POST.</summary>
    internal sealed class LocalService : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public LocalService()
        {
            Url = $"http://127.0.0.1:{FreePort()}/api/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            Task.Run(Serve);
        }

        public string Url { get; }

        public ConcurrentQueue<(string Path, string Body)> Received { get; } = new ConcurrentQueue<(string, string)>();

        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync().ConfigureAwait(false); }
                catch (Exception) { return; }
                using (var reader = new StreamReader(context.Request.InputStream))
                {
                    Received.Enqueue((context.Request.Url.AbsolutePath, reader.ReadToEnd()));
                }
                context.Response.StatusCode = 200;
                context.Response.Close();
            }
        }

        public void Dispose() => _listener.Close();
    }
}
