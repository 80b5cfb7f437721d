/*
 * Runs a device search over multicast UDP. Search binds one UdpClient per chosen local IPv4
 * address and sends from each a search request that announces the socket's own address and port.
 * It then returns a merged observable in which each socket listens until the wait time elapses or
 * the token cancels. Each usable response becomes a DeviceInfo pushed to the observer. Extended
 * responses go first through the device-information path and then, unless an old data block was
 * handled, through the CaterpillarDib path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Dravevio.DiscoveryLibrary.Cyteza;
using Dravevio.DiscoveryLibrary.Cyteza.Dibs;
using System.Reactive.Linq;

namespace Dravevio.DiscoveryLibrary
{
    public class DiscoveryClient : IDiscoveryClient
    {
        private readonly DiscoveryClientSettings _settings;
        private readonly ILogger _logger;

        public DiscoveryClient()
            : this(new DiscoveryClientSettings(IPAddress.Parse("224.0.23.12"), 3671))
        {
        }

        public DiscoveryClient(DiscoveryClientSettings settings)
            : this(settings, new NullLogger())
        {
        }

        public DiscoveryClient(DiscoveryClientSettings settings, ILogger logger)
        {
            _settings = settings;
            _logger = logger;
        }

        public async Task<IObservable<DeviceInfo>> Search(TimeSpan waitTime, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Without a configured interface, the host's own name resolution supplies the local
            // addresses, keeping IPv4 ones and dropping loopback.
            var addresses = _settings.InterfaceAddress != null ? new[] { _settings.InterfaceAddress } : Dns.GetHostAddresses(Dns.GetHostName())
                .Where(ipAddress => ipAddress.AddressFamily == AddressFamily.InterNetwork)
                .Where(ipAddress => !IPAddress.IsLoopback(ipAddress));

            // Port 0 lets the system pick a free port per socket; that port is advertised in the
            // request so replies come back to this socket.
            var udpClients = addresses
                .Select(ipAddress => new UdpClient(new IPEndPoint(ipAddress, 0)))
                .ToList();

            var multicastEndpoint = new IPEndPoint(_settings.MulticastAddress, _settings.Port);

            var sendTasks = udpClients
                .Select(udpClient =>
                {
                    // The header starts as a plain search request, but the frame constructor
                    // resets its service to the extended one because the body is an extended
                    // request. The SRP list is empty.
                    var frame = new CytezaNetIpFrame(
                        new CytezaNetIpHeader(ServiceIdentifier.SEARCH_REQUEST),
                        new CytezaNetIpSearchRequestExtended(
                            new HpaiDiscoveryEndpoint(
                                HostProtocolCode.IPV4_UDP,
                                ((IPEndPoint)udpClient.Client.LocalEndPoint).Address,
                                (ushort)((IPEndPoint)udpClient.Client.LocalEndPoint).Port),
                            new List<Cyteza.Srps.SrpBlock>()));

                    return udpClient.SendAsync(frame.AsBytes, frame.AsBytes.Length, multicastEndpoint);
                })
                .ToArray();

            // If any send fails, all sockets are closed before rethrowing, and no observable is
            // returned.
            try
            {
                await Task.WhenAll(sendTasks);
            }
            catch
            {
                udpClients.ForEach(udpClient => udpClient.Close());
                throw;
            }

            // One delay task bounds all sockets. Cancelling the token completes it early, and the
            // loops end the same way as on a timeout. The timer starts now, before anyone
            // subscribes.
            var waitTask = Task.Delay(waitTime, cancellationToken);

            // Observable.Create defers its body, so receiving on a socket starts only when the
            // result is subscribed.
            var deviceStreams = udpClients.Select(udpClient => Observable.Create<DeviceInfo>(async (observer, ct) =>
            {
                // Starts as a completed dummy so the await after the loop is valid even if the
                // loop never runs.
                Task<UdpReceiveResult> receiveTask = Task.FromResult(new UdpReceiveResult());

                // ct is the subscription's token, cancelled when the subscriber disposes. It is
                // checked only between receives.
                while (!ct.IsCancellationRequested)
                {
                    receiveTask = udpClient.ReceiveAsync();

                    // When the delay wins, the receive stays pending. Closing the socket after the
                    // loop ends it, and the resulting ObjectDisposed or Socket exception is
                    // swallowed.
                    if (receiveTask != await Task.WhenAny(receiveTask, waitTask))
                    {
                        // Time is up.
                        break;
                    }

                    CytezaNetIpFrame frame;
                    // Datagrams the parser rejects with ArgumentException are logged and skipped
                    // instead of ending the stream. A failed receive instead throws from Result
                    // and ends this stream with an error.
                    try
                    {
                        frame = new CytezaNetIpFrame(receiveTask.Result.Buffer);
                    }
                    catch (ArgumentException e)
                    {
                        _logger.Log($"Exception during parsing received CYTEZA frame: {e.Message}");
                        _logger.Log(e.ToString());
                        continue;
                    }

                    _logger.Log($"Got {frame.Header.Service} from: {receiveTask.Result.RemoteEndPoint.Address}:{receiveTask.Result.RemoteEndPoint.Port}");

                    switch (frame.Body)
                    {
                        case CytezaNetIpSearchRequest searchRequest:
                            // For not looping back local announcements.
                            break;

                        // Plain responses yield a device with no properties or blocks.
                        case CytezaNetIpSearchResponse searchResponse:
                            observer.OnNext(new DeviceInfo(
                                                searchResponse.Endpoint.IPAddress,
                                                searchResponse.DeviceInformation.DeviceFriendlyName,
                                                searchResponse.DeviceInformation.DeviceMacAddress,
                                                properties: null,
                                                dibs: null)
                            { LocalInterfaceIPAddress = ((IPEndPoint)udpClient.Client.LocalEndPoint).Address });
                            break;

                        // A response that carries a device information block but no old data block
                        // is reported once here and can be reported again from a CaterpillarDib,
                        // so one response may yield two DeviceInfo items.
                        case CytezaNetIpSearchResponseExtended searchResponseExtended:
                            if (!CheckIfObsoleteResponseAndHandleItIfNecessary(searchResponseExtended, udpClient, observer))
                                HandleCaterpillarResponse(searchResponseExtended, udpClient, observer);
                            break;
                    }
                }

                // Completion is signalled before the socket closes.
                observer.OnCompleted();
                udpClient.Close();
                try
                {
                    await receiveTask;
                }
                catch (ObjectDisposedException)
                {
                }
                catch (SocketException)
                {
                }
            }));

            // Merge interleaves the per-socket streams and completes once each of them has
            // completed.
            return deviceStreams.Merge();
        }

        /// <summary>
        /// Reports a device only when the response holds a device information block, attaching the
        /// old data block's properties when one is present. Returns true only in that last case.
        /// SingleOrDefault throws if either block type appears more than once.
        /// </summary>
        private bool CheckIfObsoleteResponseAndHandleItIfNecessary(CytezaNetIpSearchResponseExtended response, UdpClient udpClient, IObserver<DeviceInfo> observer)
        {
            var ret = false;
            var deviceInformartionDib = response.Dibs.OfType<DeviceInformationDib>().SingleOrDefault();
            if (deviceInformartionDib != null)
            {
                ICollection<Property> properties = null;
                var oldCaterpillarDataDib = response.Dibs.OfType<OldCaterpillarDataDib>().SingleOrDefault();
                if (oldCaterpillarDataDib != null)
                {
                    properties = oldCaterpillarDataDib.Properties;
                    ret = true;
                }

                observer.OnNext(new DeviceInfo(
                                    response.Endpoint.IPAddress,
                                    deviceInformartionDib.DeviceFriendlyName,
                                    deviceInformartionDib.DeviceMacAddress,
                                    properties,
                                    response.Dibs)
                { LocalInterfaceIPAddress = ((IPEndPoint)udpClient.Client.LocalEndPoint).Address });

                return ret;
            }

            return ret;
        }

        /// <summary>
        /// Builds a device only from a CaterpillarDib, using the block's own address, name and MAC
        /// rather than the response endpoint, with an empty property array. Responses without such
        /// a block are ignored, and a duplicate block makes SingleOrDefault throw.
        /// </summary>
        private void HandleCaterpillarResponse(CytezaNetIpSearchResponseExtended response, UdpClient client, IObserver<DeviceInfo> observer)
        {
            var caterpillarDib = response.Dibs.OfType<CaterpillarDib>().SingleOrDefault();

            if (caterpillarDib == null)
                return;

            observer.OnNext(new DeviceInfo(
                                caterpillarDib.IPAddress,
                                caterpillarDib.DeviceName,
                                new PhysicalAddress(caterpillarDib.MACAddress),
                                Enumerable.Empty<Property>().ToArray(),
                                new DibBlock[] { caterpillarDib })
            { LocalInterfaceIPAddress = ((IPEndPoint)client.Client.LocalEndPoint).Address });
        }

        /// <summary>
        /// Multicast target of the search. Port is an int here and goes straight into the
        /// IPEndPoint.
        /// </summary>
        public class DiscoveryClientSettings
        {
            public DiscoveryClientSettings(IPAddress multicastAddress, int port)
            {
                MulticastAddress = multicastAddress;
                Port = port;
            }

            public IPAddress MulticastAddress { get; }

            public int Port { get; }

            /// <summary>
            /// The one local address to search from; when null, every non-loopback IPv4 address of this host.
            /// </summary>
            public IPAddress InterfaceAddress { get; set; }
        }
    }
}
