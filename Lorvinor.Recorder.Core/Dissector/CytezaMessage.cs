/*
 * The bus frame dissector: turns a cEMI frame (link-layer data or busmonitor indication, as the
 * interfaces deliver them) into a message with its addresses, transport-layer control (TPCI),
 * application-layer service (APCI) and application data (ASDU).
 */
using System;
using System.Linq;
using Lorvinor.Recorder.Core.Dissector.AdditionalInfo;

namespace Lorvinor.Recorder.Core.Dissector
{
    public enum Tpci
    {
        Unknown,
        DataBroadcast,
        DataGroup,
        DataTagGroup,
        DataIndividual,
        DataConnected,
        Connect,
        Disconnect,
        Ack,
        Nak,
    }

    /// <summary>
    /// Application-layer services. <see cref="Tpci"/> marks a frame that carries transport-layer control only.
    /// </summary>
    public enum CytezaAppLayerServices
    {
        Tpci,
        GroupValueRead,
        GroupValueResponse,
        GroupValueWrite,
        IndividualAddressWrite,
        IndividualAddressRead,
        IndividualAddressResponse,
        AdcRead,
        AdcResponse,
        MemoryRead,
        MemoryResponse,
        MemoryWrite,
        UserMessage,
        DeviceDescriptorRead,
        DeviceDescriptorResponse,
        Restart,
        PropertyValueRead,
        PropertyValueResponse,
        PropertyValueWrite,
        PropertyDescriptionRead,
        PropertyDescriptionResponse,
        IndividualAddressSerialNumberRead,
        IndividualAddressSerialNumberResponse,
        IndividualAddressSerialNumberWrite,
        Escape,
    }

    public enum MessagePriority
    {
        System,
        Normal,
        Urgent,
        Low,
    }

    /// <summary>Acknowledge frames of twisted pair, seen in busmonitor mode.</summary>
    public enum TpAck
    {
        Ack,
        Nak,
        Busy,
        NakBusy,
    }

    public enum RfFrameType
    {
        Data,
        Ack,
    }

    /// <summary>
    /// Application data of a frame. Values of 6 bits or less travel in the APCI byte and are shown as "$XX";
    /// longer data as hex bytes.
    /// </summary>
    public sealed class Asdu
    {
        public Asdu(byte[] data, bool isShort)
        {
            Data = data;
            IsShort = isShort;
        }

        public byte[] Data { get; }

        public bool IsShort { get; }

        public override string ToString() => IsShort
            ? "$" + Data[0].ToString("X2")
            : string.Join(" ", Data.Select(b => b.ToString("X2")));
    }

    public abstract class CytezaMessage
    {
        public IndividualAddress SourceAddress { get; protected set; }
        public CytezaAddress DestinationAddress { get; protected set; }
        public bool IsDestinationGroup => DestinationAddress is GroupAddress;
        public byte HopCount { get; protected set; }
        public MessagePriority Priority { get; protected set; }
        public byte[] Tpdu { get; protected set; } = Array.Empty<byte>();
        public Tpci Tpci { get; protected set; }
        public int TlSequenceNumber { get; protected set; }
        public CytezaAppLayerServices Apci { get; protected set; } = CytezaAppLayerServices.Tpci;
        public Asdu Asdu { get; protected set; }

        /// <summary>
        /// Reads addresses, hop count and TPDU starting at the control field of a standard frame
        /// (ctrl1, ctrl2, source, destination, length, TPDU), as cEMI L_Data carries it.
        /// </summary>
        protected bool ReadLData(byte[] f, int i)
        {
            if (f.Length < i + 7)
                return false;
            byte ctrl1 = f[i], ctrl2 = f[i + 1];
            int length = f[i + 6];
            if (f.Length < i + 8 + length)
                return false;
            SetFields(ctrl1, (ctrl2 & 0x80) != 0, (byte)((ctrl2 >> 4) & 0x07), f, i + 2, f.Skip(i + 7).Take(length + 1).ToArray());
            return true;
        }

