/*
 * STAND-IN for the bus SDK (Cyteza.Falcon.Sdk.CytezaBus): a connection to a bus interface of the
 * in-memory medium (SimulatedBus). Connect fails like the real one when the interface is not
 * there; once connected, group values written by any bus are received here, and devices are reached
 * by individual address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Cyteza.Falcon.Configuration;
using Cyteza.Falcon.Discovery;
using Cyteza.Falcon.KnxnetIp.Discovery;
using Cyteza.Falcon.Simulation;

namespace Cyteza.Falcon.Sdk
{
    public sealed class CytezaBus : IDisposable
    {
        private BusConnectionState connectionState = BusConnectionState.Closed;
        private BusInterfaceConfiguration configuration;

        public CytezaBus(ConnectorParameters connectorParameters)
        {
            ConnectorParameters = connectorParameters ?? throw new ArgumentNullException(nameof(connectorParameters));
        }

        public ConnectorParameters ConnectorParameters { get; }

        public BusConnectionState ConnectionState
        {
            get => connectionState;
            private set
            {
                if (connectionState != value)
                {
                    connectionState = value;
                    ConnectionStateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler ConnectionStateChanged;

        public event EventHandler<GroupEventArgs> GroupMessageReceived;

        public event Action<IndividualAddress> LocalInterfaceAddressChanged;

        /// <summary>
        /// A copy of the interface's settings; change it and pass it to SetInterfaceConfiguration.
        /// </summary>
        public BusInterfaceConfiguration InterfaceConfiguration
        {
            get
            {
                EnsureConnected();
                return new BusInterfaceConfiguration { IndividualAddress = configuration.IndividualAddress };
            }
        }

        public static IEnumerable<IpDeviceDiscoveryResult> DiscoverIpDevices()
        {
            return SimulatedBus.IpInterfaces.Select(i => new IpDeviceDiscoveryResult(
                i.FriendlyName,
                new IPEndPoint(IPAddress.Parse(i.Host), i.Port),
                IPAddress.Loopback,
                i.IndividualAddress,
                i.MacAddress,
                IPAddress.Parse(DiscoveryEndpoints.SearchMulticastAddress),
                i.ServiceFamilies)).ToList();
        }

        public static IEnumerable<UsbDeviceDiscoveryResult> GetAttachedUsbDevices()
        {
            return SimulatedBus.UsbInterfaces.Select(u => new UsbDeviceDiscoveryResult(u.DevicePath, u.Name, u.ManufacturerId, u.IndividualAddress)).ToList();
        }

        public void Connect()
        {
            if (ConnectionState == BusConnectionState.Connected) return;
            ConnectionState = BusConnectionState.Connecting;
            switch (ConnectorParameters)
            {
                case IpTunnelingConnectorParameters ip:
                    SimulatedIpInterface ipInterface = SimulatedBus.FindIp(ip.HostAddress, ip.IpPort);
                    if (ipInterface == null)
                    {
                        ConnectionState = BusConnectionState.Closed;
                        throw new CytezaIpConnectorException($"No IP interface answers at {ip.HostAddress}:{ip.IpPort}.", ConnectorExceptionCause.BackendUnavailable);
                    }
                    configuration = new BusInterfaceConfiguration { IndividualAddress = ipInterface.IndividualAddress };
                    break;
                case UsbConnectorParameters usb:
                    SimulatedUsbInterface usbInterface = SimulatedBus.UsbInterfaces.FirstOrDefault(u => u.DevicePath == usb.DevicePath);
                    if (usbInterface == null)
                    {
                        ConnectionState = BusConnectionState.Closed;
                        throw new ConnectorException($"USB interface {usb.DevicePath} is not attached.", ConnectorExceptionCause.InterfaceNotFound);
                    }
                    configuration = new BusInterfaceConfiguration { IndividualAddress = usbInterface.IndividualAddress };
                    break;
                default:
                    ConnectionState = BusConnectionState.Closed;
                    throw new ConnectorException("Unsupported connector parameters.", ConnectorExceptionCause.Unknown);
            }
            SimulatedBus.Attach(this);
            ConnectionState = BusConnectionState.Connected;
        }

        public Task ConnectAsync(CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            Connect();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Stores the settings in the interface (a USB interface keeps its new address).
        /// </summary>
        public void SetInterfaceConfiguration(BusInterfaceConfiguration newConfiguration)
        {
            EnsureConnected();
            IndividualAddress old = configuration.IndividualAddress;
            configuration = new BusInterfaceConfiguration { IndividualAddress = newConfiguration.IndividualAddress };
            if (ConnectorParameters is UsbConnectorParameters usb)
            {
                SimulatedUsbInterface usbInterface = SimulatedBus.UsbInterfaces.FirstOrDefault(u => u.DevicePath == usb.DevicePath);
                if (usbInterface != null) usbInterface.IndividualAddress = configuration.IndividualAddress;
            }
            if (old != configuration.IndividualAddress)
            {
                LocalInterfaceAddressChanged?.Invoke(configuration.IndividualAddress);
            }
        }

        /// <summary>
        /// Sends a group value write; every connected bus, this one included, receives it.
        /// </summary>
        public void WriteGroupValue(GroupAddress address, GroupValue value, MessagePriority priority = MessagePriority.Low)
        {
            EnsureConnected();
            SimulatedBus.Send(new GroupEventArgs(configuration.IndividualAddress, address, GroupEventType.ValueWrite, value, priority));
        }

        public Task<CytezaNetwork> GetNetworkAsync(CancellationToken cancellationToken = default)
        {
            EnsureConnected();
            cancellationToken.ThrowIfCancellationRequested();
            return Task.FromResult(new CytezaNetwork(this));
        }

        public Task<CytezaDevice> OpenConnectionAsync(IndividualAddress address, IProgress<int> progress = null, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(Open(address, cancellationToken));
        }

        public Task<CytezaDevice> OpenConnectionlessAsync(IndividualAddress address, IProgress<int> progress = null, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(Open(address, cancellationToken));
        }

        internal SimulatedDevice FindDevice(IndividualAddress address)
        {
            return SimulatedBus.Devices.TryGetValue(address, out SimulatedDevice device) ? device : null;
        }

        internal void Deliver(GroupEventArgs telegram)
        {
            if (ConnectionState == BusConnectionState.Connected)
            {
                GroupMessageReceived?.Invoke(this, telegram);
            }
        }

        private CytezaDevice Open(IndividualAddress address, CancellationToken cancellationToken)
        {
            EnsureConnected();
            cancellationToken.ThrowIfCancellationRequested();
            SimulatedDevice device = FindDevice(address);
            if (device == null)
            {
                throw new CommunicationException($"Device {address} does not answer.");
            }
            return new CytezaDevice(this, address, device);
        }

        private void EnsureConnected()
        {
            if (ConnectionState != BusConnectionState.Connected)
            {
                throw new InvalidOperationException("The bus is not connected.");
            }
        }

        public void Dispose()
        {
            SimulatedBus.Detach(this);
            ConnectionState = BusConnectionState.Closed;
        }

        public Task DisposeAsync()
        {
            Dispose();
            return Task.CompletedTask;
        }
    }
}
