// Stand-in for the bus SDK's manufacturer API (Cyteza.Falcon.ManufacturerSdk). Instead of USB/IP interfaces
// and a physical bus it works on SimulatedBus: an in-memory bus of simulated devices whose properties and
// memory keep what is written, so reads return it. Its setup can be read from a file (see SimulatedBus).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Cyteza.Bus.Common;
using Cyteza.Bus.Common.Configuration;
using Cyteza.Bus.Common.CytezaIp;
using Cyteza.Bus.Common.Exceptions;
using Cyteza.Bus.Common.GroupValues;

namespace Cyteza.Falcon.ManufacturerSdk
{
    public enum ConnectionModes
    {
        Management,
        BusMonitor
    }

    [Flags]
    public enum AdapterTypes
    {
        Ethernet = 1,
        Wireless = 2,
        All = Ethernet | Wireless
    }

    [Flags]
    public enum TunnelingSlotStatus
    {
        None = 0,
        Usable = 1,
        Authorized = 2,
        Free = 4
    }

    public class TunnelingSlot
    {
        public TunnelingSlotStatus Status { get; set; }
    }

    public class DiscoveryResult
    {
        public IPAddress IpAddress { get; set; }
        public ushort IpPort { get; set; } = 3671;
        public string FriendlyName { get; set; }
        public TunnelingSlot[] TunnelingSlots { get; set; }

        public IEnumerable<CytezaIpTunnelingConnectorParameters> GetTunnelingConnections()
        {
            return (TunnelingSlots ?? new TunnelingSlot[0])
                .Where(s => (s.Status & TunnelingSlotStatus.Usable) != 0)
                .Select(s => new CytezaIpTunnelingConnectorParameters(this, false))
                .ToArray();
        }

        public override string ToString() => $"{FriendlyName} ({IpAddress}:{IpPort})";
    }

    public class DiscoveryClient
    {
        public DiscoveryClient(AdapterTypes adapterTypes = AdapterTypes.All)
        {
        }

        public bool UseExtendedSearch { get; set; }

        public DiscoveryResult[] Discover() => SimulatedBus.IpInterfaces.ToArray();

        public IAsyncResult BeginDiscover(TimeSpan timeout) => Task.Run(() => Discover());

        public DiscoveryResult[] EndDiscover(IAsyncResult asyncResult) => ((Task<DiscoveryResult[]>)asyncResult).Result;
    }

    public static class UsbDeviceEnumerator
    {
        public static UsbConnectorParameters[] GetAvailableInterfaces() => SimulatedBus.UsbInterfaces.ToArray();

        public static IAsyncResult BeginGetAvailableInterfaces(TimeSpan timeout) => Task.Run(() => GetAvailableInterfaces());

        public static UsbConnectorParameters[] EndGetAvailableInterfaces(IAsyncResult asyncResult) =>
            ((Task<UsbConnectorParameters[]>)asyncResult).Result;
    }

    public class FunctionPropertyResult
    {
        public FunctionPropertyResult(IEnumerable<byte> commandData)
        {
            CommandData = commandData.ToArray();
        }

        public IEnumerable<byte> CommandData { get; }
    }

    public class Network
    {
        private readonly Bus _bus;

        internal Network(Bus bus)
        {
            _bus = bus;
        }

        public IndividualAddress[] IndividualAddressesReadByProgMode(TimeSpan timeout)
        {
            _bus.EnsureConnected();
            return SimulatedBus.Devices.Where(d => d.ProgrammingMode).Select(d => d.Address).ToArray();
        }
    }

    public class Bus : IDisposable
    {
        private readonly ConnectorParameters _parameters;
        private bool _connected;

        public Bus(ConnectorParameters connectorParameters)
        {
            _parameters = connectorParameters ?? throw new ArgumentNullException(nameof(connectorParameters));
            Network = new Network(this);
        }

        public Network Network { get; }

        public int MaxApduLength => _parameters is UsbConnectorParameters ? 15 : 55;

        public static CheckCommunicationResult CheckCommunication(ConnectorParameters connectorParameters)
        {
            return SimulatedBus.IsInterfaceAvailable(connectorParameters)
                ? CheckCommunicationResult.Ok
                : CheckCommunicationResult.NoInterface;
        }

        public void Connect()
        {
            if (!SimulatedBus.IsInterfaceAvailable(_parameters))
                throw new ConnectorException(ConnectorException.Reason.Unknown, _parameters.GetType().Name,
                    $"Interface '{_parameters.Name}' is not available.");
            _connected = true;
        }

        public void Disconnect()
        {
            _connected = false;
        }

        internal void EnsureConnected()
        {
            if (!_connected)
                Connect();
        }

