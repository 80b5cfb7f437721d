/*
 * Wraps a bus SDK connection to one device behind IDeviceAccess. Opening a connection creates a
 * Bus and opens the device in management mode to try to clear programming mode. It then reopens
 * the device in bus-monitor mode, and that handle serves all later property and memory access. A
 * static lock serializes the paths that open, close, restart, read and write through the shared
 * _bus and _device fields; reads and writes are logged, counted in the shared
 * ConnectionStatistics, announced through events, and SDK exceptions are rewrapped as the local
 * CommunicationException. A read that finds no open device flips the read-success flag, which
 * closes the connection and raises ConnectionClosedEvent, while the next successful read publishes
 * ConnectionRestoredEvent; master reset and the IP manufacturer helpers build their own
 * short-lived Bus and leave the shared fields alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Cyteza.Bus.Common;
using Cyteza.Bus.Common.Configuration;
using Cyteza.Bus.Common.CytezaIp;
using Cyteza.Bus.Common.Exceptions;
using Cyteza.Falcon.ManufacturerSdk;
using Microsoft.Practices.Prism.Events;
using Bus = Cyteza.Falcon.ManufacturerSdk.Bus;
using CommunicationException = lanleLor.Communication.Exceptions.CommunicationException;
using lanleLor.Base;
using lanleLor.Base.EventHandlers;
using lanleLor.Base.Events;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Base.Logger;
using lanleLor.Communication.Exceptions;
using lanleLor.Communication.Interfaces;
using lanleLor.Utils;

namespace lanleLor.Communication
{
    public class Falcon5DeviceAccess : IDeviceAccess
    {
        /// <summary>
        /// Memory address at which DisableProgrammingMode writes the single byte Disable, only for
        /// devices reporting MaskVersion1701.
        /// </summary>
        private const uint ProgrammingModeFlagMemoryAccess = 0x60;
        private const byte Disable = 0;
        /// <summary>
        /// Static, so one lock object is shared by every instance of this class. Open, close,
        /// restart and the device and bus calls take it, so the _bus/_device pair is not replaced
        /// or disposed while another thread is using it.
        /// </summary>
        private static readonly object ConnectionLock = new object();
        private readonly ConnectionStatistics _statistics;
        private readonly IValueLengthCalculator _valueLengthCalculator;
        private readonly IEventAggregator _eventAggregator;
        private readonly IConnectionsManagerService _connectionsManagerService;
        /// <summary>
        /// _bus, _device and _address are assigned by OpenConnection and cleared together by
        /// CloseConnection; a null _bus is the marker for no open connection.
        /// </summary>
        private Bus _bus;
        private Cyteza.Falcon.ManufacturerSdk.Device _device;
        private string _address;

        public event EventHandler<PropertyReadEventArgs> PropertyReadEvent;
        public event EventHandler<PropertyReadEventArgs> PropertyWriteEvent;

        public event EventHandler ConnectionClosingEvent;
        public event EventHandler<ConnectionClosedEventArgs> ConnectionClosedEvent;

        public event EventHandler<DataReadEventArgs> DataReadEvent;

        public MaskVersion MaskVersion { get; private set; }

        /// <summary>
        /// Zero when no connection is open, since _bus is null before OpenConnection and after
        /// CloseConnection; this read does not take ConnectionLock.
        /// </summary>
        public int MaxApduLength => _bus?.MaxApduLength ?? 0;

        public Falcon5DeviceAccess(ConnectionStatistics connectionStatistics,
            IValueLengthCalculator valueLengthCalculator, IEventAggregator eventAggregator,
            IConnectionsManagerService connectionsManagerService)
        {
            _statistics = connectionStatistics;
            _valueLengthCalculator = valueLengthCalculator;
            _eventAggregator = eventAggregator;
            _connectionsManagerService = connectionsManagerService;
        }

        public Cyteza.Bus.Common.CheckCommunicationResult TestConnection(
            ConnectorParameters connectorParameters)
        {
            // Calls the static SDK check directly, without ConnectionLock and without creating or
            // changing _bus or _device.
            return Bus.CheckCommunication(connectorParameters);
        }

        /// <summary>
        /// Both public overloads only turn their configuration into ConnectorParameters and share
        /// the private OpenConnection below.
        /// </summary>
        public lanleLor.Base.OpenConnectionResult OpenConnection(IConnectionInterface device, string address)
        {
            var connectorParameters = device.GetConnectorParameters();
            return OpenConnection(connectorParameters, address);
        }

        public lanleLor.Base.OpenConnectionResult OpenConnection(ConnectionConfiguration device, string address)
        {
            var connectorParameters = device.GetConnectorParameters();
            return OpenConnection(connectorParameters, address);
        }

        public string IndividualAddress { get; private set; }

        /// <summary>
        /// Opens the shared connection and reports the SDK's no-response and connector failures as
        /// an OpenConnectionResult instead of throwing; any other exception is logged and rethrown.
        /// </summary>
        private lanleLor.Base.OpenConnectionResult OpenConnection(ConnectorParameters connectorParameters,
            string address)
        {
            // IndividualAddress is recorded before anything can fail, so it holds the requested
            // address even when the open does not succeed.
            IndividualAddress = address;
            _statistics.IsCommunicationRunning = true;
            _statistics.Reset();
            // The flag is forced to true directly, bypassing the IsReadAccessSuccessful setter, so
            // a failed read from an earlier session neither closes this connection nor publishes a
            // restored event.
            _readAccessSuccessful = true;

            lock (ConnectionLock)
            {
                try
                {
                    _address = address;
                    _bus = new Bus(connectorParameters);

                    // The device is opened twice. The management-mode handle is used only to clear
                    // programming mode and is then disposed; the address is reopened in
                    // bus-monitor mode, and that handle is the one every later read, write and
                    // restart uses.
                    _device = _bus.OpenDevice(address, ConnectionModes.Management);
                    // DisableProgrammingMode catches its own exceptions, so a device that rejects
                    // the write still continues to the bus-monitor open.
                    DisableProgrammingMode(_device);
                    _device.Dispose();
                    _device = _bus.OpenDevice(address, ConnectionModes.BusMonitor);

                    Console.WriteLine($"Max APDU length: {_bus.MaxApduLength}");

                    return new lanleLor.Base.OpenConnectionResult {IsConnected = true};
                }
                catch (NoResponseReceivedException nrrEx)
                {
                    // NoResponseReceivedException maps to DeviceWithAddressNotAvailable, with the
                    // SDK message appended in parentheses on a new line after the fixed text.
                    return new lanleLor.Base.OpenConnectionResult()
                    {
                        IsConnected = false,
                        OpenConnectionRequesStatus = MediationResult.DeviceWithAddressNotAvailable,
                        ErrorMessage = "Can't connect to the device." + Environment.NewLine + "(" +
                                       nrrEx.Message + ")"
                    };
                }
                catch (ConnectorException ex)
                {
                    // ErrorMessage carries the raw reason name. The switch maps each connector
                    // reason to a mediation status; for example, DeviceIsAlreadyConnectedOrLocked
                    // becomes DeviceWithAddressNotAvailable, the same status as a missing device,
                    // and any unlisted reason falls to Error.
                    var result = new lanleLor.Base.OpenConnectionResult
                        {IsConnected = false, ErrorMessage = ex.ErrorReason.ToString()};

                    switch (ex.ErrorReason)
                    {
                        case ConnectorException.Reason.NotInModeToSucceed:
                            result.OpenConnectionRequesStatus = MediationResult.AnotherConnectionAlreadyEstablished;
                            break;
                        case ConnectorException.Reason.AddressIsNotSpecified:
                            result.OpenConnectionRequesStatus = MediationResult.AddressIncorrect;
                            break;
                        case ConnectorException.Reason.DeviceIsAlreadyConnectedOrLocked:
                            result.OpenConnectionRequesStatus = MediationResult.DeviceWithAddressNotAvailable;
                            break;
                        case ConnectorException.Reason.NoValidVersion:
                            result.OpenConnectionRequesStatus = MediationResult.ConnectionInterfaceDamaged;
                            break;
                        case ConnectorException.Reason.Unknown:
                            result.OpenConnectionRequesStatus = MediationResult.ConnectDeviceError;
                            break;
                        case ConnectorException.Reason.MatchingKeyNotFound:
                            result.OpenConnectionRequesStatus = MediationResult.MatchingKeyNotFound;
                            break;
                        default:
                            result.OpenConnectionRequesStatus = MediationResult.Error;
                            break;
                    }

                    // The connector failure is logged with the reason and interface name and then
                    // returned, not thrown.
                    _logger.LogError(ex, $"Error while connecting with address: {address}, using device: {connectorParameters.Name}. Reason: {ex.ErrorReason}");
                    return result;
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, "Error while connecting with address: " + address + ", using device: " + connectorParameters.Name + ".");
                    // Bare throw keeps the original exception type and stack trace for the caller.
                    throw;
                }
            }
        }

        /// <summary>
        /// Disable of programming (management) mode (after open connection with device) if it is active. 
        /// In that case it is usual, that block all of BusMonitor calls.
        /// </summary>
        /// <param name="device">Device, that will be affected (programming mode disabling)</param>
        private void DisableProgrammingMode(Cyteza.Falcon.ManufacturerSdk.Device device)
        {
            // Best effort: any failure, including the mask version read, is only logged at debug
            // level. In that case MaskVersion keeps whatever value it held before, possibly from
            // an earlier connection.
            try
            {
                _logger.LogDebug(null, "Reading mask version");
                // The mask version is read through the _device field, which OpenConnection has
                // just set to the same management handle that is passed in as device.
                MaskVersion = (MaskVersion) _device.ReadMaskVersion();
                _logger.LogInfo($"Disabling programming mode on device with mask version 0x{(ushort)MaskVersion:X4}");
                // Only these two mask versions get a write. For any other version, both log lines
                // are still written but nothing is sent to the device.
                if (MaskVersion == MaskVersion.MaskVersion1701)
                {
                    device.WriteMemory(ProgrammingModeFlagMemoryAccess, new[] { Disable }, false);
                }
                else if (MaskVersion == MaskVersion.MaskVersion07B0)
                {
                    // Writes one Enum8 element, LoadState.Loaded, at index 1 of PropertyLoadState
                    // in object 0.
                    device.WriteProperty(0, (byte)PropertyIdId.PropertyLoadState, PropertyDataType.Enum8,
                        1, 1, new[]{(byte)LoadState.Loaded}, false);
                }
                _logger.LogDebug(null, "Disabling programming mode has been completed");
            }
            catch (Exception ex)
            {
                _logger.LogDebug(ex, $"Failed to disalbed programming mode on device {device.Address}");
            }
        }

        /// <summary>
        /// Tears the connection down through the public CloseConnection and then raises
        /// ConnectionClosedEvent. It is the only path that reports a close reason, DeviceError or
        /// NoError, and the read-failure setter calls it with true.
        /// </summary>
        private void CloseConnection(bool dueToError)
        {
            CloseConnection();
            ConnectionClosedEvent?.Invoke(this,
                new ConnectionClosedEventArgs(dueToError
                    ? ConnectionCloseReason.DeviceError
                    : ConnectionCloseReason.NoError));
        }

        public void CloseConnection()
        {
            // Fires before the lock and before the early return, so handlers are notified even
            // when nothing is open.
            ConnectionClosingEvent?.Invoke(this, EventArgs.Empty);
            lock (ConnectionLock)
            {
                // With no bus there is nothing to release, so a second close returns here instead
                // of disposing twice.
                if (_bus == null)
                {
                    return;
                }

                // The device handle is disposed before the bus it came from, and all three fields
                // are then cleared so later calls see the closed state.
                _device?.Dispose();
                _bus.Disconnect();
                _bus.Dispose();
                _bus = null;
                _device = null;
                _address = null;
            }
        }

        public void Restart()
        {
            lock (ConnectionLock)
            {
                // With no open device the restart is skipped silently.
                if (_device != null)
                {
                    _logger.LogInfo("Restarting device");
                    _device?.Restart();
                    // The thread sleeps 500 ms after the restart and again after the dispose, all
                    // while holding ConnectionLock, so every other locked call waits at least one
                    // second.
                    System.Threading.Thread.Sleep(500);
                    _device?.Dispose();
                    System.Threading.Thread.Sleep(500);
                    // Reopens at the address stored by OpenConnection in the same bus-monitor
                    // mode, replacing the handle that was just disposed.
                    _device = _bus.OpenDevice(_address, ConnectionModes.BusMonitor);
                    _logger.LogInfo("Device has been restarted");
                }
            }
        }

        /// <summary>
        /// Executes master reset
        /// </summary>
        /// <param name="connectionInterface">The connection device</param>
        /// <param name="individualAddress">The individual address if device to be restarted</param>
        public Task<RestartResult> MasterResetAsync(IConnectionInterface connectionInterface,
            string individualAddress)
        {
            // Runs on the thread pool with its own Bus built from the given interface and the
            // connections manager, independent of _bus and ConnectionLock, so no shared connection
            // needs to be open; exceptions surface through the returned task.
            return Task.Run<RestartResult>(() =>
            {
                var connectorParameters = connectionInterface.GetConnectorParameters(_connectionsManagerService);
                using (var bus = new Bus(connectorParameters))
                {
                    // The finally disposes the device before the using block disposes the bus,
                    // even when ConfirmedRestart throws.
                    var managementDevice =
                        bus.OpenDevice(new IndividualAddress(individualAddress), ConnectionModes.BusMonitor);
                    try
                    {
                        // The RestartResult of the confirmed restart with the MasterReset erase
                        // code is the task's result.
                        return managementDevice.ConfirmedRestart(ConfirmedRestartEraseCodes.MasterReset);
                    }
                    finally
                    {
                        managementDevice.Dispose();
                    }
                }
            });
        }

        public void WriteGroupValue(GroupAddress groupAddress, byte[] value)
        {
            lock (ConnectionLock)
            {
                // Precondition: a connection must be open. With _bus null this line throws
                // NullReferenceException, which is not caught here; the bytes go out unchanged at
                // low priority.
                _bus.WriteValue(groupAddress, new Cyteza.Bus.Common.GroupValues.GroupValue(value), Cyteza.Bus.Common.Priority.Low);
            }
        }

        public bool WriteManufacturerToIpDevice(IPAddress addressOfIpDevice,
            string individualAddress, Manufacturer manufacturer)
        {
            Bus bus = null;
            Cyteza.Falcon.ManufacturerSdk.Device selectedDevice = null;

            try
            {
                // A temporary tunneling connection to the given IP address on port 3671, separate
                // from the shared _bus.
                var connectorParameters =
                    new CytezaIpTunnelingConnectorParameters(addressOfIpDevice.ToString(), 3671);

                bus = new Bus(connectorParameters);

                // Opened in management mode, unlike the bus-monitor handle of the shared
                // connection.
                selectedDevice = bus.OpenDevice(individualAddress, ConnectionModes.Management);
                // Returns true only when the device reports connected and the memory write does
                // not throw. A disconnected device falls through to false without a log entry, and
                // any exception is logged and also becomes false.
                if (selectedDevice.IsConnected)
                {
                    selectedDevice.WriteMemory(0x00000103, manufacturer.ConvertToBytes());
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.GetLogger().LogError(ex,
                    $"Error when writing manufacturer to IP device ({addressOfIpDevice}, {individualAddress})");
            }
            finally
            {
                // Whichever of device and bus were created are disposed on every path, including
                // the early return true.
                selectedDevice?.Dispose();
                bus?.Dispose();
            }

            return false;
        }

        public ushort ReadManufacturerOfIpDevice(IPAddress addressOfIpDevice, string individualAddress)
        {
            Bus bus = null;
            Cyteza.Falcon.ManufacturerSdk.Device selectedDevice = null;

            try
            {
                var connectorParameters =
                    new CytezaIpTunnelingConnectorParameters(addressOfIpDevice.ToString(), 3671);

                bus = new Bus(connectorParameters);

                selectedDevice = bus.OpenDevice(individualAddress, ConnectionModes.Management);
                if (selectedDevice.IsConnected)
                {
                    // Reads two bytes at the same address the write method uses and decodes them
                    // with BitConverter.ToUInt16 in machine byte order. On a little-endian machine
                    // the bytes 0x34, 0x12 give 0x1234.
                    return BitConverter.ToUInt16(selectedDevice.ReadMemory(0x00000103, 2).ToArray(), 0);
                }
            }
            catch (Exception ex)
            {
                Logger.GetLogger().LogError(ex,
                    $"Error when reading manufacturer from IP device ({addressOfIpDevice}, {individualAddress})");
            }
            finally
            {
                selectedDevice?.Dispose();
                bus?.Dispose();
            }

            // Zero is returned both for every failure and for a stored value of zero, so callers
            // cannot tell them apart.
            return 0;
        }

        /// <summary>
        /// Returns the device's raw byte[] as object. It returns a boxed int 0 when the channel is
        /// out of range, and null when no device is open or for the tolerated errors below.
        /// </summary>
        public object ReadProperty(DeviceInfoProperty deviceInfoProperty, byte channel)
        {
            var propertyDataType = PropertyDataType.GenericByte;
            lock (ConnectionLock)
            {
                try
                {
                    // Enum.Parse runs inside the try, so an unknown EibPropertyDataType name is
                    // wrapped in CommunicationException. propertyDataType then stays GenericByte
                    // for the log line.
                    propertyDataType =
                        (PropertyDataType) Enum.Parse(typeof(PropertyDataType),
                            deviceInfoProperty.EibPropertyDataType);

                    // Counted before the device check, so a request is counted even when no device
                    // is open and nothing is sent.
                    _statistics.SentReadRequests++;

                    if (_device != null)
                    {
                        // Example: Index 2, channel 3 and MaxNumberOfChannels 4 give 5 > 4, so the
                        // method returns int 0 without a bus request. When
                        // MaxNumberOfChannelsSpecified is false, every channel is tried.
                        if (deviceInfoProperty.MaxNumberOfChannelsSpecified &&
                            deviceInfoProperty.Index + channel > deviceInfoProperty.MaxNumberOfChannels)
                        {
                            return 0;
                        }

                        var value = _device.ReadProperty(deviceInfoProperty.ObjectId, deviceInfoProperty.PropertyId,
                            propertyDataType, deviceInfoProperty.Index + channel, (int)deviceInfoProperty.Elements);
                        Log(deviceInfoProperty, propertyDataType, DeviceAccessActionType.Read, LoggerItemType.Info,
                            string.Join(",", value.Select(b => b.ToString("X2"))));

                        // PropertyReadEvent is raised before the flag is set; if the previous read
                        // had failed, setting it true here publishes ConnectionRestoredEvent.
                        OnPropertyReadEvent(deviceInfoProperty, value);
                        IsReadAccessSuccessful = true;
                        return value;
                    }

                    // A missing device counts as a failed read. If the previous read had
                    // succeeded, the setter closes the connection and raises ConnectionClosedEvent
                    // with DeviceError. Exceptions in the catches below leave the flag unchanged.
                    IsReadAccessSuccessful = false;
                    return null;
                }
                catch (NoResponseReceivedException nrrEx)
                {
                    Log(deviceInfoProperty, propertyDataType, DeviceAccessActionType.Read, LoggerItemType.Error,
                        nrrEx.ErrorReason,
                        nrrEx);

                    throw new CommunicationException(string.Empty, nrrEx);
                }
                catch (Cyteza.Bus.Common.Exceptions.CommunicationException cex)
                {
                    Log(deviceInfoProperty, propertyDataType, DeviceAccessActionType.Read, LoggerItemType.Error,
                        cex.ErrorReason,
                        cex);

                    // After logging, an Unexpected error is answered with null instead of an
                    // exception in two cases: the Medium property of CemiServerObject, and
                    // property 201 on object id 4 or 5. Every other communication error is
                    // rethrown wrapped.
                    if (cex.ErrorReason == Cyteza.Bus.Common.Exceptions.CommunicationException.Reason.Unexpected &&
                        deviceInfoProperty.ObjectId == (byte) ObjectId.CemiServerObject &&
                        deviceInfoProperty.PropertyId == (byte) PropertyIdId.Medium)
                        return null;
                    if (cex.ErrorReason == Cyteza.Bus.Common.Exceptions.CommunicationException.Reason.Unexpected)
                    {
                        if (deviceInfoProperty.ObjectId == 4 || deviceInfoProperty.ObjectId == 5)
                        {
                            if (deviceInfoProperty.PropertyId == 201)
                                return null;
                        }
                    }

                    throw new CommunicationException(string.Empty, cex);
                }
                catch (Cyteza.Bus.Common.Exceptions.ConnectionException cx)
                {
                    Log(deviceInfoProperty, propertyDataType, DeviceAccessActionType.Write, LoggerItemType.Error,
                        cx.ErrorReason,
                        cx);

                    // As in every branch here, the SDK exception becomes the inner exception of
                    // the local CommunicationException, which has an empty message.
                    throw new CommunicationException(string.Empty, cx);
                }
                catch (Exception ex)
                {
                    Log(deviceInfoProperty, propertyDataType, DeviceAccessActionType.Read, LoggerItemType.Error,
                        null,
                        ex);
                    throw new CommunicationException(string.Empty, ex);
                }
            }
        }

        /// <summary>
        /// Reads channels 0 to numberOfChannels-1 and concatenates the byte arrays. Results that
        /// are not byte[], such as null or the int 0 from the range check, are skipped;
        /// numberOfChannels 0 gives an empty array. An exception on any channel stops the loop and
        /// discards the bytes already read, and each channel takes the lock separately, so other
        /// calls can run between channels.
        /// </summary>
        public object ReadPropertyFromAllChannels(DeviceInfoProperty deviceInfoProperty, byte numberOfChannels)
        {
            var data = new List<byte>();
            for (byte channel = 0; channel < numberOfChannels; channel++)
            {
                if (ReadProperty(deviceInfoProperty, channel) is byte[] value)
                    data.AddRange(value);
            }
            return data.ToArray();
        }

        /// <summary>
        /// Reconnects after a failed write. It disconnects and reconnects the existing bus, then
        /// replaces the device handle in bus-monitor mode using IndividualAddress. Nothing here is
        /// caught, so a failure propagates out of WriteProperty's catch block unwrapped.
        /// </summary>
        private void ResetConnectionToDevice(Exception reason)
        {
            lock (ConnectionLock)
            {
                _logger.LogError(reason, "Reseting connection to device. Reason: "  + reason.Message);
                _bus.Disconnect();
                _bus.Connect();
                _device.Dispose();
                _device = _bus.OpenDevice(IndividualAddress, ConnectionModes.BusMonitor);
            }
        }

        /// <summary>
        /// Read with an explicit index and element count that takes its data type from
        /// DeviceProperty instead of parsing a name. It follows the same counting, success-flag and
        /// error rules as the DeviceInfoProperty overload, but raises DataReadEvent and has no
        /// channel range check.
        /// </summary>
        public byte[] ReadProperty(DeviceProperty deviceProperty, byte index, byte numberOfElements)
        {
            lock (ConnectionLock)
            {
                try
                {
                    _statistics.SentReadRequests++;
                    if (_device != null)
                    {
                        byte[] data = _device.ReadProperty(deviceProperty.ObjectIdx, deviceProperty.PropertyIdx,
                            deviceProperty.PropertyDataType, index, numberOfElements);
                        Log(deviceProperty.ObjectIdx, deviceProperty.PropertyIdx, deviceProperty.PropertyDataType,
                            DeviceAccessActionType.Read, LoggerItemType.Info,
                            string.Join(",", data.Select(b => b.ToString("X2"))));
                        OnDataRead(deviceProperty, data);
                        IsReadAccessSuccessful = true;
                        return data;
                    }

                    IsReadAccessSuccessful = false;
                    return null;
                }
                catch (NoResponseReceivedException nrrEx)
                {
                    Log(deviceProperty.ObjectIdx, deviceProperty.PropertyIdx, deviceProperty.PropertyDataType,
                        DeviceAccessActionType.Read,
                        LoggerItemType.Error, nrrEx.ErrorReason, nrrEx);

                    throw new CommunicationException(string.Empty, nrrEx);
                }
                catch (Cyteza.Bus.Common.Exceptions.CommunicationException cex)
                {
                    Log(deviceProperty.ObjectIdx, deviceProperty.PropertyIdx, deviceProperty.PropertyDataType,
                        DeviceAccessActionType.Read, LoggerItemType.Error, cex.ErrorReason, cex);

                    // The same two Unexpected cases as the other overload return null, checked
                    // against ObjectIdx and PropertyIdx.
                    if (cex.ErrorReason == Cyteza.Bus.Common.Exceptions.CommunicationException.Reason.Unexpected &&
                        deviceProperty.ObjectIdx == (byte) ObjectId.CemiServerObject &&
                        deviceProperty.PropertyIdx == (byte) PropertyIdId.Medium)
                        return null;
                    if (cex.ErrorReason == Cyteza.Bus.Common.Exceptions.CommunicationException.Reason.Unexpected)
                    {
                        if (deviceProperty.ObjectIdx == 4 || deviceProperty.ObjectIdx == 5)
                        {
                            if (deviceProperty.PropertyIdx == 201)
                                return null;
                        }
                    }

                    throw new CommunicationException(string.Empty, cex);
                }
                catch (Cyteza.Bus.Common.Exceptions.ConnectionException cx)
                {
                    Log(deviceProperty.ObjectIdx, deviceProperty.PropertyIdx, deviceProperty.PropertyDataType,
                        DeviceAccessActionType.Write, LoggerItemType.Error, cx.ErrorReason, cx);
                    throw new CommunicationException(string.Empty, cx);
                }
                catch (Exception ex)
                {
                    Log(deviceProperty.ObjectIdx, deviceProperty.PropertyIdx, deviceProperty.PropertyDataType,
                        DeviceAccessActionType.Read, LoggerItemType.Error, null, ex);
                    throw new CommunicationException(string.Empty, ex);
                }
            }
        }

        /// <summary>
        /// Writes a value at Index + channel. Conversion and length calculation happen outside the
        /// lock, and only the device write runs under ConnectionLock. A lost connection or
        /// acknowledgement timeout gets one reconnect and one resend, after which the write event
        /// and counter are raised as for a normal write; other errors are logged and wrapped.
        /// </summary>
        public void WriteProperty(DeviceInfoProperty deviceInfoProperty, byte channel, int elements, object value)
        {
            var propertyDataType = PropertyDataType.GenericByte;
            byte eibValueLength = 0;
            byte[] eibValue = null;

            try
            {
                
                propertyDataType =
                    (PropertyDataType) Enum.Parse(typeof(PropertyDataType), deviceInfoProperty.EibPropertyDataType);
                eibValue = ConvertToBytes(value);
                try
                {
                    // If the length calculator throws, the error is logged and the caller's
                    // elements count, cast to byte, is used as the length instead.
                    eibValueLength = _valueLengthCalculator.CalculateLength(propertyDataType, eibValue);
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, ex.Message);
                    eibValueLength = (byte) elements;
                }

                lock (ConnectionLock)
                {
                    if (_device != null)
                    {
                        _device.WriteProperty(deviceInfoProperty.ObjectId, deviceInfoProperty.PropertyId,
                            propertyDataType, deviceInfoProperty.Index + channel, eibValueLength, eibValue);
                        // Warns when the same bytes go out twice in a row. _lastWrittenData starts
                        // empty and is shared across all properties, so the first non-empty write
                        // never warns, while identical bytes sent to two different properties do.
                        if (eibValue.SequenceEqual(_lastWrittenData))
                        {
                            _logger.LogWarning("Consecutive write of identical telegrams: " + string.Join(",", eibValue.Select(b => b.ToString("X2"))));
                        }
                        _lastWrittenData = eibValue;
                        Log(deviceInfoProperty, propertyDataType, DeviceAccessActionType.Write,
                            LoggerItemType.Info, string.Join(",", eibValue.Select(b => b.ToString("X2"))));
                        OnPropertyWriteEvent(deviceInfoProperty, value);
                    }
                    else
                    {
                        // With no open device nothing is sent; only a warning is logged, no
                        // exception is raised, and SentWriteRequests is still incremented below.
                        _logger.LogWarning("Connection closed. Property " + deviceInfoProperty.PropertyName + " has been written.");
                    }
                }

                // Reached only on the normal path, after the lock is released; the two retry paths
                // increment the counter themselves.
                _statistics.SentWriteRequests++;
            }
            catch (Cyteza.Bus.Common.Exceptions.CommunicationException cex)
            {
                Log(deviceInfoProperty, propertyDataType, DeviceAccessActionType.Write, LoggerItemType.Error,
                    cex.ErrorReason, cex);

                // Only LostConnection is retried. A failure in ResetConnectionToDevice escapes
                // unwrapped, while ResendProperty wraps its own failures in
                // CommunicationException.
                if (cex.ErrorReason == Cyteza.Bus.Common.Exceptions.CommunicationException.Reason.LostConnection)
                {
                    ResetConnectionToDevice(cex);
                    ResendProperty(deviceInfoProperty, propertyDataType, channel, eibValueLength, eibValue);
                    OnPropertyWriteEvent(deviceInfoProperty, value);
                    _statistics.SentWriteRequests++;
                    return;   
                }
                throw new CommunicationException(string.Empty, cex);
            }
            catch (NoResponseReceivedException nrrEx)
            {
                // AckTimeout is handled like a lost connection. Any other no-response reason is
                // logged and rethrown wrapped without a retry.
                if (nrrEx.ErrorReason == NoResponseReceivedException.Reason.AckTimeout)
                {
                    Log(deviceInfoProperty, propertyDataType, DeviceAccessActionType.Write, LoggerItemType.Error,
                        nrrEx.ErrorReason,
                        nrrEx);
                    ResetConnectionToDevice(nrrEx);
                    ResendProperty(deviceInfoProperty, propertyDataType, channel, eibValueLength, eibValue);
                    OnPropertyWriteEvent(deviceInfoProperty, value);
                    _statistics.SentWriteRequests++;
                    return; 
                }

                Log(deviceInfoProperty, propertyDataType, DeviceAccessActionType.Write, LoggerItemType.Error,
                    nrrEx.ErrorReason,
                    nrrEx);

                throw new CommunicationException(string.Empty, nrrEx);
            }
            catch (Cyteza.Bus.Common.Exceptions.ConnectionException cx)
            {
                Log(deviceInfoProperty, propertyDataType, DeviceAccessActionType.Write, LoggerItemType.Error,
                    cx.ErrorReason,
                    cx);

                throw new CommunicationException(string.Empty, cx);
            }
            catch (Exception ex)
            {
                Log(deviceInfoProperty, propertyDataType, DeviceAccessActionType.Write, LoggerItemType.Error, null,
                    ex);

                throw new CommunicationException(string.Empty, ex);
            }
        }
        
        /// <summary>
        /// Repeats the write on the newly opened handle with the bytes and length from the first
        /// attempt, and records them as the last written data. It skips the duplicate warning, the
        /// Info log and the event, which the caller raises afterwards.
        /// </summary>
        private void ResendProperty(DeviceInfoProperty deviceInfoProperty, PropertyDataType propertyDataType,
            byte channel, byte eibValueLength, byte[] eibValue)
        {
            try
            {
                lock (ConnectionLock)
                {
                    _device.WriteProperty(deviceInfoProperty.ObjectId, deviceInfoProperty.PropertyId,
                        propertyDataType, deviceInfoProperty.Index + channel, eibValueLength, eibValue);
                    _lastWrittenData = eibValue;
                }
            }
            catch (Exception ex)
            {
                Log(deviceInfoProperty, propertyDataType, DeviceAccessActionType.Write, LoggerItemType.Error, null,
                    ex);
                throw new CommunicationException(string.Empty, ex);
            }
        }

        /// <summary>
        /// _device is not null-checked. Without an open connection, the NullReferenceException is
        /// caught and wrapped like any other failure, with an empty message.
        /// </summary>
        public byte[] ReadMemory(uint address, int count)
        {
            lock (ConnectionLock)
            {
                try
                {
                    return _device.ReadMemory(address, count);
                }
                catch (Exception ex)
                {
                    Logger.GetLogger().LogError($"Error when reading memory from {address}. Reason {ex.Message}");
                    throw new CommunicationException(string.Empty, ex);
                }
            }
        }

        public byte[] ReadMemoryExtended(uint address, int count)
        {
            lock (ConnectionLock)
            {
                try
                {
                    // Same as ReadMemory but uses the SDK's extended memory read; here the
                    // wrapping exception carries the inner exception's message.
                    return _device.ReadMemoryExtended(address, count);
                }
                catch (Exception ex)
                {
                    Logger.GetLogger().LogError($"Error when reading memory extended from {address}. Reason: {ex.Message}");
                    throw new CommunicationException(ex.Message, ex);
                }
            }
        }

        public IEnumerable<byte> InvokeFunctionProperty(string alias, byte objectIdx, byte propertyIdx, IEnumerable<byte> data)
        {
            try
            {
                lock (ConnectionLock)
                {
                    // With no open device, the null-conditional call yields null and an empty
                    // sequence is returned instead of an error.
                    var returnedValue = _device?.InvokeFunctionProperty(objectIdx, propertyIdx, data);
                    if (returnedValue != null)
                    {
                        return returnedValue.CommandData;
                    }
                    return Enumerable.Empty<byte>();
                }
            }
            catch (Cyteza.Bus.Common.Exceptions.CommunicationException cex)
            {
                // All four catches wrap the exception the same way, with an empty message and the
                // SDK exception as inner exception.
                throw new CommunicationException(string.Empty, cex);
            }
            catch (NoResponseReceivedException nrrEx)
            {
                throw new CommunicationException(string.Empty, nrrEx);
            }
            catch (ConnectionException cx)
            {
                throw new CommunicationException(string.Empty, cx);
            }
            catch (Exception ex)
            {
                throw new CommunicationException(string.Empty, ex);
            }
        }

        /// <summary>
        /// Maps a write value to bytes. A byte gives one byte. An int keeps only its low 8 bits in
        /// the default unchecked context, so 300 becomes 0x2C. A double is truncated, so 12.7
        /// becomes 12. A string is split on spaces by ArrayUtils. Anything else is cast to byte[]:
        /// null passes through as null, and other types throw InvalidCastException, which
        /// WriteProperty wraps.
        /// </summary>
        private static byte[] ConvertToBytes(object value)
        {
            byte[] eibValue;
            if (value is byte v)
            {
                byte byteValue = v;
                eibValue = new[] { byteValue };
            }
            else if (value is int val)
            {
                int intValue = val;
                eibValue = new[] { (byte)intValue };
            }
            else if (value is double)
            {
                eibValue = new[] { (byte)(double)value };
            }
            else if (value is string)
            {
                eibValue = ArrayUtils.ConvertToByteArray((string) value, ' ');
            }
            else
            {
                eibValue = (byte[]) value;
            }

            return eibValue;
        }

        protected void OnPropertyReadEvent(DeviceInfoProperty property, object value)
        {
            // Raised only after a successful device read, carrying the byte[] returned by the
            // device.
            PropertyReadEvent?.Invoke(this, new PropertyReadEventArgs(property, value));
        }

        protected void OnDataRead(DeviceProperty deviceProperty, byte[] data)
        {
            DataReadEvent?.Invoke(this, new DataReadEventArgs(deviceProperty, data));
        }

        protected void OnPropertyWriteEvent(DeviceInfoProperty property, object value)
        {
            // The write event reuses PropertyReadEventArgs and carries the caller's original
            // unconverted value, not the bytes that were sent.
            PropertyWriteEvent?.Invoke(this, new PropertyReadEventArgs(property, value));
        }

        /// <summary>
        /// Starts true, is forced back to true by each OpenConnection, and is otherwise changed
        /// only by the setter below.
        /// </summary>
        private bool _readAccessSuccessful = true;

        /// <summary>
        /// Acts only on transitions. True to false closes the connection with DeviceError, and
        /// false to true publishes ConnectionRestoredEvent with true; a repeated value is just
        /// stored. The close runs while the reading thread still holds ConnectionLock, which works
        /// because lock (Monitor) is reentrant on the same thread.
        /// </summary>
        private bool IsReadAccessSuccessful
        {
            set
            {
                if (_readAccessSuccessful && !value)
                {
                    CloseConnection(true);
                }
                else if (!_readAccessSuccessful & value)
                {
                    _eventAggregator.GetEvent<ConnectionRestoredEvent>().Publish(true);
                }
                _readAccessSuccessful = value;
            }
        }
        private byte[] _lastWrittenData = new byte[0];
        private readonly Logger _logger = Logger.GetLogger();

        /// <summary>
        /// Forwards ObjectId and PropertyId to the byte-based overload.
        /// </summary>
        private void Log(DeviceInfoProperty property, PropertyDataType propertyDataType,
            DeviceAccessActionType deviceAccessActionType, LoggerItemType info, object additionalInformation, Exception ex = null)
        {
            Log(property.ObjectId, property.PropertyId, propertyDataType, deviceAccessActionType, info,
                additionalInformation, ex);
        }

        /// <summary>
        /// Each call writes a debug line such as "R:ObjIdx:3 PropIdx:12 Type:GenericByte
        /// Data:01,02", where any action other than Write is shown as R. Error items also write an
        /// error line naming the action, property and object, and "Info: ..." is appended only when
        /// additional information is not null.
        /// </summary>
        private void Log(byte objectIdx, byte propertyIdx, PropertyDataType propertyDataType,
            DeviceAccessActionType deviceAccessActionType, LoggerItemType info, object additionalInformation, Exception ex = null)
        {
            var operationModifier = deviceAccessActionType == DeviceAccessActionType.Write ? "W" : "R";
            _logger.LogDebug(null, $"{operationModifier}:ObjIdx:{objectIdx} PropIdx:{propertyIdx} Type:{propertyDataType} Data:{additionalInformation}");

            if (info == LoggerItemType.Error)
            {
                var additionalInformationDescription =
                    additionalInformation != null ? $"Info: {additionalInformation}" : string.Empty;
                _logger.LogError(ex, $"Communication Error: {deviceAccessActionType} property {propertyIdx} failed on object {objectIdx}. {additionalInformationDescription}");
            }
        }
    }
}