        protected void SetFields(byte ctrl1, bool group, byte hopCount, byte[] f, int addressIndex, byte[] tpdu)
        {
            Priority = (MessagePriority)((ctrl1 >> 2) & 0x03);
            HopCount = hopCount;
            SourceAddress = new IndividualAddress((ushort)((f[addressIndex] << 8) | f[addressIndex + 1]));
            ushort dst = (ushort)((f[addressIndex + 2] << 8) | f[addressIndex + 3]);
            DestinationAddress = group ? new GroupAddress(dst) : new IndividualAddress(dst);
            Tpdu = tpdu;
            DecodeTpdu();
        }

        private void DecodeTpdu()
        {
            if (Tpdu.Length == 0)
                return;
            byte tpci = Tpdu[0];
            if ((tpci & 0x80) != 0)
            {
                // Transport-layer control frames carry no application data.
                TlSequenceNumber = (tpci >> 2) & 0x0F;
                Tpci = (tpci & 0x40) == 0
                    ? ((tpci & 0x03) == 0 ? Tpci.Connect : Tpci.Disconnect)
                    : ((tpci & 0x03) == 2 ? Tpci.Ack : Tpci.Nak);
                Apci = CytezaAppLayerServices.Tpci;
                return;
            }
            if ((tpci & 0x40) != 0)
            {
                Tpci = Tpci.DataConnected;
                TlSequenceNumber = (tpci >> 2) & 0x0F;
            }
            else if (DestinationAddress is GroupAddress ga)
                Tpci = ga.Value == 0 ? Tpci.DataBroadcast : (tpci & 0x04) != 0 ? Tpci.DataTagGroup : Tpci.DataGroup;
            else
                Tpci = Tpci.DataIndividual;

            if (Tpdu.Length < 2)
            {
                Apci = CytezaAppLayerServices.Tpci;
                return;
            }
            int apci4 = ((tpci & 0x03) << 2) | (Tpdu[1] >> 6);
            switch (apci4)
            {
                case 0: Apci = CytezaAppLayerServices.GroupValueRead; break;
                case 1: Apci = CytezaAppLayerServices.GroupValueResponse; break;
                case 2: Apci = CytezaAppLayerServices.GroupValueWrite; break;
                case 3: Apci = CytezaAppLayerServices.IndividualAddressWrite; break;
                case 4: Apci = CytezaAppLayerServices.IndividualAddressRead; break;
                case 5: Apci = CytezaAppLayerServices.IndividualAddressResponse; break;
                case 6: Apci = CytezaAppLayerServices.AdcRead; break;
                case 7: Apci = CytezaAppLayerServices.AdcResponse; break;
                case 8: Apci = CytezaAppLayerServices.MemoryRead; break;
                case 9: Apci = CytezaAppLayerServices.MemoryResponse; break;
                case 10: Apci = CytezaAppLayerServices.MemoryWrite; break;
                case 11: Apci = CytezaAppLayerServices.UserMessage; break;
                case 12: Apci = CytezaAppLayerServices.DeviceDescriptorRead; break;
                case 13: Apci = CytezaAppLayerServices.DeviceDescriptorResponse; break;
                case 14: Apci = CytezaAppLayerServices.Restart; break;
                default:
                    Apci = (Tpdu[1] & 0x3F) switch
                    {
                        0x15 => CytezaAppLayerServices.PropertyValueRead,
                        0x16 => CytezaAppLayerServices.PropertyValueResponse,
                        0x17 => CytezaAppLayerServices.PropertyValueWrite,
                        0x18 => CytezaAppLayerServices.PropertyDescriptionRead,
                        0x19 => CytezaAppLayerServices.PropertyDescriptionResponse,
                        0x1C => CytezaAppLayerServices.IndividualAddressSerialNumberRead,
                        0x1D => CytezaAppLayerServices.IndividualAddressSerialNumberResponse,
                        0x1E => CytezaAppLayerServices.IndividualAddressSerialNumberWrite,
                        _ => CytezaAppLayerServices.Escape,
                    };
                    break;
            }

            bool groupValue = Apci is CytezaAppLayerServices.GroupValueResponse or CytezaAppLayerServices.GroupValueWrite;
            if (groupValue && Tpdu.Length == 2)
                Asdu = new Asdu(new[] { (byte)(Tpdu[1] & 0x3F) }, true);
            else if (Tpdu.Length > 2)
                Asdu = new Asdu(Tpdu.Skip(2).ToArray(), false);
        }