        public Device OpenDevice(string address, ConnectionModes mode = ConnectionModes.Management)
        {
            if (string.IsNullOrEmpty(address))
                throw new ConnectorException(ConnectorException.Reason.AddressIsNotSpecified, _parameters.GetType().Name,
                    "No address specified.");
            return OpenDevice(new IndividualAddress(address), mode);
        }

        public Device OpenDevice(IndividualAddress address, ConnectionModes mode = ConnectionModes.Management)
        {
            EnsureConnected();
            var simulated = SimulatedBus.Find(address);
            if (simulated == null)
                throw new NoResponseReceivedException(NoResponseReceivedException.Reason.Timeout,
                    $"No response from device {address}.");
            lock (simulated)
            {
                if (simulated.IsOpened)
                    throw new ConnectorException(ConnectorException.Reason.DeviceIsAlreadyOpened, _parameters.GetType().Name,
                        $"Device {address} is already opened.");
                simulated.IsOpened = true;
            }
            return new Device(this, simulated);
        }

        public void WriteValue(GroupAddress groupAddress, GroupValue value, Priority priority)
        {
            EnsureConnected();
            lock (SimulatedBus.GroupTelegrams)
                SimulatedBus.GroupTelegrams.Add(new KeyValuePair<GroupAddress, byte[]>(groupAddress, value.Value));
        }

        public void Dispose()
        {
            Disconnect();
        }

        internal bool IsConnected => _connected;
    }

    public class Device : IDisposable
    {
        private readonly Bus _bus;
        private readonly SimulatedBusDevice _device;
        private bool _disposed;

        internal Device(Bus bus, SimulatedBusDevice device)
        {
            _bus = bus;
            _device = device;
        }

        public IndividualAddress Address => _device.Address;

        public bool IsConnected => !_disposed && _bus.IsConnected;

        public ushort ReadMaskVersion()
        {
            Check();
            return _device.MaskVersion;
        }

        public byte[] ReadProperty(byte objectIndex, byte propertyId, PropertyDataType dataType, int startIndex, int count)
        {
            Check();
            lock (_device)
            {
                byte[] value;
                if (!_device.Properties.TryGetValue(SimulatedBusDevice.Key(objectIndex, propertyId, startIndex), out value))
                    throw new CommunicationException(CommunicationException.Reason.Unexpected,
                        $"Property {propertyId} of object {objectIndex} does not exist on {Address}.");
                return value.ToArray();
            }
        }

        public void WriteProperty(byte objectIndex, byte propertyId, PropertyDataType dataType, int startIndex, int count,
            byte[] data, bool confirmed = true)
        {
            Check();
            lock (_device)
            {
                _device.Properties[SimulatedBusDevice.Key(objectIndex, propertyId, startIndex)] = data.ToArray();
                _device.PropertyWriteHandler?.Invoke(objectIndex, propertyId, data.ToArray());
            }
        }

        public byte[] ReadMemory(uint address, int count)
        {
            Check();
            lock (_device)
                return Enumerable.Range(0, count).Select(i =>
                {
                    byte b;
                    return _device.Memory.TryGetValue(address + (uint)i, out b) ? b : (byte)0;
                }).ToArray();
        }

        public byte[] ReadMemoryExtended(uint address, int count) => ReadMemory(address, count);

        public void WriteMemory(uint address, byte[] data, bool verify = true)
        {
            Check();
            lock (_device)
                for (var i = 0; i < data.Length; i++)
                    _device.Memory[address + (uint)i] = data[i];
        }

        /// <summary>
        /// Answers with the device's function property handler when it has one; else stores the data under the
        /// function property and answers return code 0 followed by the data.
        /// </summary>
        public FunctionPropertyResult InvokeFunctionProperty(byte objectIndex, byte propertyId, IEnumerable<byte> data)
        {
            Check();
            var bytes = data.ToArray();
            lock (_device)
            {
                if (_device.FunctionPropertyHandler != null)
                    return new FunctionPropertyResult(_device.FunctionPropertyHandler(objectIndex, propertyId, bytes));
                _device.Properties[SimulatedBusDevice.Key(objectIndex, propertyId, 1)] = bytes;
            }
            return new FunctionPropertyResult(new byte[] { 0 }.Concat(bytes));
        }

        public void Restart()
        {
            Check();
            lock (_device)
            {
                _device.ProgrammingMode = false;
            }
        }

        public RestartResult ConfirmedRestart(ConfirmedRestartEraseCodes eraseCode)
        {
            Check();
            lock (_device)
            {
                if (eraseCode == ConfirmedRestartEraseCodes.MasterReset)
                {
                    _device.Properties.Clear();
                    _device.Memory.Clear();
                }
                _device.ProgrammingMode = false;
            }
            return RestartResult.Success;
        }

        private void Check()
        {
            if (!IsConnected)
                throw new ConnectionException($"Connection to {Address} is closed.");
        }

        public void Dispose()
        {
            if (_disposed)
                return;
            _disposed = true;
            lock (_device)
                _device.IsOpened = false;
        }
    }

