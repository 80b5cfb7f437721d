/*
 * Wraps one web socket connection to the controller in a request-and-reply API plus a set of push
 * events. A single wrapper carries all traffic. Handlers attached in the constructor turn every TX
 * or RX prefixed JSON frame into events. Each request method attaches its own temporary handlers,
 * sends one command and blocks on WaitAny until a matching reply, a close, cancellation or a
 * timeout. HandleWaitAnyResult turns the wait outcome into the exceptions all request methods
 * share. ConnectAsync has to succeed before requests make sense, and after Dispose the wrapper is
 * gone, so no method may be called again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http.Headers;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Newtonsoft.Json.Linq;

using NLog;

using JaldeMex.Omega.Zigbee.ConnectionInfo;
using JaldeMex.Omega.Zigbee.Devices;
using JaldeMex.Omega.Zigbee.Helpers;
using JaldeMex.Omega.Zigbee.Net;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Events;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Models;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets
{
    /// <summary>
    /// Owns its WebSocketWrapper from construction to Dispose. Every request method shares that one
    /// socket, so a reply is recognised only by its message type; no request identifier is
    /// compared.
    /// </summary>
    public class ZigbeeWebSocketsClient : IZigbeeWebSocketsClient, IDisposable
    {
        #region Fields

        /// <summary>
        /// Set at the end of Dispose(bool), so a second call returns early and the finalizer can
        /// tell whether Dispose was skipped.
        /// </summary>
        private bool _disposed;
        private readonly IZigbeeConnectionInfo _configuration;
        private readonly IZigbeeCertificateValidation _certificateValidation;
        /// <summary>
        /// Created in the constructor and set to null by Dispose(true). Every connect and send goes
        /// through it, so the client must not be used after Dispose.
        /// </summary>
        private WebSocketWrapper _wrapper;
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private object locker = new object();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Attaches the permanent handlers once; they stay for the client's lifetime next to the
        /// temporary handlers each request method adds and removes. The wrapper is only created
        /// here, and ConnectAsync is what opens it.
        /// </summary>
        public ZigbeeWebSocketsClient(IZigbeeConnectionInfo configuration, IZigbeeCertificateValidation certificateValidation)
        {
            _configuration = configuration;
            _certificateValidation = certificateValidation;
            _wrapper = WebSocketWrapper.Create();
            _wrapper.Error += Wrapper_Error;
            _wrapper.Closed += Wrapper_Closed;
            _wrapper.MessageReceived += Wrapper_MessageReceived;
            _wrapper.Opened += Wrapper_Opened;
        }

        /// <summary>
        /// Normally runs only when Dispose was never called, because Dispose calls
        /// GC.SuppressFinalize. It logs a warning and takes the disposing=false path, which leaves
        /// the wrapper and event lists untouched.
        /// </summary>
        ~ZigbeeWebSocketsClient()
        {
            if (!_disposed)
            {
                _logger.Warn("There is a disposable object which hasn't been disposed before the finalizer call: " + GetType().Name);
            }

            Dispose(false);
        }

        #endregion Constructors

        #region Properties        

        /// <summary>
        /// Becomes true only after the controller answers the sign-in with the exact text true.
        /// DisconnectAsync clears it, and so does the permanent Closed handler, so a dropped socket
        /// also resets it.
        /// </summary>
        public bool IsConnected { get; private set; }
        public string Host { get => _configuration.Host; }

        #endregion Properties

        #region Events

        /// <summary>
        /// All these events except Error are raised on thread-pool tasks through RunInTask, so
        /// handlers run after the raising code has moved on and in no guaranteed order. Error is
        /// invoked synchronously inside the wrapper's callback.
        /// </summary>
        public event EventHandler Connected;
        public event EventHandler Disconnected;
        public event EventHandler<MessageReceivedEventArgs> MessageReceived;
        public event EventHandler<NetworkStateEventArgs> NetworkStateChanged;
        public event EventHandler<DeviceEventArgs> DeviceAnnounced;
        public event EventHandler<DeviceEventArgs> DeviceRemoved;
        public event EventHandler ReloadRequested;
        public event EventHandler<ZclCommandEventArgs> ZclCommandReceived;
        public event EventHandler<FirmwareUpgradeEventArgs> FirmwareUpgrade;
        public event EventHandler<DeviceErrorEventArgs> Error;
        public event EventHandler<ProvisionFailedEventArgs> ProvisionFailed;
        public event EventHandler<GatewayDataEventArgs> GatewayData;
        public event EventHandler<GatewayDataEventArgs> GatewayReady;
        public event EventHandler<GatewayStoppedEventArgs> GatewayStopped;

        #endregion Events

        #region Methods        

        #region Connection

        /// <summary>
        /// Signs in by opening the socket with a Basic Authorization header, then waits up to 30
        /// seconds for the controller's first message, which must be the text true. Returns at once
        /// when already connected. Throws OperationCanceledException, a ZigbeeWebSocketsException
        /// for a timeout or close, or a WebSocketException when the first message is anything else.
        /// </summary>
        public async Task ConnectAsync(CancellationToken token)
        {
            _logger.Info("ConnectAsync()");

            if (IsConnected)
            {
                _logger.Info("ConnectAsync() already connected");

                return;
            }

            // This ServicePointManager setting is process-wide, so it replaces the certificate
            // callback for every connection in the process that consults ServicePointManager, not
            // just this socket.
            ServicePointManager.ServerCertificateValidationCallback = _certificateValidation.Callback;

            string httpSchema = _configuration.Secure ? "https" : "http";
            string wssSchema = _configuration.Secure ? "wss" : "ws";
            string url = $"{wssSchema}://{_configuration.Host}/apps/data/zigbee/bus.lp";
            // User name and password are joined with a colon, UTF-8 encoded and Base64 encoded,
            // giving a header value of the form "Basic " followed by the encoded text.
            string authstring = $"{_configuration.UserName}:{_configuration.UserPassword}";
            string credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(authstring));
            var authorization = new AuthenticationHeaderValue("Basic", credentials);

            // These two events and the token's wait handle are the three outcomes WaitAny watches.
            // They are disposed in the inner finally once the handlers are detached.
            var connectionClosedEvent = new ManualResetEvent(false);
            var messageReceivedEvent = new ManualResetEvent(false);

            Exception exception = null;

            Dictionary<string, string> headerOptions = new Dictionary<string, string>
            {
                ["Authorization"] = authorization.ToString(),
                ["Origin"] = httpSchema + "://" + _configuration.Host
            };

            string result = null;

            // Takes whatever message arrives first as the sign-in answer; a later message that
            // arrives before the handler is detached neither replaces it nor signals the event,
            // which may already be disposed. The permanent handler sees the same text but ignores
            // it, because it has neither a TX nor an RX prefix.
            void _wrapper_MessageReceived(WebSocketWrapper sender, string message)
            {
                _logger.Trace(message);

                if (result == null)
                {
                    result = message;
                    messageReceivedEvent.Set();
                }
            }

            void _wrapper_Closed(WebSocketWrapper obj)
            {
                _logger.Error("ConnectAsync() Closed() WebSocket connection was closed");
                connectionClosedEvent.Set();
            }

            // Only keeps the last wrapper error. That error is reported only as the inner
            // exception when the wait ends because the socket closed; timeouts and cancellation
            // drop it.
            void _wrapper_Error(Exception ex)
            {
                exception = ex;
            }

            try
            {
                try
                {
                    // Handlers are attached before Connect, so an answer sent right after the
                    // handshake cannot be missed.
                    _wrapper.MessageReceived += _wrapper_MessageReceived;
                    _wrapper.Error += _wrapper_Error;
                    _wrapper.Closed += _wrapper_Closed;

                    await _wrapper.Connect(url, wssSchema, headerOptions, token);
                    // WaitAny blocks this thread instead of awaiting. When several handles are
                    // signalled it returns the lowest index, so cancellation (0) wins over a close
                    // (1), which wins over a received message (2). Index 2 passes through
                    // HandleWaitAnyResult without an exception.
                    int i = WaitHandle.WaitAny(new WaitHandle[] { token.WaitHandle, connectionClosedEvent, messageReceivedEvent }, TimeSpan.FromSeconds(30));

                    HandleWaitAnyResult(i, exception);
                }
                finally
                {
                    // Detaching in finally keeps these one-shot handlers from piling up on the
                    // shared wrapper across repeated calls, whether the wait succeeded or threw.
                    _wrapper.MessageReceived -= _wrapper_MessageReceived;
                    _wrapper.Error -= _wrapper_Error;
                    _wrapper.Closed -= _wrapper_Closed;
                    connectionClosedEvent.Dispose();
                    messageReceivedEvent.Dispose();
                }

                // Any answer other than the exact, case-sensitive string true is treated as a
                // refused sign-in. IsConnected then stays false and Connected is not raised.
                if (result == "true")
                {
                    IsConnected = true;
                    CallOnConnected();
                }
                else
                {
                    throw new WebSocketException("Unable to connect to the server.");
                }
            }
            finally
            {
                _logger.Info("ConnectAsync() done");
            }
        }

        /// <summary>
        /// Does nothing when not connected. Otherwise it closes the socket through the wrapper and
        /// then clears IsConnected. Disconnected is raised only by the permanent Closed handler,
        /// not here.
        /// </summary>
        public async Task DisconnectAsync(CancellationToken token)
        {
            if (!IsConnected) return;

            await _wrapper.Disconnect(token);

            IsConnected = false;
        }

        #endregion Connection

        #region Zigbee network state
        /// <summary>
        /// Request network state.
        /// </summary>
        /// <returns>
        /// The state of te zigbee network.
        /// </returns>
        /// <exception cref="ZigbeeWebSocketsException">
        /// Thrown if connection is closed
        /// </exception>
        /// <exception cref="ZigbeeWebSocketsException">
        /// Thrown if timeout occurs.
        /// </exception>
        public async Task<ZigbeeNetworkStates> GetNetworkStateAsync(CancellationToken token)
        {
            // Sends a CommandGetPermitJoinRoot and blocks up to 30 seconds for the first RX frame
            // of that same type, returning its NetworkState.
            _logger.Info("GetNetworkStateAsync()");

            var connectionClosedEvent = new ManualResetEvent(false);
            var messageReceivedEvent = new ManualResetEvent(false);

            Exception exception = null;

            CommandGetPermitJoinRoot getPermitJoinCommand = null;

            // Every RX frame is parsed while this handler is attached; the permanent handler alone
            // publishes it through MessageReceived. Only a CommandGetPermitJoinRoot ends the wait,
            // and it is stored for the return value.
            void _wrapper_MessageReceived(WebSocketWrapper sender, string message)
            {
                if (message.StartsWith("RX"))
                {
                    MessageBase messageBase = JsonHelper.Deserialize(message.Substring(2));

                    if (messageBase is CommandGetPermitJoinRoot cmdPermitJoin)
                    {
                        getPermitJoinCommand = cmdPermitJoin;
                        messageReceivedEvent.Set();
                    }
                }
            }

            // A close sets the second handle, so HandleWaitAnyResult reports ConnectionClosed with
            // any stored wrapper error as the inner exception.
            void _wrapper_Closed(WebSocketWrapper obj)
            {
                _logger.Error("GetNetworkStateAsync() Closed() WebSocket connection was closed");
                connectionClosedEvent.Set();
            }

            void _wrapper_Error(Exception ex)
            {
                exception = ex;
            }

            // The request carries no data; the reply is recognised only by arriving as the same
            // message type.
            var request = new CommandGetPermitJoinRoot();

            try
            {
                // Attached before SendMessage so a fast reply is not lost between sending and
                // subscribing.
                _wrapper.MessageReceived += _wrapper_MessageReceived;
                _wrapper.Error += _wrapper_Error;
                _wrapper.Closed += _wrapper_Closed;

                string serialized = JsonHelper.Serialize(request);
                await _wrapper.SendMessage(serialized, token);

                _logger.Info("GetNetworkStateAsync() waiting...");

                int i = WaitHandle.WaitAny(new WaitHandle[] { token.WaitHandle, connectionClosedEvent, messageReceivedEvent }, TimeSpan.FromSeconds(30));

                HandleWaitAnyResult(i, exception);

                // Reached only when WaitAny returned 2. That means the handler assigned
                // getPermitJoinCommand before setting the event, so it is not null here.
                ZigbeeNetworkStates networkState = getPermitJoinCommand.Data.NetworkState;
                _logger.Info($"GetNetworkStateAsync() NetworkState = {networkState}");

                return networkState;
            }
            finally
            {
                _wrapper.MessageReceived -= _wrapper_MessageReceived;
                _wrapper.Error -= _wrapper_Error;
                _wrapper.Closed -= _wrapper_Closed;
                connectionClosedEvent.Dispose();
                messageReceivedEvent.Dispose();

                _logger.Info("GetNetworkStateAsync() done");
            }
        }

        /// <summary>
        /// Sets the network state for devices to join.
        /// </summary>
        /// <param name="state">
        /// The state of the zigbee network.
        /// </param>
        /// <exception cref="ZigbeeWebSocketsException">
        /// Thrown if connection is closed
        /// </exception>
        /// <exception cref="ZigbeeWebSocketsException">
        /// Thrown if timeout occurs.
        /// </exception>
        public async Task SetNetworkStateAsync(ZigbeeNetworkStates state, CancellationToken token)
        {
            // Sends a CommandSetPermitJoinRoot with the requested state and blocks up to 60
            // seconds. It completes on the first RX permit-join frame, or fails when an OTA frame
            // arrives first.
            _logger.Info($"SetNetworkStateAsync(state = {state})");

            var connectionClosedEvent = new ManualResetEvent(false);
            var messageReceivedEvent = new ManualResetEvent(false);

            Exception exception = null;

            CommandGetPermitJoinRoot setPermitJoinCommand = null;

            // Set when a firmware-upgrade (OTA) frame arrives while waiting. That frame also ends
            // the wait, and the method then throws FirmwareUpgradeDetected instead of returning.
            bool firmwareUpgradeDetected = false;
            string firmwareUpgradeDeviceAddress = string.Empty;

            void _wrapper_MessageReceived(WebSocketWrapper sender, string message)
            {

                if (message.StartsWith("RX"))
                {
                    MessageBase messageBase = JsonHelper.Deserialize(message.Substring(2));

                    // The acknowledgement is matched as a CommandGetPermitJoinRoot, not as the set
                    // type that was sent, so any permit-join state frame completes this wait.
                    if (messageBase is CommandGetPermitJoinRoot cmdPermitJoin)
                    {
                        setPermitJoinCommand = cmdPermitJoin;
                        messageReceivedEvent.Set();
                    }
                    else if (messageBase is CommandOtaRoot cmdOta)
                    {
                        firmwareUpgradeDetected = true;
                        firmwareUpgradeDeviceAddress = cmdOta.Data.IeeeAddress;
                        messageReceivedEvent.Set();
                    }
                }
            }

            void _wrapper_Closed(WebSocketWrapper obj)
            {
                _logger.Error("SetNetworkStateAsync() Closed() WebSocket connection was closed");
                connectionClosedEvent.Set();
            }

            void _wrapper_Error(Exception ex)
            {
                exception = ex;
            }

            var request = new CommandSetPermitJoinRoot
            {
                Data = new CommandSetPermitJoinData
                {
                    NetworkState = state
                }
            };

            try
            {
                _wrapper.MessageReceived += _wrapper_MessageReceived;
                _wrapper.Error += _wrapper_Error;
                _wrapper.Closed += _wrapper_Closed;

                string serialized = JsonHelper.Serialize(request);
                await _wrapper.SendMessage(serialized, token);

                _logger.Info($"SetNetworkStateAsync(state = {state}) waiting...");

                // Waits 60 seconds instead of the 30 used elsewhere. If an OTA frame was seen at
                // any point before the wait returned, the flag below turns the result into a
                // failure, even when a permit-join frame also arrived.
                int i = WaitHandle.WaitAny(new WaitHandle[] { token.WaitHandle, connectionClosedEvent, messageReceivedEvent }, TimeSpan.FromSeconds(60));

                HandleWaitAnyResult(i, exception);

                if (firmwareUpgradeDetected)
                {
                    throw new ZigbeeWebSocketsException("Firmware upgrade was detected.", ZigbeeWebSocketError.FirmwareUpgradeDetected);
                }
            }
            finally
            {
                _wrapper.MessageReceived -= _wrapper_MessageReceived;
                _wrapper.Error -= _wrapper_Error;
                _wrapper.Closed -= _wrapper_Closed;
                connectionClosedEvent.Dispose();
                messageReceivedEvent.Dispose();

                _logger.Info($"SetNetworkStateAsync(state = {state}) done");
            }
        }
        #endregion Zigbee network state


        /// <summary>
        /// Maps the WaitAny index to an outcome. WaitTimeout (258) throws OperationTimedOut, 0 (the
        /// token) throws OperationCanceledException, 1 (closed) throws ConnectionClosed wrapping
        /// the stored error, and 2 returns normally. Every caller must build its handle array in
        /// exactly this order.
        /// </summary>
        private void HandleWaitAnyResult(int index, Exception innerException)
        {
            if (index == WaitHandle.WaitTimeout)
            {
                throw new ZigbeeWebSocketsException("Operation timed out.", ZigbeeWebSocketError.OperationTimedOut);
            }
            else if (index == 0)
            {
                throw new OperationCanceledException();
            }
            else if (index == 1)
            {
                throw new ZigbeeWebSocketsException("Connection to the controller was closed.", ZigbeeWebSocketError.ConnectionClosed, innerException);
            }
        }

        /// <summary>
        /// Sends a leave command and returns without waiting for a reply. DeviceRemoved is raised
        /// only later, when a TX CommandLeaveRoot frame arrives. The cancellation check after
        /// sending can throw even though the command has already gone out.
        /// </summary>
        public async Task DeviceRemoveAsync(int networkAddress, string ieeeAddress, CancellationToken token)
        {
            var request = new CommandLeaveRoot
            {
                Data = new CommandLeaveData
                {
                    NetworkAddress = networkAddress,
                    IeeeAddress = ieeeAddress
                }
            };

            string serialized = JsonHelper.Serialize(request);

            await _wrapper.SendMessage(serialized, token);
            token.ThrowIfCancellationRequested();
        }

        /// <summary>
        /// Sends a reload command without waiting. ReloadRequested follows only if a
        /// CommandReloadRoot frame comes back, as either TX or RX.
        /// </summary>
        public async Task SendReloadAsync(CancellationToken token)
        {
            var request = new CommandReloadRoot();

            string serialized = JsonHelper.Serialize(request);

            await _wrapper.SendMessage(serialized, token);
            token.ThrowIfCancellationRequested();
        }
        #region Zigbee messaging

        /// <summary>
        /// Obtains the manufacturer attributes from the device on the Zigbee Network.
        /// </summary>
        /// <param name="ieeeAddress"></param>
        /// <param name="ep"></param>
        /// <param name="attributes">
        /// Collection of known attributes to obtain and assign the results.
        /// </param>
        /// <exception cref="ZigbeeWebSocketsException">
        /// Thrown if connection is closed
        /// </exception>
        /// <exception cref="ZigbeeWebSocketsException">
        /// Thrown if timeout occurs.
        /// </exception>
        public async Task GetNamedAttributesAsync(string ieeeAddress, int? ep, List<DeviceAttributeBase> attributes,
                                                  DeviceCluster? clusterId = null, DeviceManufacturer? manufacturerId = null, 
                                                  CancellationToken token = default)
        {
            // The names are joined only for the log text; the request builds its own list below.
            string attrNames = string.Join(", ", attributes.Select(attr => attr.GetName()));
            string info = $"GetNamedAttributesAsync(ieeeAddress = {ieeeAddress}, ep = {ep}, attributes = [{attrNames}], clusterId = {clusterId}, manufacturerId = {manufacturerId})";

            _logger.Info(info);

            var connectionClosedEvent = new ManualResetEvent(false);
            var messageReceivedEvent = new ManualResetEvent(false);

            Exception exception = null;

            var names = new List<string>();

            // Every Value is cleared first. An attribute the controller leaves out of its result,
            // or every attribute when the result is not an object, therefore ends up null instead
            // of keeping an old value.
            foreach (var attr in attributes)
            {
                names.Add(attr.GetName());
                attr.Value = null;
            }

            // Arguments are positional: cluster (possibly null), the names, their count, and the
            // manufacturer only when given. For names [a, b] and no manufacturer, the args are
            // [clusterId, [a, b], 2].
            var args = new List<object>() { clusterId, names, names.Count };

            if (manufacturerId != null)
                args.Add(manufacturerId);

            var request = new CommandZclRoot
            {
                Data = new CommandZclData
                {
                    Address = ieeeAddress,
                    Function = "getnamedattributes",
                    Args = args,
                    Ep = ep
                }
            };

            CommandZclRoot response = null;

            void _wrapper_MessageReceived(WebSocketWrapper sender, string message)
            {
                if (message.StartsWith("RX"))
                {
                    MessageBase messageBase = JsonHelper.Deserialize(message.Substring(2));

                    // Any CommandZclRoot frame ends the wait; its address is not compared with
                    // ieeeAddress. The first ZCL frame received while subscribed is taken as the
                    // reply.
                    if (messageBase is CommandCommon cmd && cmd is CommandZclRoot z)
                    {
                        response = z;
                        messageReceivedEvent.Set();
                    }
                }
            }

            void _wrapper_Closed(WebSocketWrapper obj)
            {
                _logger.Error("GetNamedAttributesAsync() Closed() WebSocket connection was closed");
                connectionClosedEvent.Set();
            }

            void _wrapper_Error(Exception ex)
            {
                exception = ex;
            }

            try
            {
                _wrapper.MessageReceived += _wrapper_MessageReceived;
                _wrapper.Error += _wrapper_Error;
                _wrapper.Closed += _wrapper_Closed;

                string serialized = JsonHelper.Serialize(request);
                await _wrapper.SendMessage(serialized, token);

                _logger.Info($"{info} waiting...");

                int i = WaitHandle.WaitAny(new WaitHandle[] { token.WaitHandle, connectionClosedEvent, messageReceivedEvent }, TimeSpan.FromSeconds(30));

                HandleWaitAnyResult(i, exception);

                // A non-null Error text from the controller becomes a ServerSideError exception
                // with that text as its message, and no Value is filled.
                if (response.Data.Error != null)
                {
                    throw new ZigbeeWebSocketsException(response.Data.Error, ZigbeeWebSocketError.ServerSideError);
                }

                // A result that is not a JSON object, such as null, an array or a plain value,
                // counts as no values and leaves every attribute null.
                if (!(response.Data.Result is JObject jObj))
                {
                    return;
                }

                // The result is read as a map from name to nullable int, so a JSON null yields a
                // null Value.
                var dict = jObj.ToObject<Dictionary<string, int?>>();

                foreach (var keypair in dict)
                {
                    // Names match exactly and case-sensitively. Only the first attribute with a
                    // given name receives the value, and names that were not asked for are
                    // ignored. For example, asking for [a, b] with result {"a": 5, "c": 1} gives a
                    // = 5 and b = null.
                    var attr = attributes.FirstOrDefault(a => a.GetName() == keypair.Key);

                    if (attr != null)
                    {
                        attr.Value = keypair.Value;
                    }
                }
            }
            finally
            {
                _wrapper.MessageReceived -= _wrapper_MessageReceived;
                _wrapper.Error -= _wrapper_Error;
                _wrapper.Closed -= _wrapper_Closed;
                connectionClosedEvent.Dispose();
                messageReceivedEvent.Dispose();

                _logger.Info($"{info} done");
            }
        }


        /// <summary>
        /// Set some attributes.
        /// </summary>
        /// <param name="ieeeAddress"></param>
        /// <param name="cluster"></param>
        /// <param name="ep"></param>
        /// <param name="attributes">
        /// Dictionary of (key, value), where
        ///      key is the name of the attribute. Example: "boostsetpoint_hc".
        ///      value is the new value for the attribute.
        /// </param>
        /// <exception cref="ZigbeeWebSocketsException">
        /// Thrown if connection is closed
        /// </exception>
        /// <exception cref="ZigbeeWebSocketsException">
        /// Thrown if timeout occurs.
        /// </exception>
        public async Task SetNamedAttributesAsync(string ieeeAddress, int cluster, int? ep, Dictionary<string, object> attributes, int? manufacturer, CancellationToken token)
        {
            // Writes named attributes through the controller's setnamedattributes function and
            // waits up to 30 seconds for a ZCL reply. Success means the reply carries no error.
            _logger.Info($"SetNamedAttributesAsync(ieeeAddress = {ieeeAddress}, cluster = {cluster}, ep = {ep}, attribute.Count = {attributes.Count}, manufacturer = {manufacturer})");

            var connectionClosedEvent = new ManualResetEvent(false);
            var messageReceivedEvent = new ManualResetEvent(false);

            Exception exception = null;

            // Arguments are the cluster, the whole name-to-value dictionary as a single entry, and
            // the manufacturer only when given. For cluster 6 without a manufacturer, the args are
            // [6, attributes].
            var args = new List<object>() { cluster, attributes };
            if (manufacturer != null) args.Add(manufacturer);

            var request = new CommandZclRoot
            {
                Data = new CommandZclData
                {
                    Address = ieeeAddress,
                    Function = "setnamedattributes",
                    Args = args,
                    Ep = ep
                }
            };

            CommandZclRoot response = null;

            void _wrapper_MessageReceived(WebSocketWrapper sender, string message)
            {
                if (message.StartsWith("RX"))
                {
                    MessageBase messageBase = JsonHelper.Deserialize(message.Substring(2));

                    // As in GetNamedAttributesAsync, the first ZCL frame ends the wait whatever
                    // device it comes from.
                    if (messageBase is CommandCommon cmd && cmd is CommandZclRoot z)
                    {
                        response = z;
                        messageReceivedEvent.Set();
                    }
                }
            }

            void _wrapper_Closed(WebSocketWrapper obj)
            {
                _logger.Error("SetNamedAttributesAsync() Closed() WebSocket connection was closed");
                connectionClosedEvent.Set();
            }

            void _wrapper_Error(Exception ex)
            {
                exception = ex;
            }

            try
            {
                _wrapper.MessageReceived += _wrapper_MessageReceived;
                _wrapper.Error += _wrapper_Error;
                _wrapper.Closed += _wrapper_Closed;

                string serialized = JsonHelper.Serialize(request);
                await _wrapper.SendMessage(serialized, token);

                _logger.Info($"SetNamedAttributesAsync(ieeeAddress = {ieeeAddress}, cluster = {cluster}, ep = {ep}, attribute.Count = {attributes.Count}, manufacturer = {manufacturer}) waiting...");

                int i = WaitHandle.WaitAny(new WaitHandle[] { token.WaitHandle, connectionClosedEvent, messageReceivedEvent }, TimeSpan.FromSeconds(30));

                HandleWaitAnyResult(i, exception);

                // Only the Error field is checked; any Result in the reply is discarded.
                if (response.Data.Error != null)
                {
                    throw new ZigbeeWebSocketsException($"Server returned error: {response.Data.Error}", ZigbeeWebSocketError.ServerSideError);
                }
            }
            finally
            {
                _wrapper.MessageReceived -= _wrapper_MessageReceived;
                _wrapper.Error -= _wrapper_Error;
                _wrapper.Closed -= _wrapper_Closed;
                connectionClosedEvent.Dispose();
                messageReceivedEvent.Dispose();

                _logger.Info($"SetNamedAttributesAsync(ieeeAddress = {ieeeAddress}, cluster = {cluster}, ep = {ep}, attribute.Count = {attributes.Count}, manufacturer = {manufacturer}) done");
            }
        }

        /// <summary>
        /// Request to update attributes. Update messages will be sent in response.
        /// </summary>
        /// <param name="ieeeAddress"></param>
        /// <param name="ep"></param>
        /// <param name="switchAction"></param>
        public async Task UpdateAttributesAsync(string ieeeAddress, int? ep, int switchAction, CancellationToken token)
        {
            var request = new CommandUpdateAttributesRoot(ieeeAddress)
            {
                Address = ieeeAddress
            };

            // The key gets an endpoint suffix only when ep has a value: ep 2 gives switchaction_2,
            // and null gives plain switchaction.
            string epext = ep.HasValue ? $"_{ep.Value}" : string.Empty;
            request.Attributes["switchaction" + epext] = switchAction;

            string serialized = JsonHelper.Serialize(request);
            // Returns as soon as the send completes. Unlike the other fire-and-forget senders,
            // there is no cancellation check afterwards.
            await _wrapper.SendMessage(serialized, token);
        }
        #endregion Zigbee messaging

        #region Disposal

        /// <summary>
        /// Runs the full cleanup and suppresses the finalizer, so the finalizer's not-disposed
        /// warning only appears for clients that were never disposed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion Disposal

        #region Help

        /// <summary>
        /// The task is neither awaited nor observed. An exception thrown by a subscriber does not
        /// reach the code that raised the event, and two events raised back to back may run in
        /// either order.
        /// </summary>
        private static void RunInTask(Action action)
        {
            Task.Run(action);
        }

        private void CallOnConnected()
        {
            // Copying the delegate first means a subscriber removed after the null check cannot
            // cause a null invocation inside the task.
            var handler = Connected;
            if (handler != null)
            {
                RunInTask(() => handler(this, new EventArgs()));
            }
        }

        private void CallOnDisconnected()
        {
            var handler = Disconnected;
            if (handler != null)
            {
                RunInTask(() => handler(this, new EventArgs()));
            }
        }

        /// <summary>
        /// Called by the permanent handler for every parsed TX and RX frame.
        /// </summary>
        private void CallOnMessage(string type, MessageBase message)
        {
            var handler = MessageReceived;
            if (handler != null)
            {
                RunInTask(() => handler(this, new MessageReceivedEventArgs(type, message)));
            }
        }

        private void CallNetworkStateChanged(ZigbeeNetworkStates networkState)
        {
            var handler = NetworkStateChanged;
            if (handler != null)
            {
                RunInTask(() => handler(this, new NetworkStateEventArgs(networkState)));
            }
        }

        private void CallReloadRequested()
        {
            var handler = ReloadRequested;
            if (handler != null)
            {
                RunInTask(() => handler(this, new EventArgs()));
            }
        }

        private void CallDeviceAnnounced(int nwkAddress, string ieeeAddress)
        {
            var handler = DeviceAnnounced;
            if (handler != null)
            {
                RunInTask(() => handler(this, new DeviceEventArgs(nwkAddress, ieeeAddress)));
            }
        }

        private void CallDeviceRemoved(int nwkAddress, string ieeeAddress)
        {
            var handler = DeviceRemoved;
            if (handler != null)
            {
                RunInTask(() => handler(this, new DeviceEventArgs(nwkAddress, ieeeAddress)));
            }
        }

        private void OnZclCommand(CommandZclData data)
        {
            var handler = ZclCommandReceived;
            if (handler != null)
            {
                RunInTask(() => handler(this, new ZclCommandEventArgs(data)));
            }
        }

        /// <summary>
        /// Progress and completion are nullable and forwarded unchanged from the OTA frame.
        /// </summary>
        private void OnFirmwareUpgrade(string ieeeAddress, int? progress, bool? complete)
        {
            var handler = FirmwareUpgrade;
            if (handler != null)
            {
                RunInTask(() => handler(this, new FirmwareUpgradeEventArgs(ieeeAddress, progress, complete)));
            }
        }

        private void OnProvisionFailed(string ieeeAddress)
        {
            var handler = this.ProvisionFailed;
            if (handler != null)
            {
                RunInTask(() => handler(this, new ProvisionFailedEventArgs(ieeeAddress)));
            }
        }

        private void OnGatewayReady(string ieeeAddress)
        {
            var handler = this.GatewayReady;
            if (handler != null)
            {
                RunInTask(() => handler(this, new GatewayDataEventArgs(ieeeAddress)));
            }
        }

        private void OnGatewayData(string ieeeAddress)
        {
            var handler = this.GatewayData;
            if (handler != null)
            {
                RunInTask(() => handler(this, new GatewayDataEventArgs(ieeeAddress)));
            }
        }

        private void OnStopped(string message)
        {
            var handler = this.GatewayStopped;
            if (handler != null)
            {
                RunInTask(() => handler(this, new GatewayStoppedEventArgs(message)));
            }
        }

        /// <summary>
        /// Invoked directly, not through RunInTask, so Error subscribers run inside the wrapper's
        /// callback before the wrapper continues.
        /// </summary>
        private void Wrapper_Error(Exception exception)
        {
            this.Error?.Invoke(this, new DeviceErrorEventArgs(exception));
        }

        private void Wrapper_Opened(WebSocketWrapper obj)
        {
            // not used
        }

        /// <summary>
        /// Clears IsConnected for any close, requested or not, so a later ConnectAsync reconnects
        /// instead of returning early.
        /// </summary>
        private void Wrapper_Closed(WebSocketWrapper obj)
        {
            IsConnected = false;
            CallOnDisconnected();
        }

        /// <summary>
        /// Permanent handler for every frame. The first two characters give the direction and the
        /// rest is JSON. Frames with neither prefix, such as the sign-in answer, are ignored.
        /// Parsed frames always go out through MessageReceived before being dispatched by type.
        /// </summary>
        private void Wrapper_MessageReceived(WebSocketWrapper sender, string message)
        {
            if (message.StartsWith("TX"))
            {
                string json = message.Substring(2);

                MessageBase messageBase = JsonHelper.Deserialize(json);

                CallOnMessage("TX", messageBase);

                if (messageBase is CommandCommon z)
                {
                    // Replies to requests are consumed by the waiting methods, so these TX types
                    // raise nothing beyond MessageReceived.
                    if (z is CommandZclRoot ||
                        z is CommandUpdateAttributesRoot ||
                        z is CommandGetPermitJoinRoot ||
                        z is CommandSetPermitJoinRoot ||
                        z is CommandGetGwDataRoot)
                    {
                    }
                    else if (z is CommandReloadRoot)
                    {
                        CallReloadRequested();
                    }
                    else if (z is CommandLeaveRoot cmdLeave)
                    {
                        // NetworkAddress is read with .Value, so a leave frame without a network
                        // address throws InvalidOperationException here.
                        CallDeviceRemoved(cmdLeave.Data.NetworkAddress.Value, cmdLeave.Data.IeeeAddress);
                    }
                    else
                    {
                        // Any other TX command type throws out of this handler into the wrapper's
                        // message callback, after MessageReceived has already been raised for it.
                        throw new Exception("Unknown command TX: " + z.Command);
                    }
                }
            }
            else if (message.StartsWith("RX"))
            {
                string json = message.Substring(2);

                MessageBase messageBase = JsonHelper.Deserialize(json);

                CallOnMessage("RX", messageBase);

                if (messageBase is CommandCommon z)
                {
                    // Each RX type maps to exactly one event, and CommandInitRoot is accepted
                    // without raising anything. Unknown types throw, as on the TX side.
                    if (z is CommandZclRoot zcl)
                    {
                        OnZclCommand(zcl.Data);
                    }
                    else if (z is CommandInitRoot)
                    {
                    }
                    else if (z is CommandReadyRoot cmdReady)
                    {
                        OnGatewayReady(cmdReady.Data.IeeeAddress);
                    }
                    else if (z is CommandGwDataRoot cmdData)
                    {
                        OnGatewayData(cmdData.Data.IeeeAddress);
                    }
                    else if (z is CommandReloadRoot)
                    {
                        CallReloadRequested();
                    }
                    else if (z is CommandAnnounceRoot cmdAnnounce)
                    {
                        // NwkAddress is read with .Value, so an announce frame without a network
                        // address throws InvalidOperationException.
                        CallDeviceAnnounced(cmdAnnounce.Data.NwkAddress.Value, cmdAnnounce.Data.IeeeAddress);
                    }
                    else if (z is CommandGetPermitJoinRoot cmdPermitJoin)
                    {
                        // Every RX permit-join frame raises NetworkStateChanged, including the
                        // replies that Get and SetNetworkStateAsync are waiting for.
                        var networkState = cmdPermitJoin.Data.NetworkState;
                        CallNetworkStateChanged(networkState);
                    }
                    else if (z is CommandOtaRoot cmdOta)
                    {
                        OnFirmwareUpgrade(cmdOta.Data.IeeeAddress, cmdOta.Data.Progress, cmdOta.Data.Complete);
                    }
                    else if (z is CommandProvisioningFailedRoot cmdProvisionFailed)
                    {
                        // For provisioning-failed and stop frames, Data itself is the string
                        // payload that is passed on.
                        OnProvisionFailed(cmdProvisionFailed.Data);
                    }
                    else if (z is CommandStopRoot cmdStopped)
                    {
                        OnStopped(cmdStopped.Data);
                    }
                    else
                    {
                        throw new Exception("Unknown command RX: " + z.Command);
                    }
                }
            }
        }


        /// <summary>
        /// Recursively reorders an object's properties by name using the default string comparer.
        /// Only property values that are objects are visited, so objects inside arrays keep their
        /// order. For example, {"b":1,"a":{"d":2,"c":3}} becomes {"a":{"c":3,"d":2},"b":1}.
        /// </summary>
        private static void Sort(JObject jObj)
        {
            // Properties are copied to a list and detached first, so they can be added back in
            // sorted order without clashing with their own names still in the object.
            List<JProperty> props = jObj.Properties().ToList();

            foreach (JProperty prop in props)
            {
                prop.Remove();
            }

            foreach (JProperty prop in props.OrderBy(p => p.Name))
            {
                jObj.Add(prop);
                if (prop.Value is JObject)
                {
                    Sort((JObject)prop.Value);
                }
            }
        }

        /// <summary>
        /// Logs each event's subscriber count, then the method, target and module of every handler,
        /// at Warn level, which shows who is still attached at Dispose. A null list means no
        /// subscribers, and nothing is logged.
        /// </summary>
        private void LogDelegateInfo(string name, Delegate[] invocationList)
        {
            if (invocationList == null)
            {
                return;
            }

            _logger.Warn($"ZigbeeWebSocketsClient: Number of subscribers to event {name} is: {invocationList.Length}");

            foreach (Delegate del in invocationList)
            {
                _logger.Warn($"\n\tname={del.Method.Name}\n\ttarget={del.Target}\n\tmodule={del.Method.Module.Name}");
            }
        }

        /// <summary>
        /// Repeated calls return early because of _disposed. Only the disposing=true path touches
        /// managed state: it logs the subscribers, detaches the permanent handlers, disposes the
        /// wrapper and nulls the field.
        /// </summary>
        private void Dispose(bool disposing)
        {
            _logger.Trace($"ZigbeeWebSocketsClient.Dispose(disposing = {disposing})");

            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                LogDelegateInfo(nameof(Connected), Connected?.GetInvocationList());
                LogDelegateInfo(nameof(Disconnected), Disconnected?.GetInvocationList());
                LogDelegateInfo(nameof(MessageReceived), MessageReceived?.GetInvocationList());
                LogDelegateInfo(nameof(NetworkStateChanged), NetworkStateChanged?.GetInvocationList());
                LogDelegateInfo(nameof(DeviceAnnounced), DeviceAnnounced?.GetInvocationList());
                LogDelegateInfo(nameof(DeviceRemoved), DeviceRemoved?.GetInvocationList());
                LogDelegateInfo(nameof(ReloadRequested), ReloadRequested?.GetInvocationList());
                LogDelegateInfo(nameof(ZclCommandReceived), ZclCommandReceived?.GetInvocationList());
                LogDelegateInfo(nameof(FirmwareUpgrade), FirmwareUpgrade?.GetInvocationList());
                LogDelegateInfo(nameof(Error), Error?.GetInvocationList());
                LogDelegateInfo(nameof(ProvisionFailed), ProvisionFailed?.GetInvocationList());
                LogDelegateInfo(nameof(GatewayData), GatewayData?.GetInvocationList());
                LogDelegateInfo(nameof(GatewayReady), GatewayReady?.GetInvocationList());
                LogDelegateInfo(nameof(GatewayStopped), GatewayStopped?.GetInvocationList());


                // The handlers are detached before the wrapper is disposed, so a Closed or Error
                // raised during the wrapper's own shutdown no longer reaches this client.
                // Disconnected is therefore not raised by Dispose.
                if (_wrapper != null)
                {
                    _wrapper.Error -= Wrapper_Error;
                    _wrapper.Closed -= Wrapper_Closed;
                    _wrapper.MessageReceived -= Wrapper_MessageReceived;
                    _wrapper.Opened -= Wrapper_Opened;

                    _wrapper.Dispose();
                    _wrapper = null;
                }
            }

            // Free any unmanaged objects here.

            _disposed = true;
        }
        #endregion Help
        #endregion
    }
}
