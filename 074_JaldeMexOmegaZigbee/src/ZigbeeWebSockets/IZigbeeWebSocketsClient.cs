/*
 * Contract for the gateway's live-message connection. ConnectAsync and DisconnectAsync open and
 * close it, and IsConnected and Host report its state. The events carry what the gateway pushes,
 * such as device arrival and removal, network state changes, commands, firmware upgrades and
 * failures. The request methods read or set network state, remove a device and read or write named
 * attributes, each cancellable through its token.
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
    public interface IZigbeeWebSocketsClient
    {
        event EventHandler Connected;
        event EventHandler Disconnected;
        event EventHandler<MessageReceivedEventArgs> MessageReceived;
        event EventHandler<NetworkStateEventArgs> NetworkStateChanged;
        event EventHandler<DeviceEventArgs> DeviceAnnounced;
        event EventHandler<DeviceEventArgs> DeviceRemoved;
        event EventHandler ReloadRequested;
        event EventHandler<ZclCommandEventArgs> ZclCommandReceived;
        event EventHandler<FirmwareUpgradeEventArgs> FirmwareUpgrade;
        event EventHandler<DeviceErrorEventArgs> Error;
        event EventHandler<ProvisionFailedEventArgs> ProvisionFailed;
        event EventHandler<GatewayDataEventArgs> GatewayReady;
        event EventHandler<GatewayStoppedEventArgs> GatewayStopped;
        bool IsConnected { get; }
        string Host { get; }

        Task ConnectAsync(CancellationToken token);

        Task DisconnectAsync(CancellationToken token);

        Task<ZigbeeNetworkStates> GetNetworkStateAsync(CancellationToken token);

        Task SetNetworkStateAsync(ZigbeeNetworkStates state, CancellationToken token);

        Task DeviceRemoveAsync(int networkAddress, string ieeeAddress, CancellationToken token);

        Task SendReloadAsync(CancellationToken token);

        /// <summary>
        /// The Task carries no result; the wanted attributes are passed in as DeviceAttributeBase
        /// objects. The endpoint, cluster and manufacturer are nullable, so each can be omitted.
        /// </summary>
        Task GetNamedAttributesAsync(string ieeeAddress, int? ep, List<DeviceAttributeBase> attributes,
            DeviceCluster? cluserId, DeviceManufacturer? manufacturerId, CancellationToken token);

        /// <summary>
        /// Unlike GetNamedAttributesAsync, the cluster is required and is given as a plain int. The
        /// values are keyed by attribute name.
        /// </summary>
        Task SetNamedAttributesAsync(string ieeeAddress, int cluster, int? ep,
            Dictionary<string, object> attributes, int? manufacturer, CancellationToken token);

        Task UpdateAttributesAsync(string ieeeAddress, int? ep, int switchAction, CancellationToken token);
    }
}