    /// <summary>A device on the in-memory bus.</summary>
    public class SimulatedBusDevice
    {
        public SimulatedBusDevice(string address, ushort maskVersion)
        {
            Address = new IndividualAddress(address);
            MaskVersion = maskVersion;
        }

        public IndividualAddress Address { get; }
        public ushort MaskVersion { get; }
        public bool ProgrammingMode { get; set; }
        public bool IsOpened { get; internal set; }
        public Dictionary<string, byte[]> Properties { get; } = new Dictionary<string, byte[]>();
        public Dictionary<uint, byte> Memory { get; } = new Dictionary<uint, byte>();

        /// <summary>The device's own answer to a function property call (object index, property id, data), if set.</summary>
        public Func<byte, byte, byte[], byte[]> FunctionPropertyHandler { get; set; }

        /// <summary>The device's own reaction to a property write (object index, property id, data), if set: it may change its properties.</summary>
        public Action<byte, byte, byte[]> PropertyWriteHandler { get; set; }

        public static string Key(byte objectIndex, byte propertyId, int startIndex) => $"{objectIndex}/{propertyId}/{startIndex}";
    }

    /// <summary>
    /// The in-memory bus: interfaces that can be found and devices that answer. A program started with the
    /// environment variable CYTEZA_BUS_SIMULATION set to a setup file finds the interfaces and devices it lists:
    /// &lt;bus&gt;&lt;usb name=".." index="0"/&gt;&lt;device address="1.1.5" mask="07B0"&gt;&lt;property key="0/13/1" value="006C0702"/&gt;
    /// &lt;memory address="4010" value="0402"/&gt;&lt;/device&gt;&lt;/bus&gt; (numbers and bytes in hex).
    /// </summary>
    public static class SimulatedBus
    {
        static SimulatedBus()
        {
            var file = Environment.GetEnvironmentVariable("CYTEZA_BUS_SIMULATION");
            if (string.IsNullOrEmpty(file))
                return;
            var setup = System.Xml.Linq.XDocument.Load(file).Root;
            foreach (var usb in setup.Elements("usb"))
                UsbInterfaces.Add(new UsbConnectorParameters { Name = (string)usb.Attribute("name"), DeviceIndex = (int?)usb.Attribute("index") });
            foreach (var element in setup.Elements("device"))
            {
                var device = AddDevice((string)element.Attribute("address"), Convert.ToUInt16((string)element.Attribute("mask"), 16));
                foreach (var property in element.Elements("property"))
                    device.Properties[(string)property.Attribute("key")] = Hex((string)property.Attribute("value"));
                foreach (var memory in element.Elements("memory"))
                {
                    var address = Convert.ToUInt32((string)memory.Attribute("address"), 16);
                    var bytes = Hex((string)memory.Attribute("value"));
                    for (uint i = 0; i < bytes.Length; i++)
                        device.Memory[address + i] = bytes[i];
                }
            }
        }

        private static byte[] Hex(string text) =>
            Enumerable.Range(0, text.Length / 2).Select(i => Convert.ToByte(text.Substring(2 * i, 2), 16)).ToArray();

        public static List<UsbConnectorParameters> UsbInterfaces { get; } = new List<UsbConnectorParameters>();
        public static List<DiscoveryResult> IpInterfaces { get; } = new List<DiscoveryResult>();
        public static List<SimulatedBusDevice> Devices { get; } = new List<SimulatedBusDevice>();
        public static List<KeyValuePair<GroupAddress, byte[]>> GroupTelegrams { get; } = new List<KeyValuePair<GroupAddress, byte[]>>();

        public static SimulatedBusDevice AddDevice(string address, ushort maskVersion)
        {
            var device = new SimulatedBusDevice(address, maskVersion);
            lock (Devices)
                Devices.Add(device);
            return device;
        }

        public static void Clear()
        {
            UsbInterfaces.Clear();
            IpInterfaces.Clear();
            lock (Devices)
                Devices.Clear();
            GroupTelegrams.Clear();
        }

        internal static SimulatedBusDevice Find(IndividualAddress address)
        {
            lock (Devices)
                return Devices.FirstOrDefault(d => d.Address.Equals(address));
        }

        internal static bool IsInterfaceAvailable(ConnectorParameters parameters)
        {
            switch (parameters)
            {
                case UsbConnectorParameters usb:
                    return UsbInterfaces.Any(u => u.Name == usb.Name || (usb.DeviceIndex != null && u.DeviceIndex == usb.DeviceIndex));
                case CytezaIpTunnelingConnectorParameters ip:
                    return IpInterfaces.Any(i => i.IpAddress.ToString() == ip.IpAddress);
                case CytezaIpRoutingConnectorParameters _:
                    return true;
                default:
                    return false;
            }
        }
    }
}
