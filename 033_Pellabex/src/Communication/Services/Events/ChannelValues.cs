/*
 * Four immutable carriers each pair a channel index with a decoded value of type byte, ushort,
 * uint or byte array. CommunicationEvent creates them and exposes them through IChannelValue of
 * the matching type.
 */
namespace Pellabex.Communication.Services.Events
{
    public class ByteChannelValue : IChannelValue<byte>
    {
        public ByteChannelValue(ushort channelIndex, byte value)
        {
            ChannelIndex = channelIndex;
            Value = value;
        }
        public ushort ChannelIndex { get; }
        public byte Value { get; }
    }

    public class UshortChannelValue : IChannelValue<ushort>
    {
        public UshortChannelValue(ushort channelIndex, ushort value)
        {
            ChannelIndex = channelIndex;
            Value = value;
        }
        public ushort ChannelIndex { get; }
        public ushort Value { get; }
    }

    public class UintChannelValue : IChannelValue<uint>
    {
        public UintChannelValue(ushort channelIndex, uint value)
        {
            ChannelIndex = channelIndex;
            Value = value;
        }
        public ushort ChannelIndex { get; }
        public uint Value { get; }
    }

    /// <summary>
    /// The array is kept by reference, so later changes to it by its creator show through Value.
    /// </summary>
    public class ByteListChannelValue : IChannelValue<byte[]>
    {
        public ByteListChannelValue(ushort channelIndex, byte[] value)
        {
            ChannelIndex = channelIndex;
            Value = value;
        }
        public ushort ChannelIndex { get; }
        public byte[] Value { get; }
    }

}
