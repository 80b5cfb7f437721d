/*
 * The additional information of a cEMI frame: type-length-value entries. RF medium info (type 2),
 * RF multi info (8) and RF fast ack info (10) are read by their types; the short fast ack (11) and
 * extended multi info (12) use the next free codes.
 */
using System.Collections.Generic;
using System.Linq;

namespace Lorvinor.Recorder.Core.Dissector.AdditionalInfo
{
    public class AdditionalInfoEntry
    {
        public AdditionalInfoEntry(byte type, byte[] data)
        {
            Type = type;
            Data = data;
        }

        public byte Type { get; }

        public byte[] Data { get; }

        public override string ToString() => string.Join(" ", Data.Select(b => b.ToString("X2")));
    }

    public sealed class RfMediumInfo : AdditionalInfoEntry
    {
        public RfMediumInfo(byte[] data) : base(0x02, data)
        {
        }

        public byte RfInfo => Data.Length > 0 ? Data[0] : (byte)0;

        /// <summary>Serial number or domain address of the sender (6 bytes).</summary>
        public string SerialOrDomainAddress => Data.Length >= 7 ? string.Concat(Data.Skip(1).Take(6).Select(b => b.ToString("X2"))) : "";

        public byte? Lfn => Data.Length >= 8 ? Data[7] : null;

        public override string ToString() => $"RF:{RfInfo:X2} SN:{SerialOrDomainAddress} LFN:{Lfn}";
    }

    public sealed class RfMultiInfo : AdditionalInfoEntry
    {
        public RfMultiInfo(byte[] data) : base(0x08, data)
        {
        }

        public override string ToString() => "Multi:" + base.ToString();
    }

    public sealed class ExtRfMultiInfo : AdditionalInfoEntry
    {
        public ExtRfMultiInfo(byte[] data) : base(0x0C, data)
        {
        }

        public override string ToString() => "ExtMulti:" + base.ToString();
    }

    public sealed class RfFastAckInfo : AdditionalInfoEntry
    {
        public RfFastAckInfo(byte[] data) : base(0x0A, data)
        {
        }

        public override string ToString() => "FastAck:" + base.ToString();
    }

    public sealed class RfShortFastAckInfo : AdditionalInfoEntry
    {
        public RfShortFastAckInfo(byte[] data) : base(0x0B, data)
        {
        }

        public override string ToString() => "ShortFastAck:" + base.ToString();
    }

    public sealed class AdditionalInfoBlock
    {
        private readonly List<AdditionalInfoEntry> _entries = new();

        public AdditionalInfoBlock(byte[] data)
        {
            for (int i = 0; i + 1 < data.Length;)
            {
                byte type = data[i];
                int length = data[i + 1];
                if (i + 2 + length > data.Length)
                    break;
                byte[] value = data.Skip(i + 2).Take(length).ToArray();
                _entries.Add(type switch
                {
                    0x02 => new RfMediumInfo(value),
                    0x08 => new RfMultiInfo(value),
                    0x0A => new RfFastAckInfo(value),
                    0x0B => new RfShortFastAckInfo(value),
                    0x0C => new ExtRfMultiInfo(value),
                    _ => new AdditionalInfoEntry(type, value),
                });
                i += 2 + length;
            }
        }

        public IReadOnlyList<AdditionalInfoEntry> Entries => _entries;

        public RfMediumInfo RfMediumInfo => _entries.OfType<RfMediumInfo>().FirstOrDefault();
        public RfMultiInfo RfMultiInfo => _entries.OfType<RfMultiInfo>().FirstOrDefault();
        public ExtRfMultiInfo ExtRfMultiInfo => _entries.OfType<ExtRfMultiInfo>().FirstOrDefault();
        public RfFastAckInfo RfFastAckInfo => _entries.OfType<RfFastAckInfo>().FirstOrDefault();
        public RfShortFastAckInfo RfShortFastAckInfo => _entries.OfType<RfShortFastAckInfo>().FirstOrDefault();
    }
}
