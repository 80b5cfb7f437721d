/*
 * Stands in for a real bus connection by serving reads and writes from a SimulatedDevice, which is
 * looked up by address among the registered simulated devices. OpenConnection selects the device
 * and resets the shared connection statistics. Reads and writes increase those statistics'
 * counters and then pass the call to the selected device. Most other members return fixed values
 * or do nothing, so memory reads always come back empty and network-related calls succeed at once.
 * Members that use the device without a null check need an open connection first.
 */
using System.Linq;
using lanleLor.Base;
using System.Net;
using lanleLor.Base.EventHandlers;
using lanleLor.Base.Interfaces;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Communication
{
    public class SimulatedDeviceAccess : IDeviceAccess
    {
        /// <summary>
        /// Set by a successful OpenConnection and cleared by CloseConnection. Null means no device
        /// is selected.
        /// </summary>
        private SimulatedDevice _simulatedDevice;

        public event EventHandler<ConnectionClosedEventArgs> ConnectionClosedEvent = delegate { };

        public event EventHandler<DataReadEventArgs> DataReadEvent = delegate { };

        public MaskVersion MaskVersion { get; } = MaskVersion.MV0701;

        public int MaxApduLength { get; } = 15;

        private readonly ConnectionStatistics _connectionStatistics;

        private readonly IRegisteredSimulatedDevices _registeredSimulatedDevices;

        public SimulatedDeviceAccess(ConnectionStatistics connectionStatistics, IRegisteredSimulatedDevices registeredSimulatedDevices)
        {
            _connectionStatistics = connectionStatistics;
            _registeredSimulatedDevices = registeredSimulatedDevices;
        }

        /// <summary>
        /// Ignores the argument and returns the addresses of all registered simulated devices.
        /// </summary>
        public string[] ScanAddresses(string clientNameOrIpAddress)
        {
            return _registeredSimulatedDevices.AvailableDevices.Select(sd => sd.Address).ToArray();
        }

        /// <summary>
        /// Needs an open connection, because _simulatedDevice is used here without a null check.
        /// </summary>
        public void ResetDevice()
        {
            _simulatedDevice.Reset();
        }

        /// <summary>
        /// The address and the statistics reset are applied before the lookup. A failed open
        /// therefore still changes IndividualAddress and zeroes the counters, and it leaves any
        /// previously selected device in place.
        /// </summary>
        public OpenConnectionResult OpenConnection(string cytezaNetIPAddressOrName, string address)
        {
            IndividualAddress = address;
            _connectionStatistics.Reset();

            SimulatedDevice simulatedDevice;
            if (_registeredSimulatedDevices.TryGetValue(address, out simulatedDevice))
            {
                _simulatedDevice = simulatedDevice;
                return new OpenConnectionResult {IsConnected = true};
            }

            return new OpenConnectionResult {IsConnected = false, ErrorMessage = "Device not found"};
        }

        /// <summary>
        /// This overload and the configuration overload both ignore the connection argument and
        /// open by address only.
        /// </summary>
        public OpenConnectionResult OpenConnection(IConnectionInterface device, string address)
        {
            return OpenConnection(string.Empty, address);
        }

        public OpenConnectionResult OpenConnection(ConnectionConfiguration device, string address)
        {
            return OpenConnection(string.Empty, address);
        }

        public string IndividualAddress { get; private set; }
        
        public void CloseConnection()
        {
            _simulatedDevice = null;
        }

        public void Restart()
        {
        }

        public void ToggleProgrammingMode()
        {
            _simulatedDevice.ToggleProgrammingMode();
        }

        /// <summary>
        /// The request is counted even when no device is open. In that case the method returns 0
        /// boxed as an int.
        /// </summary>
        public object ReadProperty(DeviceInfoProperty deviceInfoProperty, byte channel)
        {
            _connectionStatistics.SentReadRequests++;

            return _simulatedDevice == null ? 0 : _simulatedDevice.Read(deviceInfoProperty, channel);
        }

        /// <summary>
        /// Ignores offset and numberOfElements and looks the value up by property name. A byte
        /// array is returned whole, an int becomes its four bytes in machine byte order, and any
        /// other value gives an empty array.
        /// </summary>
        public byte[] ReadProperty(DeviceProperty deviceProperty, byte offset, byte numberOfElements)
        {
            _connectionStatistics.SentReadRequests++;
            if (_simulatedDevice == null)
            {
                return new byte[0];
            }

            object output = _simulatedDevice.Read(deviceProperty.Name);

            var bytes = output as byte[];
            if (bytes != null)
            {
                return bytes;
            }

            if (output is int)
            {
                var i = (int) output;
                return BitConverter.GetBytes(i);
            }

            return new byte[0];
        }

        /// <summary>
        /// suppressExceptions has no effect; the call goes to the two-argument overload.
        /// </summary>
        public object ReadProperty(DeviceInfoProperty deviceInfoProperty, byte channel, bool suppressExceptions)
        {
            return ReadProperty(deviceInfoProperty, channel);
        }

        /// <summary>
        /// The write is counted even when no device is open, and the write itself is then skipped.
        /// The elements argument is not used.
        /// </summary>
        public void WriteProperty(DeviceInfoProperty deviceInfoProperty, byte channel, int elements, object value)
        {
            _connectionStatistics.SentWriteRequests++;
            _simulatedDevice?.Write(deviceInfoProperty, channel, value);
        }
        
        /// <summary>
        /// Both memory reads always return an empty array, whatever the address or count.
        /// </summary>
        public byte[] ReadMemory(uint address, int count)
        {
            return new byte[0];
        }

        public byte[] ReadMemoryExtended(uint address, int count)
        {
            return new byte[0];
        }

        /// <summary>
        /// A device with its own function property handler answers itself. Otherwise the value is
        /// looked up by alias only; objectIdx, propertyIdx and data are ignored. A short
        /// becomes two bytes, an int four bytes, and any other value an empty sequence. Needs an
        /// open connection.
        /// </summary>
        public IEnumerable<byte> InvokeFunctionProperty(string alias, byte objectIdx, byte propertyIdx, IEnumerable<byte> data)
        {
            if (_simulatedDevice.FunctionPropertyHandler != null)
                return _simulatedDevice.FunctionPropertyHandler(objectIdx, propertyIdx, data.ToArray());

            object output = _simulatedDevice.Read(alias);

            var bytes = output as IEnumerable<byte>;
            if (bytes != null) {
                return bytes;
            }

            if (output is short) {
                var s = (short) output;
                return BitConverter.GetBytes(s);
            }

            if (output is int) {
                var i = (int) output;
                return BitConverter.GetBytes(i);
            }

            return Enumerable.Empty<byte>();
        }

        public object WriteControlProperty(DeviceInfoProperty deviceInfoProperty, byte channel, int elements, object value)
        {
            return null;
        }

        public int NumberOfOperationsPerSecond { get; set; }

        public void ChangeCommunicationMedium()
        {
        }

        public event EventHandler<PropertyReadEventArgs> PropertyReadEvent;
        public event EventHandler<PropertyReadEventArgs> PropertyWriteEvent;
        public event EventHandler<ConnectionBrokenEventArgs> ConnectionBroken;
        public event EventHandler<ConnectionProblemsEventArgs> ConnectionProblemsOccured;
        public event EventHandler ConnectionClosingEvent;

        public IEnumerable<string> GetConfiguredConnections()
        {
            return new string[0];
        }

        /// <summary>
        /// Always returns 1 and never calls actionOnWrite.
        /// </summary>
        public object ReadFunctionState(DeviceInfoProperty deviceInfoProperty, Action<DeviceInfoProperty, object> actionOnWrite)
        {
            return 1;
        }

        public string GetDefaultConnectionName()
        {
            return string.Empty;
        }

        public string GetDefaultConnection(string preferredConnectionName)
        {
            return preferredConnectionName;
        }

        /// <summary>
        /// Returns an empty string when no device is open. numberOfChannels is ignored.
        /// </summary>
        public object ReadPropertyFromAllChannels(DeviceInfoProperty deviceInfoProperty, byte numberOfChannels)
        {
            if (_simulatedDevice != null) return _simulatedDevice.ReadFromAllChannels(deviceInfoProperty);
            return string.Empty;
        }

        /// <summary>
        /// Returns a fixed value whatever the arguments.
        /// </summary>
        public ushort ReadManufacturerOfIpDevice(IPAddress addressOfIpDevice, string individualAddress)
        {
            return 2;
        }

        public bool WriteManufacturerToIpDevice(IPAddress addressOfIpDevice, string individualAddress, Manufacturer manufacturer)
        {
            return true;
        }

        /// <summary>
        /// Completes at once with the default RestartResult.
        /// </summary>
        public Task<Cyteza.Bus.Common.RestartResult> MasterResetAsync(IConnectionInterface connectionInterface, string individualAddress)
        {
            return Task.FromResult(default(Cyteza.Bus.Common.RestartResult));
        }

        public Cyteza.Bus.Common.CheckCommunicationResult TestConnection(Cyteza.Bus.Common.Configuration.ConnectorParameters connectorParameters)
        {
            return default(Cyteza.Bus.Common.CheckCommunicationResult);
        }
    }
}
