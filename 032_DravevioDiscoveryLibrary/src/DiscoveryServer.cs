/*
 * Answers discovery searches on a UDP socket bound in the constructor to a configured interface
 * and port. The socket joins the multicast group once for each local address passed to
 * NotifyThatDiscoveryServerAddressHasChanged, and Dispose drops each recorded membership before
 * disposing the socket. Start runs a long-running loop that receives and parses datagrams. It
 * replies to extended search requests with one block made by the caller's callback, wrapping that
 * block in an old data block when the request asks for that type. Unparsable datagrams, connection
 * resets and errors building a reply are logged and skipped; any other exception ends the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Dravevio.DiscoveryLibrary.Cyteza;
using Dravevio.DiscoveryLibrary.Cyteza.Dibs;
using Dravevio.DiscoveryLibrary.Cyteza.Srps;

namespace Dravevio.DiscoveryLibrary
{
    public class DiscoveryServer : IDisposable
    {
        private readonly UdpClient _server;
        private readonly DiscoveryServerSettings _settings;
        private readonly ILogger _logger;

        public bool IsRunning { get; }

        public DiscoveryServer()
            : this(new DiscoveryServerSettings(IPAddress.Parse("224.0.23.12"), IPAddress.Any, 3671))
        {
        }

        public DiscoveryServer(DiscoveryServerSettings settings)
            : this(settings, new NullLogger())
        {
        }

        /// <summary>
        /// Local addresses already joined to the group. The set doubles as the lock for joins and
        /// lists the memberships Dispose drops.
        /// </summary>
        private readonly HashSet<IPAddress> _joinedMulticastGroups = new HashSet<IPAddress>();

        public DiscoveryServer(DiscoveryServerSettings settings, ILogger logger)
        {
            _settings = settings;
            _logger = logger;
            // The socket binds here, so a port already in use makes construction throw
            // SocketException.
            _server = new UdpClient(new IPEndPoint(settings.InterfaceAddress, settings.Port));
        }

        /// <summary>
        /// Joins the group on the given local address at most once. Repeat calls for that address
        /// are logged and ignored. If the join throws, the address is not recorded, so a later call
        /// retries it.
        /// </summary>
        public void NotifyThatDiscoveryServerAddressHasChanged(IPAddress ipAddress)
        {
            lock (_joinedMulticastGroups)
            {
                if (_joinedMulticastGroups.Contains(ipAddress))
                {
                    _logger?.Log($"Request for joining {ipAddress} to multicast group has already been sent before.");
                    return;
                }

                _logger?.Log($"Joining multicast group using IP address {ipAddress}");
                _server.JoinMulticastGroup(_settings.MulticastAddress, ipAddress);
                _joinedMulticastGroups.Add(ipAddress);
            }
        }

        /// <summary>
        /// The returned task completes once the loop has been started, not when it ends. StartNew
        /// with an async lambda yields a nested task, and only the outer one is awaited here. A
        /// token already cancelled when Start is called makes Start throw.
        /// </summary>
        public async Task Start(Func<CytezaNetIpFrame, DibBlock> dibBlockCreator, IPAddress serverIpAddress, CancellationToken cancellationToken = default(CancellationToken))
        {
            await Task.Factory.StartNew(
                async () =>
                {
                    try
                    {
                        while (!cancellationToken.IsCancellationRequested)
                        {
                            UdpReceiveResult udpReceiveResult;
                            CytezaNetIpFrame requestFrame;
                            try
                            {
                                // WithCancellation throws CanceledException when the token fires.
                                // Nothing in this block catches it, so it reaches the outer
                                // handler, which logs it and ends the loop.
                                udpReceiveResult = await _server.ReceiveAsync().WithCancellation(cancellationToken);
                                requestFrame = new CytezaNetIpFrame(udpReceiveResult.Buffer);
                            }
                            catch (SocketException e)
                            {
                                // ConnectionReset can show up on a UDP receive after an earlier
                                // send was refused by its target. It is logged and skipped so one
                                // vanished peer does not stop the server.
                                if (e.SocketErrorCode == SocketError.ConnectionReset)
                                {
                                    _logger.Log(
                                        $"DiscoveryServer.Start(): Socket exception with message {e.Message} - SocketErrorCode: {e.ErrorCode}. Reason: {SocketError.ConnectionReset}");
                                    continue;
                                }

                                throw;
                            }
                            catch (ArgumentException e)
                            {
                                _logger.Log($"DiscoveryServer.Start(): Exception during parsing received CYTEZA frame: {e.Message}");
                                continue;
                            }

                            // Only extended search requests get an answer. Other parsed bodies, or
                            // none, fall through without a reply.
                            switch (requestFrame.Body)
                            {
                                case CytezaNetIpSearchRequestExtended searchRequest:
                                    CytezaNetIpFrame response;
                                    var localPort = ((IPEndPoint)_server.Client.LocalEndPoint).Port;
                                    try
                                    {
                                        // With no callback there is nothing to send; continue
                                        // moves on to the next receive.
                                        if (dibBlockCreator == null)
                                            continue;

                                        var searchRequestExtended = (CytezaNetIpSearchRequestExtended)requestFrame.Body;

                                        var deviceInfoDib = dibBlockCreator(requestFrame);

                                        // If the request lists OLD_CATERPILLAR_DATA among its
                                        // wanted codes and the callback returned another block
                                        // type, that block is wrapped in an OldCaterpillarDataDib.
                                        if (searchRequestExtended.RequestedDibCodes.Contains(DibTypeCode.OLD_CATERPILLAR_DATA) &&
                                            deviceInfoDib.DescriptionTypeCode != DibTypeCode.OLD_CATERPILLAR_DATA)
                                        {
                                            deviceInfoDib = new OldCaterpillarDataDib(deviceInfoDib);
                                        }

                                        // The reply advertises the serverIpAddress given to Start
                                        // together with the socket's actual bound port.
                                        response = new CytezaNetIpFrame(
                                            new CytezaNetIpHeader(ServiceIdentifier.SEARCH_RESPONSE_EXTENDED),
                                            new CytezaNetIpSearchResponseExtended(
                                                new HpaiDiscoveryEndpoint(HostProtocolCode.IPV4_UDP, serverIpAddress, (ushort)localPort),
                                                new DibBlock[] { deviceInfoDib }));
                                    }
                                    catch (ArgumentException e)
                                    {
                                        // ArgumentExceptions from building the reply, including
                                        // ones thrown by the callback, skip only this request.
                                        _logger.Log(
                                            $"DiscoveryServer.Start(): Argument exception when trying to create discovery response for request from {udpReceiveResult.RemoteEndPoint}, Exception: '{e.Message}'");
                                        continue;
                                    }

                                    _logger.Log($"DiscoveryServer.Start(): Sending response: 'Service: {response.Header.Service}', 'IP: {serverIpAddress}:{localPort}', from request: {udpReceiveResult.RemoteEndPoint}");
                                    // The reply goes straight to the datagram's source endpoint,
                                    // not to the multicast group.
                                    await _server.SendAsync(response.AsBytes, response.AsBytes.Length, udpReceiveResult.RemoteEndPoint);
                                    _logger.Log($"DiscoveryServer.Start(): Sent response: 'Service: {response.Header.Service}', 'IP: {serverIpAddress}:{localPort}', from request: {udpReceiveResult.RemoteEndPoint}");

                                    break;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Any other exception, including cancellation and socket errors other than
                        // a reset, ends the loop after being logged. The finally block logs the
                        // stop whether the loop ended by exception or by a cancellation check.
                        _logger.Log("DiscoveryServer.Start(): Exception. Reason: " + e.Message);
                        _logger.Log(e.StackTrace);
                    }
                    finally
                    {
                        _logger.Log("DiscoveryServer.Start(): trying to stop service.");
                    }
                },
                cancellationToken,
                TaskCreationOptions.LongRunning,
                TaskScheduler.Default);
        }

        /// <summary>
        /// Drops each membership separately so one failure does not stop the rest, then clears the
        /// set. The socket is disposed even if that cleanup threw.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (_server != null)
                {
                    foreach (var ipAddress in _joinedMulticastGroups)
                    {
                        try
                        {
                            _server.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.DropMembership, new MulticastOption(_settings.MulticastAddress, ipAddress));
                            _logger.Log($"Dropped multicast group ({_settings.MulticastAddress} on interface {ipAddress})");
                        }
                        catch (Exception exception)
                        {
                            _logger.Log($"Error when dropping interface {ipAddress} from multicast group. Reason: {exception.Message}");
                        }
                    }

                    _joinedMulticastGroups.Clear();
                }
            }
            catch (Exception e)
            {
                _logger.Log("Error when disposing discovery service. Reason: " + e.Message);
            }

            _server?.Dispose();
        }

        /// <summary>
        /// Bind address, port and multicast group for the server. Port is a ushort here, unlike the
        /// client's int.
        /// </summary>
        public class DiscoveryServerSettings
        {
            public DiscoveryServerSettings(IPAddress multicastAddress, IPAddress interfaceAddress, ushort port)
            {
                MulticastAddress = multicastAddress;
                InterfaceAddress = interfaceAddress;
                Port = port;
            }

            public IPAddress MulticastAddress { get; }

            public IPAddress InterfaceAddress { get; }

            public ushort Port { get; }
        }
    }
}
