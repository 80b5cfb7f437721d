/*
 * Bus sources. IP routing is received for real: the routing multicast group is joined and each
 * routing indication's cEMI frame becomes a frame event. USB and IP tunnelling interfaces are
 * reached through the bus SDK (Cyteza.Falcon), whose group telegrams are turned into cEMI frames.
 * A source can also report the busload: mean and maximum frames per second per period.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Cyteza.Falcon;
using Cyteza.Falcon.Configuration;
using Cyteza.Falcon.Sdk;
using Lorvinor.Recorder.Core.Events;
using Microsoft.Extensions.Logging;

namespace Lorvinor.Recorder.Engine.Sources
{
    /// <summary>An interface found by a scan.</summary>
    public sealed class CytezaInterfaceInfo
    {
        public CytezaInterfaceInfo(string id, string connectionString)
        {
            Id = id;
            ConnectionString = connectionString;
        }

        public string Id { get; }

        public string ConnectionString { get; }

        public override string ToString() => Id + ": " + ConnectionString;
    }

    public abstract class CytezaSource : IAsyncDisposable
    {
        public const string DefaultMulticastAddress = "224.0.23.12";
        public const int DefaultPort = 3671;

        private readonly object _loadSync = new();
        private Timer _busloadTimer;
        private int _currentSecondCount, _periodCount, _periodMaximum;
        private long _currentSecond = -1;
        private DateTime _periodStart;

        protected CytezaSource(CytezaSourceConfiguration configuration, ILogger logger)
        {
            Configuration = configuration;
            Logger = logger;
        }

        public CytezaSourceConfiguration Configuration { get; }

        protected ILogger Logger { get; }

        public event Action<LoggerEvent> EventReceived;

        internal enum Kind { IpRouting, IpTunneling, Usb }

        internal static Kind? ParseKind(string type) => type?.ToUpperInvariant() switch
        {
            "IPROUTING" or "CYTEZAIPROUTING" => Kind.IpRouting,
            "IPTUNNELING" or "CYTEZAIPTUNNELING" => Kind.IpTunneling,
            "USB" => Kind.Usb,
            _ => null,
        };

        public static CytezaSource Create(CytezaSourceConfiguration configuration, ILogger logger)
        {
            var builder = configuration.ConnectionStringBuilder;
            return ParseKind(configuration.ConnectionType) switch
            {
                Kind.IpRouting => new IpRoutingSource(configuration, builder, logger),
                Kind.IpTunneling or Kind.Usb => new BusSdkSource(configuration, builder, logger),
                _ => throw new RecorderConfigurationException($"Source '{configuration.Id}': unknown connection type '{configuration.ConnectionType}'"),
            };
        }

        /// <summary>Lists the interfaces the bus SDK finds: IP interfaces (tunnelling, and routing where offered) and USB interfaces.</summary>
        public static Task<CytezaInterfaceInfo[]> ScanInterfacesAsync() => Task.Run(() =>
        {
            var found = new List<CytezaInterfaceInfo>();
            foreach (var ip in CytezaBus.DiscoverIpDevices())
            {
                found.Add(new CytezaInterfaceInfo(ip.FriendlyName, $"Type=IpTunneling;HostAddress={ip.DiscoveryEndpoint.Address};Port={ip.DiscoveryEndpoint.Port}"));
                if (ip.Supports(Cyteza.Falcon.KnxnetIp.ServiceFamily.Routing, 1))
                    found.Add(new CytezaInterfaceInfo(ip.FriendlyName + " (Routing)", $"Type=IpRouting;MulticastAddress={ip.MulticastAddress};LocalAddress={ip.LocalIPAddress}"));
            }
            foreach (var usb in CytezaBus.GetAttachedUsbDevices())
                found.Add(new CytezaInterfaceInfo(usb.Name, "Type=USB;DevicePath=" + usb.DevicePath));
            return found.ToArray();
        });

        public async Task OpenAsync(CancellationToken cancellationToken = default)
        {
            await OpenCoreAsync(cancellationToken);
            var period = Configuration.ReportBusload;
            if (period > TimeSpan.Zero)
            {
                _periodStart = DateTime.UtcNow;
                _busloadTimer = new Timer(_ => ReportBusload(), null, period, period);
            }
        }

        protected abstract Task OpenCoreAsync(CancellationToken cancellationToken);

        protected abstract Task CloseCoreAsync();

        /// <summary>Hands on one cEMI frame received now.</summary>
        protected void OnFrame(byte[] cemi)
        {
            var now = DateTime.UtcNow;
            lock (_loadSync)
            {
                long second = now.Ticks / TimeSpan.TicksPerSecond;
                if (second != _currentSecond)
                {
                    _currentSecond = second;
                    _currentSecondCount = 0;
                }
                _currentSecondCount++;
                _periodCount++;
                _periodMaximum = Math.Max(_periodMaximum, _currentSecondCount);
            }
            EventReceived?.Invoke(new FrameEvent(now, Configuration.Id, cemi));
        }

        protected void OnMeta(MetaEventType type, string message) => EventReceived?.Invoke(new MetaEvent(DateTime.UtcNow, Configuration.Id, type, message));

        private void ReportBusload()
        {
            BusloadEvent load;
            lock (_loadSync)
            {
                var now = DateTime.UtcNow;
                double seconds = Math.Max((now - _periodStart).TotalSeconds, 1);
                load = new BusloadEvent(now, Configuration.Id, _periodCount / seconds, _periodMaximum);
                _periodStart = now;
                _periodCount = 0;
                _periodMaximum = 0;
            }
            EventReceived?.Invoke(load);
        }

        public async ValueTask DisposeAsync()
        {
            _busloadTimer?.Dispose();
            await CloseCoreAsync();
        }

        protected static string Get(DbConnectionStringBuilder builder, string key, string defaultValue)
            => builder.TryGetValue(key, out var value) && value is string s && s.Length > 0 ? s : defaultValue;
    }

    /// <summary>IP routing: joins the multicast group and reads routing indications (service 0x0530).</summary>
    internal sealed class IpRoutingSource : CytezaSource
    {
        private readonly IPAddress _group;
        private readonly int _port;
        private readonly IPAddress _localAddress;
        private UdpClient _client;
        private Task _receiving;

        public IpRoutingSource(CytezaSourceConfiguration configuration, DbConnectionStringBuilder builder, ILogger logger) : base(configuration, logger)
        {
            try
            {
                _group = IPAddress.Parse(Get(builder, "MulticastAddress", DefaultMulticastAddress));
                _port = int.Parse(Get(builder, "Port", DefaultPort.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture);
                _localAddress = IPAddress.Parse(Get(builder, "LocalAddress", IPAddress.Any.ToString()));
            }
            catch (FormatException ex)
            {
                throw new RecorderConfigurationException($"Source '{configuration.Id}': {ex.Message}", ex);
            }
        }

        protected override Task OpenCoreAsync(CancellationToken cancellationToken)
        {
            var client = new UdpClient(AddressFamily.InterNetwork);
            client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            client.Client.Bind(new IPEndPoint(IPAddress.Any, _port));
            client.JoinMulticastGroup(_group, _localAddress);
            _client = client;
            Logger.LogInformation("Source {0}: joined {1}:{2} on {3}", Configuration.Id, _group, _port, _localAddress);
            OnMeta(MetaEventType.SourceConnected, $"IpRouting {_group}:{_port}");
            _receiving = Task.Run(ReceiveLoopAsync);
            return Task.CompletedTask;
        }

        private async Task ReceiveLoopAsync()
        {
            while (true)
            {
                UdpReceiveResult result;
                try
                {
                    result = await _client.ReceiveAsync();
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (SocketException ex)
                {
                    if (_client == null)
                        return;
                    Logger.LogWarning("Source {0}: {1}", Configuration.Id, ex.Message);
                    continue;
                }
                var packet = result.Buffer;
                // KNXnet/IP header: length 6, version 0x10, service type, total length
                if (packet.Length > 6 && packet[0] == 0x06 && packet[1] == 0x10 && packet[2] == 0x05 && packet[3] == 0x30
                    && ((packet[4] << 8) | packet[5]) == packet.Length)
                    OnFrame(packet.Skip(6).ToArray());
            }
        }

        protected override async Task CloseCoreAsync()
        {
            var client = _client;
            _client = null;
            if (client == null)
                return;
            try
            {
                client.DropMulticastGroup(_group);
            }
            catch (SocketException)
            {
                // closing anyway
            }
            client.Close();
            if (_receiving != null)
                await _receiving;
            OnMeta(MetaEventType.SourceDisconnected, "IpRouting");
        }
    }

    /// <summary>USB and IP tunnelling interfaces through the bus SDK: its group telegrams become cEMI L_Data indications.</summary>
    internal sealed class BusSdkSource : CytezaSource
    {
        private readonly ConnectorParameters _parameters;
        private CytezaBus _bus;

        public BusSdkSource(CytezaSourceConfiguration configuration, DbConnectionStringBuilder builder, ILogger logger) : base(configuration, logger)
        {
            if (ParseKind(configuration.ConnectionType) == Kind.Usb)
                _parameters = new UsbConnectorParameters { DevicePath = Get(builder, "DevicePath", null) };
            else
                _parameters = new IpTunnelingConnectorParameters(
                    Get(builder, "HostAddress", null) ?? throw new RecorderConfigurationException($"Source '{configuration.Id}': no HostAddress"),
                    ushort.Parse(Get(builder, "Port", DefaultPort.ToString(CultureInfo.InvariantCulture)), CultureInfo.InvariantCulture),
                    useNat: bool.TryParse(Get(builder, "UseNAT", "false"), out bool nat) && nat);
        }

        protected override async Task OpenCoreAsync(CancellationToken cancellationToken)
        {
            if (_parameters is UsbConnectorParameters usb && usb.DevicePath == null)
                usb.DevicePath = CytezaBus.GetAttachedUsbDevices().FirstOrDefault()?.DevicePath
                    ?? throw new InvalidOperationException($"Source '{Configuration.Id}': no USB interface attached");
            var bus = new CytezaBus(_parameters);
            bus.GroupMessageReceived += (_, e) => OnFrame(ToCemi(e));
            await bus.ConnectAsync(cancellationToken);
            _bus = bus;
            OnMeta(MetaEventType.SourceConnected, _parameters.ToConnectionString());
        }

        internal static byte[] ToCemi(GroupEventArgs e)
        {
            byte apci = e.EventType switch { GroupEventType.ValueRead => 0x00, GroupEventType.ValueResponse => 0x40, _ => 0x80 };
            byte[] value = e.Value?.Value ?? Array.Empty<byte>();
            bool shortValue = e.EventType == GroupEventType.ValueRead || (e.Value != null && e.Value.SizeInBit <= 6);
            var tpdu = new List<byte> { 0x00, (byte)(apci | (shortValue && value.Length > 0 ? value[0] & 0x3F : 0)) };
            if (!shortValue)
                tpdu.AddRange(value);
            byte priority = e.MessagePriority switch { MessagePriority.System => 0, MessagePriority.Alarm => 2, MessagePriority.High => 1, _ => 3 };
            var frame = new List<byte>
            {
                0x29, 0x00, (byte)(0xB0 | (priority << 2)), 0xE0,
                (byte)(e.SourceAddress.Address >> 8), (byte)e.SourceAddress.Address,
                (byte)(e.DestinationAddress.Address >> 8), (byte)e.DestinationAddress.Address,
                (byte)(tpdu.Count - 1),
            };
            frame.AddRange(tpdu);
            return frame.ToArray();
        }

        protected override Task CloseCoreAsync()
        {
            _bus?.Dispose();
            if (_bus != null)
                OnMeta(MetaEventType.SourceDisconnected, _parameters.ToConnectionString());
            _bus = null;
            return Task.CompletedTask;
        }
    }
}
