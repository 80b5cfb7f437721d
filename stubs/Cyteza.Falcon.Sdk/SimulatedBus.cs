/*
 * STAND-IN for the bus and its interfaces: the in-memory medium behind the stand-in SDK. It lists
 * the interfaces that discovery finds (one IP tunneling interface on this machine, 127.0.0.1, and
 * one USB interface by default) and the devices that answer on the line. A group value written
 * through one connected CytezaBus is received by every connected CytezaBus. Tests and tries may
 * change the lists.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using Cyteza.Falcon.KnxnetIp;
using Cyteza.Falcon.Sdk;

namespace Cyteza.Falcon.Simulation
{
    public class SimulatedIpInterface
    {
        public string FriendlyName { get; set; }
        public string Host { get; set; } = "127.0.0.1";
        public ushort Port { get; set; } = KnxnetIp.Discovery.DiscoveryEndpoints.SearchPort;
        public IndividualAddress IndividualAddress { get; set; }
        public PhysicalAddress MacAddress { get; set; } = PhysicalAddress.None;
        public List<ServiceFamily> ServiceFamilies { get; } = new List<ServiceFamily> { ServiceFamily.Core, ServiceFamily.Tunneling };
    }

    public class SimulatedUsbInterface
    {
        public string DevicePath { get; set; }
        public string Name { get; set; }
        public ushort? ManufacturerId { get; set; }
        public IndividualAddress IndividualAddress { get; set; }
    }

    public class SimulatedDevice
    {
        public ushort DeviceDescriptor0 { get; set; } = 0x07B0;
        public byte[] SerialNumber { get; set; } = new byte[6];
        public bool ProgrammingMode { get; set; }

        /// <summary>
        /// Interface object properties by (object index, property id).
        /// </summary>
        public Dictionary<(int, int), byte[]> Properties { get; } = new Dictionary<(int, int), byte[]>();

        /// <summary>
        /// Reads count elements from startIndex (from 1) of a property; null when the property
        /// does not exist. An element size of 0 (not known to the caller) reads the whole value.
        /// </summary>
        public virtual byte[] ReadProperty(int objectIndex, int propertyId, int startIndex, int count, int elementSize)
        {
            if (!Properties.TryGetValue((objectIndex, propertyId), out byte[] value))
                return null;
            if (elementSize <= 0)
                return (byte[])value.Clone();
            int offset = (startIndex - 1) * elementSize;
            int length = Math.Max(0, Math.Min(count * elementSize, value.Length - offset));
            byte[] elements = new byte[length];
            Array.Copy(value, offset, elements, 0, length);
            return elements;
        }

        /// <summary>
        /// Writes count elements from startIndex (from 1); the property grows as needed.
        /// </summary>
        public virtual void WriteProperty(int objectIndex, int propertyId, int startIndex, int count, byte[] data)
        {
            int elementSize = count > 0 ? data.Length / count : data.Length;
            int offset = (startIndex - 1) * elementSize;
            Properties.TryGetValue((objectIndex, propertyId), out byte[] value);
            byte[] updated = new byte[Math.Max(value?.Length ?? 0, offset + data.Length)];
            value?.CopyTo(updated, 0);
            Array.Copy(data, 0, updated, offset, data.Length);
            Properties[(objectIndex, propertyId)] = updated;
        }
    }

    public static class SimulatedBus
    {
        private static readonly object Sync = new object();
        private static readonly List<CytezaBus> ConnectedBuses = new List<CytezaBus>();

        public static List<SimulatedIpInterface> IpInterfaces { get; } = new List<SimulatedIpInterface>
        {
            new SimulatedIpInterface { FriendlyName = "Simulated IP interface", IndividualAddress = new IndividualAddress(1, 1, 250) },
        };

        public static List<SimulatedUsbInterface> UsbInterfaces { get; } = new List<SimulatedUsbInterface>
        {
            new SimulatedUsbInterface { DevicePath = "usb-sim-1", Name = "Simulated USB interface", ManufacturerId = 0x0083, IndividualAddress = new IndividualAddress(1, 1, 255) },
        };

        public static Dictionary<IndividualAddress, SimulatedDevice> Devices { get; } = new Dictionary<IndividualAddress, SimulatedDevice>
        {
            { new IndividualAddress(1, 1, 1), new SimulatedDevice { SerialNumber = new byte[] { 0, 0x83, 0, 0, 0, 1 } } },
            { new IndividualAddress(1, 1, 2), new SimulatedDevice { SerialNumber = new byte[] { 0, 0x83, 0, 0, 0, 2 } } },
        };

        internal static void Attach(CytezaBus bus)
        {
            lock (Sync)
            {
                if (!ConnectedBuses.Contains(bus)) ConnectedBuses.Add(bus);
            }
        }

        internal static void Detach(CytezaBus bus)
        {
            lock (Sync)
            {
                ConnectedBuses.Remove(bus);
            }
        }

        internal static void Send(GroupEventArgs telegram)
        {
            CytezaBus[] receivers;
            lock (Sync)
            {
                receivers = ConnectedBuses.ToArray();
            }
            foreach (CytezaBus bus in receivers)
            {
                bus.Deliver(telegram);
            }
        }

        internal static SimulatedIpInterface FindIp(string host, int port)
        {
            lock (Sync)
            {
                foreach (SimulatedIpInterface candidate in IpInterfaces)
                {
                    if (candidate.Port == port && IPAddress.TryParse(host, out IPAddress address) && IPAddress.TryParse(candidate.Host, out IPAddress own) && address.Equals(own))
                    {
                        return candidate;
                    }
                }
                return null;
            }
        }
    }
}
