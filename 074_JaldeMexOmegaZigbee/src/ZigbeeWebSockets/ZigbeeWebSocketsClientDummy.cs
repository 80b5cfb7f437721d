/*
 * Implements IZigbeeWebSocketsClient with members that do nothing, which lets callers of the
 * interface run with no gateway connection. IsConnected and Host are get-only auto-properties that
 * are never assigned, so they always read false and null. Every event accessor discards its
 * handler, so no event is ever raised, whatever methods are called. Every async method finishes at
 * once without reading its arguments or its cancellation token, and no state is kept between
 * calls. For example, GetNetworkStateAsync still answers Closed after SetNetworkStateAsync asks
 * for Open. Calls can come in any order, before or after Dispose, with the same outcome.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using JaldeMex.Omega.Zigbee.Devices;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Events;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Models;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets
{
    /// <summary>
    /// 'Dumb' implementation of <see cref="IZigbeeWebSocketsClient"/>.
    /// </summary>
    /// 
    public class ZigbeeWebSocketsClientDummy : IZigbeeWebSocketsClient
    {
        #region IZigbeeWebSocketsClient

        /// <summary>
        /// Returns whether the webSocket is connected to a server
        /// </summary>
        public bool IsConnected { get; }

        /// <summary>
        /// It returns the host
        /// </summary>
        public string Host { get; }

        /// <summary>
        /// This event is raised after a websocket client connects to a server.
        /// </summary>
        public event EventHandler Connected
        {
            // The handler passed in is dropped, so subscribing to Connected never leads to a call,
            // and ConnectAsync does not raise it either.
            add
            {
            }
            // Removing ignores the handler too, so unsubscribing one that was never added never
            // throws.
            remove
            {
            }
        }

        /// <summary>
        /// This event is raised after a websocket client disconnects from a server.
        /// </summary>
        public event EventHandler Disconnected
        {
            // Disconnected is never raised, not even by DisconnectAsync or Dispose, because no
            // handler is kept.
            add
            {
            }
            remove
            {
            }
        }

        /// <summary>
        /// This event is raised when a message is received.
        /// </summary>
        public event EventHandler<MessageReceivedEventArgs> MessageReceived
        {
            // MessageReceived subscribers get nothing, since this class receives no messages to
            // pass on.
            add
            {
            }
            remove
            {
            }
        }

        /// <summary>
        /// This event is raised when a NetworkState message is received.
        /// </summary>
        public event EventHandler<NetworkStateEventArgs> NetworkStateChanged
        {
            // No handler is stored, so code that waits on NetworkStateChanged to learn the result
            // of SetNetworkStateAsync never hears back; only GetNetworkStateAsync gives an answer
            // here.
            add
            {
            }
            remove
            {
            }
        }

        /// <summary>
        /// This event is raised when a DeviceAnnounce messages is received.
        /// </summary>
        public event EventHandler<DeviceEventArgs> DeviceAnnounced
        {
            // No device is ever announced through this client.
            add
            {
            }
            remove
            {
            }
        }

        /// <summary>
        /// This event is raised when a DeviceRemove URC message is received.
        /// </summary>
        public event EventHandler<DeviceEventArgs> DeviceRemoved
        {
            // DeviceRemoved is not raised even after DeviceRemoveAsync completes.
            add
            {
            }
            remove
            {
            }
        }

        /// <summary>
        /// This event is raised when a Reload URC message is received.
        /// </summary>
        public event EventHandler ReloadRequested
        {
            // SendReloadAsync does not lead to ReloadRequested either.
            add
            {
            }
            remove
            {
            }
        }

        /// <summary>
        /// This event is raised when a Zcl Command message has been received for a device.
        /// </summary>
        public event EventHandler<ZclCommandEventArgs> ZclCommandReceived
        {
            add
            {
            }
            remove
            {
            }
        }

        /// <summary>
        /// Occurs when the firmware upgrade image has completely arrived 
        /// on the remote server and a file is written to disk
        /// </summary>
        public event EventHandler<FirmwareUpgradeEventArgs> FirmwareUpgrade
        {
            // No firmware upgrade progress or completion is ever reported.
            add
            {
            }
            remove
            {
            }
        }

        /// <summary>
        /// This event is raised when the Node reports an error.
        /// </summary>
        public event EventHandler<DeviceErrorEventArgs> Error
        {
            add
            {
            }
            remove
            {
            }
        }

        /// <summary>
        /// This event is raised when the Node receives a 'provisioning_failed' message from the gateway.
        /// </summary>
        public event EventHandler<ProvisionFailedEventArgs> ProvisionFailed
        {
            add
            {
            }
            remove
            {
            }
        }

        /// <summary>
        /// This event is raised when the Node receives a 'gwdata' message from the gateway.
        /// </summary>
        public event EventHandler<GatewayDataEventArgs> GatewayReady
        {
            // Code that holds off its work until GatewayReady fires will never proceed with this
            // client.
            add
            {
            }
            remove
            {
            }
        }

        /// <summary>
        /// This event is raised when the node receives a <see cref="ZigbeeMessageEvents.Stop"/> message from the gateway.
        /// </summary>
        public event EventHandler<GatewayStoppedEventArgs> GatewayStopped
        {
            add
            {
            }
            remove
            {
            }
        }

        /// <summary>
        /// This method connects to a server and also waits for a reply from the server, indicating it is listening for incoming messages.
        /// </summary>
        /// <param name="token">Cancellation token.</param>
        /// <returns>Result of operation.</returns>
        public async Task ConnectAsync(CancellationToken token)
        {
            // Task.Delay(0) hands back an already finished task, so the await goes on at once. The
            // token is never checked, so even a canceled token completes normally instead of
            // throwing OperationCanceledException.
            await Task.Delay(0);
        }

        /// <summary>
        /// This method sends a device (network address and/or IEEE Address) out to the network to mark it as "Removed". 
        /// A reply from the Gateway is expected.
        /// </summary>
        /// <param name="networkAddress">Integer value for network address to remove.</param>
        /// <param name="ieeeAddress">IEEE address of device to remove.</param>
        /// <param name="token">Cancellation token.</param>
        /// <returns></returns>
        /// <exception cref="ZigbeeWebSocketsException">Will be thrown if error is detected.</exception>
        /// <exception cref="OperationCanceledException">Thrown if the gateway takes too long to respond (canceled operation).</exception>
        public async Task DeviceRemoveAsync(int networkAddress, string ieeeAddress, CancellationToken token)
        {
            // Neither address is checked or sent. Null, empty or negative inputs all complete the
            // same way, and the exceptions listed above are never thrown here.
            await Task.Delay(0);
        }

        /// <summary>
        /// This method sends the "disconnect" frame to the server.
        /// </summary>
        /// <param name="token">Cancellation token.</param>
        /// <returns></returns>
        public async Task DisconnectAsync(CancellationToken token)
        {
            // Nothing is disconnected, and IsConnected reads false before and after.
            await Task.Delay(0);
        }

        /// <summary>
        /// This method gets the named attributes from a specific device.
        /// </summary>
        /// <param name="ieeeAddress">Address of device to check.</param>
        /// <param name="ep">Endpoint to return.</param>
        /// <param name="names">List of named objects to return.</param>
        /// <param name="cluserId">Cluster ID to read</param>
        /// <param name="manufacturerId">Manufacturer code to set in the gateway, if needed</param>
        /// <param name="token">Cancellation token.</param>
        /// <returns></returns>
        public async Task GetNamedAttributesAsync(string ieeeAddress, int? ep, List<DeviceAttributeBase> names, DeviceCluster? cluserId, DeviceManufacturer? manufacturerId, CancellationToken token)
        {
            // The names list is not read and no reply comes by event, so callers get no attribute
            // values from this call.
            await Task.Delay(0);
        }

        /// <summary>
        /// This method returns the current network state (Open/closed).
        /// </summary>
        /// <param name="token">Cancellation token.</param>
        public async Task<ZigbeeNetworkStates> GetNetworkStateAsync(CancellationToken token)
        {
            await Task.Delay(0);

            // The answer is fixed because nothing records a state set earlier.
            return ZigbeeNetworkStates.Closed;
        }

        /// <summary>
        /// This method asks the gateway to 'reload' and resend the gateway data. It is up to the gateway to decide whether 
        /// to comply with this request.
        /// </summary>
        /// <param name="token">Cancellation token.</param>
        /// <returns></returns>
        public async Task SendReloadAsync(CancellationToken token)
        {
            // No reload is asked for, so no gwdata message and no GatewayReady event follow.
            await Task.Delay(0);
        }

        /// <summary>
        /// This message sets the value of named attributes to a device.
        /// </summary>
        /// <param name="ieeeAddress">Address of device to set.</param>
        /// <param name="cluster">Cluster in device to set.</param>
        /// <param name="ep">Endpoint to set.</param>
        /// <param name="attributes">Dictionary with names and values to set.</param>
        /// <param name="manufacturer">Manufacturer code to set in the gateway, if needed</param>
        /// <param name="token">Cancellation token.</param>
        /// <returns></returns>
        public async Task SetNamedAttributesAsync(string ieeeAddress, int cluster, int? ep, Dictionary<string, object> attributes, int? manufacturer, CancellationToken token)
        {
            // The attributes dictionary is neither read nor changed, and a null dictionary is
            // accepted.
            await Task.Delay(0);
        }

        /// <summary>
        /// This method opens/closes the network for devices to connect.
        /// </summary>
        /// <param name="state">To enable or disable the network</param>
        /// <param name="token">Cancellation token.</param>
        /// <returns></returns>
        public async Task SetNetworkStateAsync(ZigbeeNetworkStates state, CancellationToken token)
        {
            // The requested state is dropped without being checked, so even a value outside Open
            // and Closed completes normally.
            await Task.Delay(0);
        }

        /// <summary>
        /// This method updates an attribute in a remote device.
        /// </summary>
        /// <param name="ieeeAddress">Address of device to update.</param>
        /// <param name="ep">Endpoint to update.</param>
        /// <param name="switchAction">Switch is up or down.</param>
        /// <param name="token">Cancellation token.</param>
        /// <returns></returns>
        public async Task UpdateAttributesAsync(string ieeeAddress, int? ep, int switchAction, CancellationToken token)
        {
            // switchAction is ignored, so any integer is accepted.
            await Task.Delay(0);
        }



        /// <summary>
        /// This method frees the resources created by this object.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
