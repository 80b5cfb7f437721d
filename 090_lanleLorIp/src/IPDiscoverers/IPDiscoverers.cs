/*
 * Finds network devices in two ways. CytezaDiscoverer has a discovery client search a multicast
 * group, builds a device from each reply through an injected factory, filters it with a predicate
 * and blocks until the reply stream ends. SearchTask broadcasts one request per distinct discovery
 * string from a local address and offers each UDP reply, decoded as UTF-8, to the specific
 * discoverers in turn. The first that accepts builds and initializes the device, which is then
 * raised through IpDeviceDiscovered. The specific discoverers differ in the text they match and
 * the device they create, and the QA/S and QG/S ones share request settings through
 * QasDiscovererBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using lanleLor.Base.Interfaces;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dravevio.DiscoveryLibrary;
using lanleLor.Ip.Communication;
using lanleLor.Ip.Devices;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Interfaces;
using lanleLor.Utils.Pool;
using lanleLor.Utils.Firewall;
using UdpClient = lanleLor.Utils.UdpClientListener;

namespace lanleLor.Ip.IPDiscoverers
{
    /// <summary>
    /// Runs discovery through the discovery client library and collects the devices built by the
    /// injected factory; each Search call blocks its caller until the client's result stream
    /// completes or fails.
    /// </summary>
    public class CytezaDiscoverer : IIpDiscoverer
    {
        /// <summary>
        /// Shared by the concurrent per-reply tasks in Search, so additions are made under a lock
        /// on the list itself; nothing in this class removes entries, so the results of successive
        /// searches accumulate.
        /// </summary>
        private readonly List<IIPDevice> _discoveredDevices = new List<IIPDevice>();

        private readonly IDeviceFactory _deviceFactory;
        private readonly int _port;
        /// <summary>
        /// Converted to a TimeSpan and passed to the client's Search; it is read at the start of
        /// each search, so a change affects only the next search.
        /// </summary>
        public int SearchTimeout { get; set; } = 8000;

        /// <summary>Where the standard search request is sent (the search multicast group); a setting, so that a search can be pointed at this machine.</summary>
        public static IPAddress SearchAddress { get; set; } = IPAddress.Parse("224.0.23.12");

        /// <summary>The one local address to search from; null searches from every non-loopback address.</summary>
        public static IPAddress SearchInterfaceAddress { get; set; }

        public IEnumerable<IIPDevice> DiscoveredDevices => _discoveredDevices;
        public event EventHandler<IIPDevice> OnDeviceDiscovered;
        public event EventHandler OnDiscoveryFinished;

        public CytezaDiscoverer(IDeviceFactory deviceFactory, int port)
        {
            _deviceFactory = deviceFactory;
            _port = port;
        }

        public CytezaDiscoverer(IDeviceFactory deviceFactory) : this(deviceFactory, 3671)
        {
        }

        public void Search(DeviceType deviceType)
        {
            Search(dev => dev.DeviceType == deviceType);
        }

        /// <summary>
        /// Keeps only devices whose type matches and whose MAC equals the given one; a device with
        /// a null MAC throws inside the predicate, which the per-reply catch logs.
        /// </summary>
        public void Search(DeviceType deviceType, Utils.MACAddress macAddress)
        {
            Search(dev => dev.DeviceType == deviceType && dev.MAC.Equals(macAddress));
        }

        /// <summary>
        /// Accepts every device the factory manages to build.
        /// </summary>
        public void Search()
        {
            Search(dev => true);
        }

        /// <summary>
        /// Settings combine SearchAddress, this instance's port and SearchInterfaceAddress, the two
        /// static ones being shared by every instance. Each reply becomes an Observable.FromAsync
        /// that builds the device, and Merge lets these run concurrently. OnDiscoveryFinished fires
        /// from both the completion and the error callback, and the TaskCompletionSource lets the
        /// final Wait block until one of them runs.
        /// </summary>
        private void Search(Func<IIPDevice, bool> predicate)
        {
            var c = new DiscoveryClient(new DiscoveryClient.DiscoveryClientSettings(SearchAddress, _port) { InterfaceAddress = SearchInterfaceAddress }, new DiscoveryLoggerAdapter());
            var taskCompletionSource = new TaskCompletionSource<object>();
            // .Result blocks until the client has produced its stream of replies; a fault there
            // surfaces as an AggregateException from this call, before any event is raised.
            c.Search(TimeSpan.FromMilliseconds(SearchTimeout))
                .Result
                .Select(deviceInfo => Observable.FromAsync(async () =>
                {
                    Base.Logger.Logger.GetLogger().LogDebug(null, $"Received response from {deviceInfo?.IPAddress} on {deviceInfo?.LocalInterfaceIPAddress} on Thread: {Thread.CurrentThread.ManagedThreadId}");
                    
                    try {
                        // The factory may return null for replies it can't turn into a device;
                        // that case is logged and skipped rather than failing the stream.
                        var device = await _deviceFactory.CreateDevice(deviceInfo);
                        if (device == null) {
                            Base.Logger.Logger.GetLogger().LogError($"Failed to create IP device from response from {deviceInfo.IPAddress} ({deviceInfo.DeviceFriendlyName})");
                            return;
                        }

                        // The predicate is applied to the built device, not the raw reply, so
                        // every reply costs a factory call even when it is then filtered out.
                        if (predicate(device)) {
                            Base.Logger.Logger.GetLogger().LogDebug(null, $"Adding discovered device to result collection ({device.DeviceType}, {device.IPAddress})");

                            // The lock guards against concurrent adds from the merged tasks; the
                            // event is raised outside the lock, possibly on a pool thread.
                            lock (_discoveredDevices) _discoveredDevices.Add(device);
                            OnDeviceDiscovered?.Invoke(this, device);
                        } else {
                            Base.Logger.Logger.GetLogger().LogDebug(null, $"Skipping discovered device ({device.DeviceType}, {device.IPAddress})");
                        }
                    } catch (Exception e) {
                        Base.Logger.Logger.GetLogger().LogError("Failed to create device. Reason: " + e.Message);
                    }
                })).Merge().Subscribe(_ => { }, err => {
                    OnDiscoveryFinished?.Invoke(this, EventArgs.Empty);
                    // Faulting the source makes the Wait below throw an AggregateException
                    // wrapping err, after OnDiscoveryFinished has already run.
                    taskCompletionSource.SetException(err);
                }, () => {
                    OnDiscoveryFinished?.Invoke(this, EventArgs.Empty);
                    taskCompletionSource.SetResult(null);
                });
            // Blocks the calling thread for the whole search; Search returns only once the stream
            // has completed or failed.
            taskCompletionSource.Task.Wait();
        }

        /// <summary>
        /// Bridges the discovery library's ILogger to the application logger, writing every message
        /// at info level.
        /// </summary>
        public class DiscoveryLoggerAdapter : ILogger
        {
            private readonly Base.Logger.Logger _logger;

            public DiscoveryLoggerAdapter()
            {
                _logger = Base.Logger.Logger.GetLogger();
            }

            public void Log(string msg)
            {
                // Because of ?., messages are dropped if GetLogger returned null at construction.
                _logger?.LogInfo(msg);
            }
        }
    }

    /// <summary>
    /// Accepts replies naming AC/S 1.1.1 with or without the space and builds an Acs111Device on
    /// the injected device communication.
    /// </summary>
    public class Acs111Discoverer : SpecificIpDiscovererBase
    {
        public Acs111Discoverer(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager, IFirmwareProvider firmwareProvider, IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider) : base(udpClientManager, firmwareProvider, deviceComunication, networkInterfacesInformationProvider)
        {
        }

        public override IpDevice GetNewDeviceInstance()
        {
            return new Acs111Device(DeviceCommunication, NetworkInterfacesInformationProvider);
        }

        public override bool InitialAccept(string response)
        {
            // Contains on a null response throws; InitializeDevice in SearchTask catches that and
            // treats it as no match.
            return response.Contains("AC/S1.1.1") || response.Contains("AC/S 1.1.1");
        }
    }

    /// <summary>
    /// Same as Acs111Discoverer, for version 1.2.1.
    /// </summary>
    public class Acs121Discoverer : SpecificIpDiscovererBase
    {
        public Acs121Discoverer(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager, IFirmwareProvider firmwareProvider, IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider) : base(udpClientManager, firmwareProvider, deviceComunication, networkInterfacesInformationProvider)
        {
        }

        public override IpDevice GetNewDeviceInstance()
        {
            return new Acs121Device(DeviceCommunication, NetworkInterfacesInformationProvider);
        }

        public override bool InitialAccept(string response)
        {
            return response.Contains("AC/S1.2.1") || response.Contains("AC/S 1.2.1");
        }
    }

    public class Qas1161Discoverer : QasDiscovererBase
    {
        public Qas1161Discoverer(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager, IFirmwareProvider firmwareProvider, IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider) : base(udpClientManager, firmwareProvider, deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Qas1161;
        }

        public override IpDevice GetNewDeviceInstance()
        {
            // The injected deviceComunication is only passed on to the base; the device built here
            // gets its own NullDeviceCommunication.
            return new Qas1161(new NullDeviceCommunication(), NetworkInterfacesInformationProvider);
        }

        public override bool InitialAccept(string response)
        {
            // Substring match: "DeviceType=QA/S1.16.1" and "DeviceType=QA/S 1.16.1" both pass,
            // while any other spacing, such as two spaces, does not.
            return !string.IsNullOrEmpty(response) && (response.Contains("DeviceType=QA/S 1.16.1") || response.Contains("DeviceType=QA/S1.16.1"));
        }
    }

    public class Qas1641Discoverer : QasDiscovererBase
    {
        public Qas1641Discoverer(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager, IFirmwareProvider firmwareProvider, IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider) : base(udpClientManager, firmwareProvider, deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Qas1641;
        }

        public override IpDevice GetNewDeviceInstance()
        {
            return new Qas1641(new NullDeviceCommunication(), NetworkInterfacesInformationProvider);
        }

        public override bool InitialAccept(string response)
        {
            return !string.IsNullOrEmpty(response) && (response.Contains("DeviceType=QA/S 1.64.1") || response.Contains("DeviceType=QA/S1.64.1"));
        }
    }

    public class Qas3161Discoverer : QasDiscovererBase
    {
        public Qas3161Discoverer(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager, IFirmwareProvider firmwareProvider, IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider) : base(udpClientManager, firmwareProvider, deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Qas3161;
        }

        public override IpDevice GetNewDeviceInstance()
        {
            return new Qas3161(new NullDeviceCommunication(), NetworkInterfacesInformationProvider);
        }

        public override bool InitialAccept(string response)
        {
            // Looser than the Contains checks: ".*" lets anything sit between "QA" and "S", and
            // "\s*" allows any whitespace before the version. For example, "DeviceType=QA/S
            // 3.16.1" matches through "/" and one space, and "DeviceType=QA/S3.16.1" matches with
            // none. The dots are escaped, so "3x16x1" does not match.
            return !string.IsNullOrEmpty(response) && Regex.IsMatch(response, @"DeviceType=QA.*S\s*3\.16\.1");
        }
    }

    public class Qas3641Discoverer : QasDiscovererBase
    {
        public Qas3641Discoverer(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager, IFirmwareProvider firmwareProvider, IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider) : base(udpClientManager, firmwareProvider, deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Qas3641;
        }

        public override IpDevice GetNewDeviceInstance()
        {
            return new Qas3641(new NullDeviceCommunication(), NetworkInterfacesInformationProvider);
        }

        public override bool InitialAccept(string response)
        {
            // Same pattern as Qas3161Discoverer, with version 3.64.1.
            return !string.IsNullOrEmpty(response) && Regex.IsMatch(response, @"DeviceType=QA.*S\s*3\.64\.1");
        }
    }

    public class Qas4161Discoverer : QasDiscovererBase
    {
        public Qas4161Discoverer(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager, IFirmwareProvider firmwareProvider, IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider) : base(udpClientManager, firmwareProvider, deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Qas4161;
        }

        public override IpDevice GetNewDeviceInstance()
        {
            return new Qas4161(new NullDeviceCommunication(), NetworkInterfacesInformationProvider);
        }

        public override bool InitialAccept(string response)
        {
            return !string.IsNullOrEmpty(response) && Regex.IsMatch(response, @"DeviceType=QA.*S\s*4\.16\.1");
        }
    }

    public class Qas4641Discoverer : QasDiscovererBase
    {
        public Qas4641Discoverer(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager, IFirmwareProvider firmwareProvider, IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider) : base(udpClientManager, firmwareProvider, deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Qas4641;
        }

        public override IpDevice GetNewDeviceInstance()
        {
            return new Qas4641(new NullDeviceCommunication(), NetworkInterfacesInformationProvider);
        }

        public override bool InitialAccept(string response)
        {
            return !string.IsNullOrEmpty(response) && Regex.IsMatch(response, @"DeviceType=QA.*S\s*4\.64\.1");
        }
    }

    /// <summary>
    /// Gives every QA/S and QG/S discoverer the same destination port, request text and expected
    /// response marker, so SearchTask's grouping by DiscoveryString sends one broadcast for all of
    /// them.
    /// </summary>
    public abstract class QasDiscovererBase : SpecificIpDiscovererBase
    {
        protected QasDiscovererBase(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager, IFirmwareProvider firmwareProvider, IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(udpClientManager, firmwareProvider, deviceComunication, networkInterfacesInformationProvider)
        {
            DiscoveryDestinationPort = 1900;
            DiscoveryString = "DISCOVERY_SEARCH_REQUEST\r\n\r\n";
            DiscoveryResponse = "DISCOVERY_SEARCH_RESPONSE";

            // Called after the three assignments so that it runs with these values in place;
            // subclass constructors set DeviceType only after this constructor has returned.
            InitializeDiscoveryBytes();
        }
    }

    /// <summary>
    /// Shares the QA/S request settings; only the match text and the device class differ.
    /// </summary>
    public class Qgs4641Discoverer : QasDiscovererBase
    {
        public Qgs4641Discoverer(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager, IFirmwareProvider firmwareProvider, IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider) : base(udpClientManager, firmwareProvider, deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Qgs4641;
        }

        public override IpDevice GetNewDeviceInstance()
        {
            return new Qgs4641(new NullDeviceCommunication(), NetworkInterfacesInformationProvider);
        }

        public override bool InitialAccept(string response)
        {
            return !string.IsNullOrEmpty(response) && (response.Contains("DeviceType=QG/S 4.64.1") || response.Contains("DeviceType=QG/S4.64.1"));
        }
    }

    public class Qgs4161Discoverer : QasDiscovererBase
    {
        public Qgs4161Discoverer(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager, IFirmwareProvider firmwareProvider, IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider) : base(udpClientManager, firmwareProvider, deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Qgs4161;
        }

        public override IpDevice GetNewDeviceInstance()
        {
            return new Qgs4161(new NullDeviceCommunication(), NetworkInterfacesInformationProvider);
        }

        public override bool InitialAccept(string response)
        {
            return !string.IsNullOrEmpty(response) && (response.Contains("DeviceType=QG/S 4.16.1") || response.Contains("DeviceType=QG/S4.16.1"));
        }
    }

    public class Qgs3641Discoverer : QasDiscovererBase
    {
        public Qgs3641Discoverer(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager, IFirmwareProvider firmwareProvider, IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider) : base(udpClientManager, firmwareProvider, deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Qgs3641;
        }

        public override IpDevice GetNewDeviceInstance()
        {
            return new Qgs3641(new NullDeviceCommunication(), NetworkInterfacesInformationProvider);
        }

        public override bool InitialAccept(string response)
        {
            return !string.IsNullOrEmpty(response) && (response.Contains("DeviceType=QG/S 3.64.1") || response.Contains("DeviceType=QG/S3.64.1"));
        }
    }

    public class Qgs3161Discoverer : QasDiscovererBase
    {
        public Qgs3161Discoverer(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager, IFirmwareProvider firmwareProvider, IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider) : base(udpClientManager, firmwareProvider, deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Qgs3161;
        }

        public override IpDevice GetNewDeviceInstance()
        {
            return new Qgs3161(new NullDeviceCommunication(), NetworkInterfacesInformationProvider);
        }

        public override bool InitialAccept(string response)
        {
            return !string.IsNullOrEmpty(response) && (response.Contains("DeviceType=QG/S 3.16.1") || response.Contains("DeviceType=QG/S3.16.1"));
        }
    }

    /// <summary>
    /// Hands a NullDeviceCommunication to the base itself, so this discoverer takes no
    /// communication argument.
    /// </summary>
    public class RpiDiscoverer : SpecificIpDiscovererBase
    {
        public RpiDiscoverer(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager, IFirmwareProvider firmwareProvider, INetworkInterfacesInformationProvider networkInterfacesInformationProvider) : base(udpClientManager, firmwareProvider, new NullDeviceCommunication(), networkInterfacesInformationProvider)
        {
        }

        public override IpDevice GetNewDeviceInstance()
        {
            return new RpiDevice();
        }

        public override bool InitialAccept(string response)
        {
            // Broad match: any non-empty response containing "RPI" anywhere is accepted, so its
            // place in the discoverer list matters in ProcessResponse.
            return !string.IsNullOrEmpty(response) && response.Contains("RPI");
        }
    }

    /// <summary>
    /// Runs one broadcast search from one local address. Replies from the UDP listener are
    /// processed on pool threads and reported through IpDeviceDiscovered, while _dataIsStillComming
    /// lets arriving data prolong the wait.
    /// </summary>
    class SearchTask
    {
        /// <summary>
        /// Length in milliseconds of each quiet period the search waits for replies.
        /// </summary>
        protected internal const int DefaultWaitingTimeAfterSendingDiscoverRequest = 5000;

        /// <summary>
        /// Set by the receive handler and cleared by the wait loop in Search; it is per instance,
        /// so concurrent Search calls on one SearchTask share it.
        /// </summary>
        private bool _dataIsStillComming;
        private readonly IEnumerable<ISpecificIpDiscoverer> _specificIpDiscoverers;
        private readonly IDeviceTypeRenderer _deviceTypeRenderer;
        private readonly IFirewallIssueReporter _firewallIssueReporter;
        public event EventHandler<IpDevice> IpDeviceDiscovered;

        public SearchTask(IDeviceTypeRenderer deviceTypeRenderer, IEnumerable<ISpecificIpDiscoverer> specificIpDiscoverers, IFirewallIssueReporter firewallIssueReporter)
        {
            _deviceTypeRenderer = deviceTypeRenderer;
            _specificIpDiscoverers = specificIpDiscoverers;
            _firewallIssueReporter = firewallIssueReporter;
        }

        /// <summary>
        /// Errors raised inside the listener block are caught, so the returned task completes
        /// normally once replies stop for a full quiet period. Socket errors also go to the
        /// firewall reporter.
        /// </summary>
        public Task Search(IPAddress localIpAddress)
        {
            return Task.Run(async () =>
            {
                // Port 0 lets the operating system pick a free local port, and replies come back
                // to that port.
                var localIpEndpoint = new IPEndPoint(localIpAddress, 0);

                // Discoverers with the same DiscoveryString collapse to the first one, so each
                // distinct request is sent once, and that first discoverer also supplies the
                // destination port. For example, if all ten QA/S and QG/S discoverers are
                // registered, they share one string, so a single request goes to port 1900 for all
                // of them.
                var specificIpDiscoverers = _specificIpDiscoverers
                                            .GroupBy(discoverer => discoverer.DiscoveryString)
                                            .Select(g => g.First())
                                            .ToArray();

                Base.Logger.Logger.GetLogger().LogInfo($"IP discovery running on interface with {localIpAddress}");
                // Set before the listener starts so that the first pass of the wait loop always
                // runs.
                _dataIsStillComming = true;

                using (var udpClientListener = new UdpClient())
                {
                    try
                    {
                        // The handler is attached before Start so that no early reply is missed.
                        udpClientListener.DataReceived += UdpListenerDataReceived;
                        udpClientListener.Start(localIpEndpoint);

                        // Requests go concurrently to the limited broadcast address on each
                        // discoverer's port, and the listener bound above receives the replies.
                        await Task.WhenAll(specificIpDiscoverers.Select(async ds =>
                        {
                            return await udpClientListener.SendTo(
                                    new IPEndPoint(IPAddress.Broadcast, (int)ds.DiscoveryDestinationPort)
                                    , ds.DiscoveryBytes);
                        }).ToArray());

                        // Each pass clears the flag and waits one quiet period; a reply during the
                        // delay sets the flag again and buys another period. For example, replies
                        // at 2 s and 7 s set the flag in the first and second delays, the third
                        // delay (10–15 s) sees none, and the loop ends at 15 s.
                        while (_dataIsStillComming)
                        {
                            _dataIsStillComming = false;
                            await Task.Delay(DefaultWaitingTimeAfterSendingDiscoverRequest);
                        }
                    }
                    catch (System.Net.Sockets.SocketException e)
                    {
                        Base.Logger.Logger.GetLogger()
                            .LogError(e, "Error ({0}) when searching over {1}. Error code: {2}. Socket error code {3}", e.Message, localIpAddress, e.ErrorCode, e.SocketErrorCode);

                        // Socket errors are treated as a possible firewall problem and passed to
                        // the reporter as well as logged.
                        _firewallIssueReporter.ReportFirewallProblem(e);
                    }
                    catch (Exception e)
                    {
                        Base.Logger.Logger.GetLogger()
                            .LogError(e, "Exception type: {0}", e.GetType());
                        Base.Logger.Logger.GetLogger()
                            .LogError(e, "Error ({0}) when searching over {1}", e.Message, localIpAddress);
                    }
                    finally
                    {
                        // Detached in finally, before the listener is disposed, so no further
                        // events reach this instance. Replies already queued to Task.Run may still
                        // finish after the returned task completes.
                        udpClientListener.DataReceived -= UdpListenerDataReceived;
                        Base.Logger.Logger.GetLogger().LogInfo($"IP discovery running on interface with {localIpAddress} is done.");
                    }
                }
            });
        }

        /// <summary>
        /// Runs on the listener's receive path. It marks activity and queues decoding and matching
        /// to a pool task so that the listener is not held up. It is virtual, so a subclass can
        /// change how received data is handled.
        /// </summary>
        protected virtual void UdpListenerDataReceived(object sender, lanleLor.Utils.UdpListenerEventArgs e)
        {
            try
            {
                _dataIsStillComming = true;

                Task.Run(() => {
                    try
                    {
                        // Every datagram is decoded as UTF-8 and handed on as text, since the
                        // matchers look only at strings.
                        var response = Encoding.UTF8.GetString(e.ReceivedData);
                        ProcessResponse(response, e.LocalIPAddress, e.RemoteIPAddress);
                    }
                    catch (Exception ex)
                    {
                        Base.Logger.Logger.GetLogger().LogError("Failed to handle data received from UDP. Reason: " + ex.Message);
                    }
                });
            }
            catch (Exception ex)
            {
                Base.Logger.Logger.GetLogger().LogError(ex, "Error when decoding received data ({0})", ex.Message);
            }
        }

        /// <summary>
        /// Offers the response to every discoverer in injected order, not to the deduplicated set,
        /// and stops at the first that accepts and initializes. A response that none accepts is
        /// dropped silently.
        /// </summary>
        private void ProcessResponse(string response, IPAddress localIpAddress, IPAddress remoteIpAddress)
        {
            foreach (var specificIpDiscoverer in _specificIpDiscoverers)
            {
                var accept = InitializeDevice(specificIpDiscoverer, response, localIpAddress, remoteIpAddress);
                if (accept)
                    break;
            }
        }

        /// <summary>
        /// Returns true only when the discoverer accepted and the device was built, initialized and
        /// reported. Any exception along the way, including one thrown by an IpDeviceDiscovered
        /// handler, is logged and turned into false, which lets ProcessResponse try the next
        /// discoverer.
        /// </summary>
        private bool InitializeDevice(ISpecificIpDiscoverer specificIpDiscoverer, string response, IPAddress localIpAddress, IPAddress remoteIpAddress)
        {
            try
            {
                var accept = specificIpDiscoverer.InitialAccept(response);
                if (!accept)
                    return accept;

                var newDevice = specificIpDiscoverer.GetNewDeviceInstance();
                // Records the local interface address the reply arrived on, not the remote
                // sender's address.
                newDevice.IPAddressUsedToFindDevice = localIpAddress;
                newDevice.Initialize(response);

                // Rendered after Initialize, so it uses DeviceType as it stands once the response
                // has been applied.
                newDevice.DeviceTypeRendered = _deviceTypeRenderer.RenderDeviceType(newDevice.DeviceType);

                IpDeviceDiscovered?.Invoke(this, newDevice);

                return accept;
            }
            catch (Exception ex)
            {
                Base.Logger.Logger.GetLogger().LogError(ex, "Error when initializing device ({0}) using response from {1}", specificIpDiscoverer, localIpAddress);
                return false;
            }
        }
    }
}
