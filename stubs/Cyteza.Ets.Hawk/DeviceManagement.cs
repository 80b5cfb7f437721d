/*
 * STAND-IN for the engineering program's bus stack (Cyteza.Ets.Hawk): device management of one
 * device over a bus connection. There is no bus: the device is one of the simulated devices of the
 * bus stand-in (Cyteza.Falcon.ManufacturerSdk.SimulatedBus, stubs/Cyteza.Bus), found by its
 * individual address. Its memory and its interface-object properties ("object/property/start"
 * keys) keep what is written. A device that is not on the simulated bus does not answer; errors
 * come as COMExceptions with the bus stack's error codes, as from the native stack.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Cyteza.Bus.Common;
using Cyteza.Ets.BusConnection;
using Cyteza.Ets.Hawk.TypeDefinitions;
using Cyteza.Falcon.ManufacturerSdk;
using XmlResourceLocation = Cyteza.Ets.Xml.ObjectModel.ResourceLocation;
using ResourceAddrSpace = Cyteza.Ets.Xml.ObjectModel.ResourceAddrSpace;

namespace Cyteza.Ets.Hawk
{
    public enum WriteOptions
    {
        noVerify,
        autoVerify,
        optimistic,
        verify
    }

    public class DeviceDescriptor : IDeviceDescriptor
    {
        public DeviceDescriptor(string maskVersionId)
        {
            MaskVersionId = maskVersionId;
            ushort mask = Convert.ToUInt16(maskVersionId.Substring(maskVersionId.LastIndexOf('-') + 1), 16);
            Has4ByteAssociationTableEntries = mask >= 0x0700;
        }

        public string MaskVersionId { get; }

        public bool Has4ByteAssociationTableEntries { get; }
    }

    /// <summary>A property description of an interface object.</summary>
    public class PropertyDescription
    {
        public byte PropertyID { get; set; }
        public int PropertyType { get; set; }
        public ushort MaxElements { get; set; }
        public byte Access { get; set; }
        public bool Writable { get; set; }
    }

    public class DeviceManagement : IDisposable
    {
        internal const int NoResponse = unchecked((int)0xC0042010);
        internal const int AccessDenied = unchecked((int)0xC0042011);
        internal const int VerifyFailed = -1073468663;
        internal const int ResourceNotAvailable = -1073468632;
        internal const int ConnectionClosed = -1073468857;

        /// <summary>Property id of an interface object's type (property 1 of each object).</summary>
        private const byte ObjectTypeProperty = 1;

        /// <summary>Where a simulated device keeps its access key.</summary>
        private const string KeyProperty = "key";

        private readonly Connection _connection;
        private readonly ushort _individualAddress;
        private readonly uint _accessKey;
        private SimulatedBusDevice _device;
        private byte _accessLevel = 15;

        public DeviceManagement(Connection connection, DeviceAccessType accessType, ushort individualAddress, uint accessKey, bool connectionless)
        {
            _connection = connection;
            _individualAddress = individualAddress;
            _accessKey = accessKey;
        }

        public DeviceDescriptor DeviceDescriptor => new DeviceDescriptor("MV-" + Device.MaskVersion.ToString("X4"));

        /// <summary>0 with the device's key (or when the device has none), 15 otherwise.</summary>
        public byte GetAccessLevel()
        {
            Authorize();
            return _accessLevel;
        }

        public void Connect()
        {
            Authorize();
        }

        public void Disconnect()
        {
            _device = null;
            _accessLevel = 15;
        }

        public void TryChangeAuthorization(uint newKey, byte maxAccessLevel)
        {
            RequireWrite();
            lock (Device)
            {
                Device.Properties[KeyProperty] = BitConverter.GetBytes(newKey);
            }
        }

        public byte[] ReadMemory(ResourceAddrSpace addressSpace, uint startAddress, uint size)
        {
            lock (Device)
            {
                return Enumerable.Range(0, (int)size).Select(i => Device.Memory.TryGetValue(startAddress + (uint)i, out byte value) ? value : (byte)0).ToArray();
            }
        }

        public void WriteMemory(ResourceAddrSpace addressSpace, uint startAddress, byte[] data, byte[] mask, WriteOptions writeOptions)
        {
            RequireWrite();
            byte[] current = ReadMemory(addressSpace, startAddress, (uint)data.Length);
            byte[] written = Merge(current, data, mask);
            lock (Device)
            {
                for (int i = 0; i < written.Length; i++)
                {
                    Device.Memory[startAddress + (uint)i] = written[i];
                }
            }
            if (writeOptions == WriteOptions.verify || writeOptions == WriteOptions.autoVerify)
            {
                CompareMemory(addressSpace, startAddress, data, mask);
            }
        }

        public void CompareMemory(ResourceAddrSpace addressSpace, uint startAddress, byte[] data, byte[] mask)
        {
            Compare(ReadMemory(addressSpace, startAddress, (uint)data.Length), data, mask);
        }

        public byte[] ReadProperty(byte objectIndex, byte propertyId, int propertyType, ushort startElement, ushort count, uint size)
        {
            lock (Device)
            {
                if (!Device.Properties.TryGetValue(SimulatedBusDevice.Key(objectIndex, propertyId, startElement), out byte[] value))
                {
                    throw new COMException(string.Format("Property {0} of object {1} does not exist.", propertyId, objectIndex), ResourceNotAvailable);
                }
                return value.ToArray();
            }
        }

        public void WriteProperty(byte objectIndex, byte propertyId, int propertyType, ushort startElement, ushort count, byte[] data, byte[] mask, WriteOptions writeOptions)
        {
            RequireWrite();
            string key = SimulatedBusDevice.Key(objectIndex, propertyId, startElement);
            lock (Device)
            {
                Device.Properties.TryGetValue(key, out byte[] current);
                Device.Properties[key] = Merge(current ?? new byte[data.Length], data, mask);
            }
            if (writeOptions == WriteOptions.verify || writeOptions == WriteOptions.autoVerify)
            {
                CompareProperty(objectIndex, propertyId, propertyType, startElement, count, data, mask);
            }
        }

        public void CompareProperty(byte objectIndex, byte propertyId, int propertyType, ushort startElement, ushort count, byte[] data, byte[] mask)
        {
            Compare(ReadProperty(objectIndex, propertyId, propertyType, startElement, count, (uint)data.Length), data, mask);
        }

        /// <summary>Calls a function property; answers with the device's handler, else with return code 0 and the data.</summary>
        public byte InvokeFunctionProp(byte objectIndex, byte propertyId, byte[] data, ref byte[] returnedBytes)
        {
            RequireWrite();
            return CallFunctionProperty(objectIndex, propertyId, data, ref returnedBytes);
        }

        public byte ReadFunctionProp(byte objectIndex, byte propertyId, byte[] data, ref byte[] returnedBytes)
        {
            Authorize();
            return CallFunctionProperty(objectIndex, propertyId, data, ref returnedBytes);
        }

        public PropertyDescription ReadPropertyDescriptorByIndex(byte objectIndex, byte propertyId)
        {
            lock (Device)
            {
                string prefix = objectIndex + "/" + propertyId + "/";
                var elements = Device.Properties.Keys.Where(k => k.StartsWith(prefix)).ToList();
                if (elements.Count == 0)
                {
                    return null;
                }
                return new PropertyDescription { PropertyID = propertyId, PropertyType = 0, MaxElements = (ushort)elements.Count, Access = 0, Writable = true };
            }
        }

        public PropertyDescription ReadPropertyDescriptorById(byte objectType, byte propertyId)
        {
            byte index = LocateObject(objectType, 0);
            return index == 0xFF ? null : ReadPropertyDescriptorByIndex(index, propertyId);
        }

        /// <summary>The index of the n-th interface object of the type (its property 1 holds the type), 0xFF when there is none.</summary>
        public byte LocateObject(ushort objectType, byte occurrence)
        {
            lock (Device)
            {
                var indexes = Enumerable.Range(0, 255)
                    .Where(i => Device.Properties.TryGetValue(SimulatedBusDevice.Key((byte)i, ObjectTypeProperty, 1), out byte[] type)
                                && type.Length >= 2 && ((type[0] << 8) | type[1]) == objectType)
                    .ToList();
                return occurrence < indexes.Count ? (byte)indexes[occurrence] : (byte)0xFF;
            }
        }

        public byte[] ReadResource(XmlResourceLocation location, uint count)
        {
            if (IsMemory(location.AddressSpace))
            {
                return ReadMemory(location.AddressSpace, location.StartAddress, count);
            }
            return ReadProperty(PropertyObject(location), (byte)location.PropertyID, 0, 1, 1, count);
        }

        public void WriteResource(XmlResourceLocation location, byte[] data, byte[] mask, WriteOptions writeOptions)
        {
            if (IsMemory(location.AddressSpace))
            {
                WriteMemory(location.AddressSpace, location.StartAddress, data, mask, writeOptions);
            }
            else
            {
                WriteProperty(PropertyObject(location), (byte)location.PropertyID, 0, 1, 1, data, mask, writeOptions);
            }
        }

        public void Dispose()
        {
            Disconnect();
        }

        /// <summary>The simulated device; a device that is not on the bus does not answer.</summary>
        private SimulatedBusDevice Device
        {
            get
            {
                if (_connection.State != ConnectionState.Open)
                {
                    throw new COMException("The bus connection is closed.", ConnectionClosed);
                }
                if (_device == null)
                {
                    lock (SimulatedBus.Devices)
                    {
                        _device = SimulatedBus.Devices.FirstOrDefault(d => Number(d.Address) == _individualAddress);
                    }
                    if (_device == null)
                    {
                        throw new COMException(string.Format("Device {0}.{1}.{2} does not respond.", _individualAddress >> 12, (_individualAddress >> 8) & 0xF, _individualAddress & 0xFF), NoResponse);
                    }
                }
                return _device;
            }
        }

        private void Authorize()
        {
            lock (Device)
            {
                _accessLevel = !Device.Properties.TryGetValue(KeyProperty, out byte[] key) || BitConverter.ToUInt32(key, 0) == _accessKey ? (byte)0 : (byte)15;
            }
        }

        private void RequireWrite()
        {
            Authorize();
            if (_accessLevel != 0)
            {
                throw new COMException("The device refuses the access key.", AccessDenied);
            }
        }

        private byte CallFunctionProperty(byte objectIndex, byte propertyId, byte[] data, ref byte[] returnedBytes)
        {
            lock (Device)
            {
                if (Device.FunctionPropertyHandler != null)
                {
                    byte[] answer = Device.FunctionPropertyHandler(objectIndex, propertyId, data);
                    returnedBytes = answer.Skip(1).ToArray();
                    return answer.Length > 0 ? answer[0] : (byte)0;
                }
                Device.Properties[SimulatedBusDevice.Key(objectIndex, propertyId, 1)] = data.ToArray();
            }
            returnedBytes = data.ToArray();
            return 0;
        }

        private static byte[] Merge(byte[] current, byte[] data, byte[] mask)
        {
            return data.Select((b, i) => mask == null || i >= mask.Length ? b : (byte)((b & mask[i]) | ((i < current.Length ? current[i] : 0) & ~mask[i]))).ToArray();
        }

        private static void Compare(byte[] actual, byte[] expected, byte[] mask)
        {
            for (int i = 0; i < expected.Length; i++)
            {
                int bits = mask == null || i >= mask.Length ? 0xFF : mask[i];
                if (i >= actual.Length || (actual[i] & bits) != (expected[i] & bits))
                {
                    throw new COMException("The device's data differ from the expected data.", VerifyFailed);
                }
            }
        }

        private static bool IsMemory(ResourceAddrSpace addressSpace)
        {
            return addressSpace == ResourceAddrSpace.StandardMemory || addressSpace == ResourceAddrSpace.UserMemory
                || addressSpace == ResourceAddrSpace.LCSlaveMemory || addressSpace == ResourceAddrSpace.LCFilterMemory
                || addressSpace == ResourceAddrSpace.RelativeMemory;
        }

        private byte PropertyObject(XmlResourceLocation location)
        {
            return location.AddressSpace == ResourceAddrSpace.Property ? LocateObject(location.InterfaceObjectRef, location.Occurrence) : (byte)location.InterfaceObjectRef;
        }

        internal static ushort Number(IndividualAddress address)
        {
            return (ushort)((address.Area << 12) | (address.Line << 8) | address.Device);
        }
    }

    public static class Util
    {
        /// <summary>The text of a bus stack error code.</summary>
        public static string GetErrorMessageText(int errorCode)
        {
            switch (errorCode)
            {
                case DeviceManagement.NoResponse:
                    return "The device does not respond.";
                case DeviceManagement.AccessDenied:
                    return "The device refuses the access key.";
                case DeviceManagement.VerifyFailed:
                    return "The device's data differ from the expected data.";
                case DeviceManagement.ResourceNotAvailable:
                    return "The device does not have this resource.";
                case DeviceManagement.ConnectionClosed:
                    return "The bus connection is closed.";
                default:
                    return string.Format("Bus stack error 0x{0:X8}.", errorCode);
            }
        }

        /// <summary>The records of a procedure, one per line: their type and their bytes.</summary>
        public static string Format(Procedure procedure)
        {
            var text = new System.Text.StringBuilder();
            for (int offset = 0; offset + LoadControlsProcessor.RecordLength <= procedure.Data.Length; offset += LoadControlsProcessor.RecordLength)
            {
                byte type = procedure.Data[offset];
                if (type == 0xFF)
                {
                    break;
                }
                string name = LoadControlsProcessor.NameOf(type);
                if (name != null)
                {
                    byte[] record = procedure.Data.Skip(offset).Take(LoadControlsProcessor.RecordLength).ToArray();
                    text.AppendLine(name + " " + BitConverter.ToString(record));
                }
            }
            return text.ToString();
        }
    }
}
