/*
 * Stand-in for the bus driver's group communication, network management and local gateway
 * management COM objects (EIBA.Interop.Falcon). They work on the simulated bus of the bus stand-in
 * (Cyteza.Falcon.ManufacturerSdk.SimulatedBus): group telegrams go into its telegram list, a group
 * read is answered with the last value written to that group address, and scans and pings find the
 * simulated devices. The local interface reports mask version 07B0, address 1.1.255, APDU length 15.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Bus.Common;
using Cyteza.Falcon.ManufacturerSdk;

namespace EIBA.Interop.Falcon
{
    public enum Priority
    {
        SystemPriority,
        AlarmPriority,
        HighPriority,
        LowPriority,
        Low = LowPriority
    }

    public enum ConnectionMode
    {
        cnnmDevice,
        cnnmGroupData,
        cnnmNetworkManagement,
        cnnmBusMonitor
    }

    public enum DeviceOpenError
    {
        deviceOpenSuccess,
        deviceOpenInvalidDriver,
        deviceOpenFailed
    }

    public enum DeviceWriteError
    {
        deviceNoError,
        CytezaCmError_PermitNoError = deviceNoError,
        deviceWriteTimeout,
        deviceBusy,
        deviceAddressUnreachable,
        deviceOtherCauses,
        deviceW32Error
    }

    public struct LocalConfiguration
    {
        public int nAPDULen;
        public int nDomainAddress;
        public int nIndividualAddress;
        public int nMaskVersion;
        public int nRepeaterFlag;
    }

    /// <summary>Group communication (confirmed) on a connection object.</summary>
    public interface ConfirmedGroupData
    {
        ConnectionObject Connection { get; set; }

        DeviceWriteError Write(object groupAddress, Priority priority, int routingCounter, bool less7Bits, object data);

        DeviceWriteError Read(object groupAddress, Priority priority, int routingCounter);

        object ReadSync(object groupAddress, Priority priority, int routingCounter);

        DeviceWriteError SendReadResponse(object groupAddress, Priority priority, int routingCounter, bool less7Bits, object data);
    }

    public class ConfirmedGroupDataClass : ConfirmedGroupData
    {
        public ConnectionObject Connection { get; set; }

        public DeviceWriteError Write(object groupAddress, Priority priority, int routingCounter, bool less7Bits, object data)
        {
            return Send(groupAddress, data);
        }

        public DeviceWriteError SendReadResponse(object groupAddress, Priority priority, int routingCounter, bool less7Bits, object data)
        {
            return Send(groupAddress, data);
        }

        public DeviceWriteError Read(object groupAddress, Priority priority, int routingCounter)
        {
            return Connection != null && Connection.IsOpen ? DeviceWriteError.deviceNoError : DeviceWriteError.deviceAddressUnreachable;
        }

        /// <summary>Answers with the last value written to the group address, or null when none was.</summary>
        public object ReadSync(object groupAddress, Priority priority, int routingCounter)
        {
            if (Connection == null || !Connection.IsOpen)
            {
                return null;
            }
            string address = GroupAddressText(groupAddress);
            lock (SimulatedBus.GroupTelegrams)
            {
                return SimulatedBus.GroupTelegrams.Where(t => t.Key.Value == address).Select(t => t.Value).LastOrDefault();
            }
        }

        private DeviceWriteError Send(object groupAddress, object data)
        {
            if (Connection == null || !Connection.IsOpen)
            {
                return DeviceWriteError.deviceAddressUnreachable;
            }
            byte[] value = data as byte[] ?? new[] { Convert.ToByte(data) };
            lock (SimulatedBus.GroupTelegrams)
            {
                SimulatedBus.GroupTelegrams.Add(new KeyValuePair<GroupAddress, byte[]>(new GroupAddress(GroupAddressText(groupAddress)), value));
            }
            return DeviceWriteError.deviceNoError;
        }

        /// <summary>A group address given as its 16-bit number, written main/middle/sub.</summary>
        private static string GroupAddressText(object groupAddress)
        {
            if (groupAddress is string text)
            {
                return text;
            }
            int value = Convert.ToInt32(groupAddress);
            return string.Format("{0}/{1}/{2}", (value >> 11) & 0x1F, (value >> 8) & 0x07, value & 0xFF);
        }
    }

    public interface INetworkManagementInternal
    {
        bool PingIndividualAddress(int individualAddress);

        object DomainAddressSelectiveRead(int domainAddress, int startAddress, int range, int timeout);
    }

    /// <summary>Network management: individual-address scans and pings on the simulated bus.</summary>
    public class NetworkManagementClass : INetworkManagementInternal
    {
        private volatile bool _cancelled;

        public ConnectionObject Connection { get; set; }

        /// <summary>
        /// The addresses (as 16-bit numbers) of the devices that answer, for a filter such as "1.1",
        /// "1.1.*" or "*".
        /// </summary>
        public object IndividualAddressScan(string addressFilter)
        {
            _cancelled = false;
            string[] parts = (addressFilter ?? "*").Split('.').Where(p => p != "*" && p.Length > 0).ToArray();
            var found = new List<uint>();
            foreach (SimulatedBusDevice device in Devices())
            {
                if (_cancelled)
                {
                    break;
                }
                int[] address = { device.Address.Area, device.Address.Line, device.Address.Device };
                if (parts.Select((p, i) => int.Parse(p) == address[i]).All(match => match))
                {
                    found.Add(Number(device.Address));
                }
            }
            return found;
        }

        public void CancelIndividualAddressScan()
        {
            _cancelled = true;
        }

        public void CancelDomainAddressScan()
        {
            _cancelled = true;
        }

        public bool PingIndividualAddress(int individualAddress)
        {
            return Devices().Any(d => Number(d.Address) == individualAddress);
        }

        /// <summary>The devices from the start address on, within the range (the bus stand-in has no domains).</summary>
        public object DomainAddressSelectiveRead(int domainAddress, int startAddress, int range, int timeout)
        {
            _cancelled = false;
            return Devices().Select(d => Number(d.Address)).Where(a => a >= startAddress && a <= startAddress + range).ToList();
        }

        private static List<SimulatedBusDevice> Devices()
        {
            lock (SimulatedBus.Devices)
            {
                return SimulatedBus.Devices.ToList();
            }
        }

        private static uint Number(IndividualAddress address)
        {
            return (uint)((address.Area << 12) | (address.Line << 8) | address.Device);
        }
    }

    public interface ILocalGatewayManagement
    {
        LocalConfiguration GetLocalConfiguration(string driverId, string parameters);
    }

    /// <summary>The driver object; answers with the configuration of the simulated local interface.</summary>
    public class FalconClass : ILocalGatewayManagement
    {
        public LocalConfiguration GetLocalConfiguration(string driverId, string parameters)
        {
            return new LocalConfiguration { nAPDULen = 15, nDomainAddress = 0, nIndividualAddress = 0x11FF, nMaskVersion = 0x07B0, nRepeaterFlag = 0 };
        }
    }
}