        /// <summary>
        /// Parses a cEMI frame: L_Data (req 0x11, con 0x2E, ind 0x29) or L_Busmon.ind (0x2B). Returns null for
        /// anything it cannot read; <paramref name="additionalInfo"/> holds the frame's additional information.
        /// </summary>
        public static CytezaMessage Parse(byte[] cemi, out AdditionalInfoBlock additionalInfo)
        {
            additionalInfo = new AdditionalInfoBlock(Array.Empty<byte>());
            if (cemi == null || cemi.Length < 2 || cemi.Length < 2 + cemi[1])
                return null;
            additionalInfo = new AdditionalInfoBlock(cemi.Skip(2).Take(cemi[1]).ToArray());
            int i = 2 + cemi[1];
            switch (cemi[0])
            {
                case 0x11:
                case 0x29:
                case 0x2E:
                    var ldata = new CytezaMessageLData();
                    return ldata.ReadLData(cemi, i) ? ldata : null;
                case 0x2B:
                    byte[] raw = cemi.Skip(i).ToArray();
                    if (additionalInfo.RfMediumInfo != null)
                        return CytezaMessageBusmonRf.FromRaw(raw);
                    return CytezaMessageBusmonTp.FromRaw(raw);
                default:
                    return null;
            }
        }
    }

    /// <summary>A link-layer data frame (cEMI L_Data).</summary>
    public sealed class CytezaMessageLData : CytezaMessage
    {
    }

    /// <summary>
    /// A twisted-pair frame seen by a busmonitor: a data frame (standard or extended, with checksum) or a
    /// one-byte acknowledge.
    /// </summary>
    public sealed class CytezaMessageBusmonTp : CytezaMessage
    {
        public bool IsAck { get; private set; }

        public TpAck Ack { get; private set; }

        internal static CytezaMessageBusmonTp FromRaw(byte[] raw)
        {
            if (raw.Length == 1)
            {
                TpAck? ack = raw[0] switch { 0xCC => TpAck.Ack, 0x0C => TpAck.Nak, 0xC0 => TpAck.Busy, 0x00 => TpAck.NakBusy, _ => null };
                return ack == null ? null : new CytezaMessageBusmonTp { IsAck = true, Ack = ack.Value, SourceAddress = new IndividualAddress(0), DestinationAddress = new IndividualAddress(0) };
            }
            var msg = new CytezaMessageBusmonTp();
            if ((raw[0] & 0x80) != 0)
            {
                // standard frame: ctrl, src(2), dst(2), DAF|hop|len, TPDU, checksum
                if (raw.Length < 8)
                    return null;
                int length = raw[5] & 0x0F;
                if (raw.Length < 7 + length + 1)
                    return null;
                msg.SetFields(raw[0], (raw[5] & 0x80) != 0, (byte)((raw[5] >> 4) & 0x07), raw, 1, raw.Skip(6).Take(length + 1).ToArray());
            }
            else
            {
                // extended frame: ctrl, ctrle, src(2), dst(2), len, TPDU, checksum
                if (raw.Length < 9)
                    return null;
                int length = raw[6];
                if (raw.Length < 8 + length + 1)
                    return null;
                msg.SetFields(raw[0], (raw[1] & 0x80) != 0, (byte)((raw[1] >> 4) & 0x07), raw, 2, raw.Skip(7).Take(length + 1).ToArray());
            }
            return msg;
        }
    }

    /// <summary>A radio frame seen by a busmonitor (its RF medium information is in the additional info).</summary>
    public sealed class CytezaMessageBusmonRf : CytezaMessage
    {
        public RfFrameType RfFrameType { get; private set; }

        internal static CytezaMessageBusmonRf FromRaw(byte[] raw)
        {
            var msg = new CytezaMessageBusmonRf();
            if (raw.Length <= 1)
            {
                msg.RfFrameType = RfFrameType.Ack;
                msg.SourceAddress = new IndividualAddress(0);
                msg.DestinationAddress = new IndividualAddress(0);
                return msg;
            }
            return msg.ReadLData(raw, 0) ? msg : null;
        }
    }
}
