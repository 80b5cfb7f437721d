/*
 * A frame seen on the bus: the cEMI bytes the interface delivered, dissected on first use. Names,
 * datapoint types and formatted values come from the project information and value formatter that
 * the event's service provider holds.
 */
using System;
using System.ComponentModel;
using Lorvinor.Recorder.Core.Dissector;
using Lorvinor.Recorder.Core.Dissector.AdditionalInfo;
using Lorvinor.Recorder.Core.MetaData;

namespace Lorvinor.Recorder.Core.Events
{
    public sealed class FrameEvent : LoggerEvent
    {
        private readonly Lazy<(CytezaMessage, AdditionalInfoBlock)> _dissected;

        public FrameEvent(DateTime timestamp, string @interface, byte[] rawData) : base(timestamp, @interface)
        {
            RawData = rawData ?? Array.Empty<byte>();
            _dissected = new Lazy<(CytezaMessage, AdditionalInfoBlock)>(() =>
            {
                var message = CytezaMessage.Parse(RawData, out var info);
                return (message, info);
            });
        }

        public override EventType EventType => EventType.Frame;

        public byte[] RawData { get; }

        [Browsable(false)]
        public CytezaMessage Message => _dissected.Value.Item1;

        [Browsable(false)]
        public AdditionalInfoBlock AdditionalInfo => _dissected.Value.Item2;

        public bool IsValidMessage => Message != null;

        public IndividualAddress SourceAddress => Message?.SourceAddress ?? new IndividualAddress(0);

        public CytezaAddress DestinationAddress => Message?.DestinationAddress ?? new IndividualAddress(0);

        public byte HopCount => Message?.HopCount ?? 0;

        public MessagePriority Priority => Message?.Priority ?? MessagePriority.Low;

        public CytezaAppLayerServices Apci => Message?.Apci ?? CytezaAppLayerServices.Tpci;

        public Tpci Tpci => Message?.Tpci ?? Tpci.Unknown;

        public int TlSequenceNumber => Message?.TlSequenceNumber ?? 0;

        public Asdu Asdu => Message?.Asdu;

        [AdditionalTypeInfo(255)]
        public string SourceName => GetService<IProjectInformation>()?.GetDeviceName(SourceAddress);

        [AdditionalTypeInfo(255)]
        public string DestinationName
        {
            get
            {
                var project = GetService<IProjectInformation>();
                return DestinationAddress switch
                {
                    GroupAddress ga => project?.GetGroupAddressName(ga),
                    IndividualAddress ia => project?.GetDeviceName(ia),
                    _ => null,
                };
            }
        }

        public DatapointTypeId? DatapointType => DestinationAddress is GroupAddress ga ? GetService<IProjectInformation>()?.GetDatapointType(ga) : null;

        /// <summary>The group value formatted by its datapoint type; other services show their data in hex.</summary>
        [AdditionalTypeInfo(255)]
        public string FormattedValue
        {
            get
            {
                if (Asdu == null)
                    return "";
                if (Apci is CytezaAppLayerServices.GroupValueWrite or CytezaAppLayerServices.GroupValueResponse)
                    return (GetService<IGroupValueFormatter>() ?? GroupValueFormatter.Default).Format(Asdu, DatapointType);
                return Asdu.ToString();
            }
        }

        public override string FormattedData => Convert.ToHexString(RawData);
    }
}
