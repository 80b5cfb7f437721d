/*
 * STAND-IN for the bus SDK (Cyteza.Falcon.Sdk): a connection to one device of the in-memory
 * medium, and the network view that pings individual addresses.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Cyteza.Falcon.Sdk.DeviceManagement;
using Cyteza.Falcon.Simulation;

namespace Cyteza.Falcon.Sdk
{
    public sealed class CytezaDevice : IDisposable
    {
        private const int DeviceObject = (int)ObjectType.Device;
        private const int SerialNumberProperty = (int)PropertyIdentifier.SerialNumber;
        private const int ProgrammingModeProperty = (int)PropertyIdentifier.ProgrammingMode;
        private const int ProgrammingModeMemory = 0x60;

        private readonly CytezaBus bus;
        private readonly SimulatedDevice device;

        internal CytezaDevice(CytezaBus bus, IndividualAddress address, SimulatedDevice device)
        {
            this.bus = bus;
            this.device = device;
            Address = address;
        }

        public IndividualAddress Address { get; }

        public ushort DeviceDescriptor0 => device.DeviceDescriptor0;

        public Task<byte[]> ReadPropertyValueAsync(int objectIndex, int propertyId, int startIndex, int count, int elementSize,
            IProgress<int> progress = null, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            byte[] value;
            if (objectIndex == DeviceObject && propertyId == SerialNumberProperty)
            {
                value = (byte[])device.SerialNumber.Clone();
            }
            else if (objectIndex == DeviceObject && propertyId == ProgrammingModeProperty)
            {
                value = new[] { device.ProgrammingMode ? (byte)1 : (byte)0 };
            }
            else if ((value = device.ReadProperty(objectIndex, propertyId, startIndex, count, elementSize)) == null)
            {
                throw new CommunicationException($"{Address}: property {objectIndex}/{propertyId} does not exist.");
            }
            progress?.Report(100);
            return Task.FromResult(value);
        }

        public Task WritePropertyValueAsync(int objectIndex, int propertyId, int startIndex, int count, byte[] data, bool verify,
            IProgress<int> progress = null, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (objectIndex == DeviceObject && propertyId == ProgrammingModeProperty)
            {
                device.ProgrammingMode = data.Length > 0 && (data[data.Length - 1] & 1) == 1;
            }
            else
            {
                device.WriteProperty(objectIndex, propertyId, startIndex, count, (byte[])data.Clone());
            }
            progress?.Report(100);
            return Task.CompletedTask;
        }

        public Task<byte[]> ReadMemoryAsync(int address, int count, IProgress<int> progress = null, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            byte[] memory = new byte[count];
            if (address <= ProgrammingModeMemory && ProgrammingModeMemory < address + count)
            {
                memory[ProgrammingModeMemory - address] = device.ProgrammingMode ? (byte)1 : (byte)0;
            }
            progress?.Report(100);
            return Task.FromResult(memory);
        }

        public void Dispose()
        {
        }

        public Task DisposeAsync()
        {
            return Task.CompletedTask;
        }

        public override string ToString()
        {
            return Address.ToString();
        }
    }

    public sealed class CytezaNetwork
    {
        private readonly CytezaBus bus;

        internal CytezaNetwork(CytezaBus bus)
        {
            this.bus = bus;
        }

        /// <summary>
        /// True when a device answers at the address.
        /// </summary>
        public Task<bool> PingIndividualAddressAsync(IndividualAddress address, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            return Task.FromResult(bus.FindDevice(address) != null);
        }
    }
}
