/*
 * STAND-IN for the network services of the newer bus SDK: individual address scans, pings and
 * serial-number addressing of the devices on the in-memory medium (Cyteza.Falcon.Simulation.SimulatedBus).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Cyteza.Falcon.Sdk;
using Cyteza.Falcon.Simulation;

namespace Cyteza.Falcon
{
    public enum CytezaMediumType
    {
        Tp,
        Pl110,
        Rf,
        Ip,
    }

    public sealed class DomainAddress
    {
        private DomainAddress(IPAddress ipAddress)
        {
            IpAddress = ipAddress;
        }

        public IPAddress IpAddress { get; }

        public static DomainAddress IP(IPAddress ipAddress) => new DomainAddress(ipAddress);

        public override string ToString() => IpAddress.ToString();
    }

    /// <summary>
    /// 48-bit serial number of a device.
    /// </summary>
    public struct SerialNumber
    {
        public SerialNumber(ulong value)
        {
            Value = value & 0xFFFFFFFFFFFF;
        }

        public ulong Value { get; }

        public static SerialNumber FromBytes(byte[] bytes) => new SerialNumber(bytes.Aggregate(0UL, (v, b) => (v << 8) | b));

        public override string ToString() => Value.ToString("X12");
    }
}

namespace Cyteza.Falcon.ManufacturerSdk
{
    public static class CytezaNetworkExtensions
    {
        public static async IAsyncEnumerable<IndividualAddress> ScanIndividualAddressRangeAsync(this CytezaNetwork network, IndividualAddress start,
            IndividualAddress end, IProgress<int> progress = null, [EnumeratorCancellation] CancellationToken cancellationToken = default)
        {
            int count = end.Address - start.Address + 1;
            for (int i = 0; i < count; i++)
            {
                IndividualAddress address = new IndividualAddress((ushort)(start.Address + i));
                bool found = await network.PingIndividualAddressAsync(address, cancellationToken);
                progress?.Report((i + 1) * 100 / count);
                if (found) yield return address;
            }
        }

        /// <summary>
        /// The same scan; the medium, timeout and fragment settings only shorten the wait on a real line.
        /// </summary>
        public static IAsyncEnumerable<IndividualAddress> ScanIndividualAddressRangeFastAsync(this CytezaNetwork network, IndividualAddress start,
            IndividualAddress end, CytezaMediumType medium, TimeSpan timeout, bool compressFragmentDelay, IProgress<int> progress = null,
            CancellationToken cancellationToken = default)
        {
            return network.ScanIndividualAddressRangeAsync(start, end, progress, cancellationToken);
        }

        public static bool PingIndividualAddress(this CytezaNetwork network, IndividualAddress address, CancellationToken cancellationToken = default)
        {
            return network.PingIndividualAddressAsync(address, cancellationToken).GetAwaiter().GetResult();
        }

        public static Task<IndividualAddress?> ReadIndividualAddressBySerialNumberAsync(this CytezaNetwork network, SerialNumber serialNumber,
            CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            KeyValuePair<IndividualAddress, SimulatedDevice> hit = Find(serialNumber);
            return Task.FromResult(hit.Value == null ? (IndividualAddress?)null : hit.Key);
        }

        /// <summary>
        /// Every device with this serial number takes the new address.
        /// </summary>
        public static Task WriteIndividualAddressBySerialNumberAsync(this CytezaNetwork network, SerialNumber serialNumber, IndividualAddress address,
            CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            lock (SimulatedBus.Devices)
            {
                KeyValuePair<IndividualAddress, SimulatedDevice> hit = Find(serialNumber);
                if (hit.Value == null)
                {
                    throw new CommunicationException($"No device with serial number {serialNumber} answers.");
                }
                SimulatedBus.Devices.Remove(hit.Key);
                SimulatedBus.Devices[address] = hit.Value;
            }
            return Task.CompletedTask;
        }

        private static KeyValuePair<IndividualAddress, SimulatedDevice> Find(SerialNumber serialNumber)
        {
            return SimulatedBus.Devices.FirstOrDefault(d => SerialNumber.FromBytes(d.Value.SerialNumber).Value == serialNumber.Value);
        }
    }
}
