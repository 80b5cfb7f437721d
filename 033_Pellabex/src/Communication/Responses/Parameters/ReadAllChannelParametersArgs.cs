/*
 * Carries one batch of a read-all-channel-parameters result, with parameters identified either by
 * a starting index or by an explicit list of indexes.
 */
using System.Collections.Generic;

namespace Pellabex.Communication.Responses.Parameters
{
    public class ReadAllChannelParametersArgs
    {
        public byte ParameterIndexStart { get; }

        public int BatchIndex { get; }

        public ushort ChannelIndex { get; }

        public byte[] Data { get; }

        public List<byte> ParameterIndexes { get; }

        /// <summary>
        /// Start-index form: ParameterIndexes stays null.
        /// </summary>
        public ReadAllChannelParametersArgs(byte parameterIndexStart, int batchIndex, ushort channelIndex, byte[] data)
        {
            ParameterIndexStart = parameterIndexStart;
            BatchIndex = batchIndex;
            ChannelIndex = channelIndex;
            Data = data;
        }

        /// <summary>
        /// Explicit-list form: ParameterIndexStart stays 0, and the list is kept as passed, not
        /// copied.
        /// </summary>
        public ReadAllChannelParametersArgs(List<byte> parameterIndexes, int batchIndex, ushort channelIndex, byte[] data)
        {
            ParameterIndexes = parameterIndexes;
            BatchIndex = batchIndex;
            ChannelIndex = channelIndex;
            Data = data;
        }
    }
}
