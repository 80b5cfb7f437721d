/*
 * Immutable carrier for one piece of a read-all-channel-names result, holding the batch index,
 * parameter index, channel index and the data array reference exactly as passed in.
 */
namespace Pellabex.Communication.Args
{
    public class ReadAllChannelNamesArgs
    {
        public int BatchIndex { get; }

        public byte ParameterIndex { get; }

        public ushort ChannelIndex { get; }

        public byte[] Data { get; }

        public ReadAllChannelNamesArgs(int batchIndex, byte parameterIndex, ushort channelIndex, byte[] data)
        {
            BatchIndex = batchIndex;
            ParameterIndex = parameterIndex;
            ChannelIndex = channelIndex;
            Data = data;
        }
    }
}
