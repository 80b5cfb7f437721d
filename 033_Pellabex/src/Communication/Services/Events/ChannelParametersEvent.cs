/*
 * Immutable holder pairing a raw reply with the channel and index bytes it belongs to; both
 * references are stored as given.
 */
using System.Collections.Generic;

namespace Pellabex.Communication.Services.Events
{
    public class ChannelParametersEvent
    {
        public ChannelParametersEvent(byte[] data, List<byte> channelsAndIndexes )
        {
            Data = data;
            ChannelsAndIndexes = channelsAndIndexes;
        }

        public byte[] Data { get; }
        public List<byte> ChannelsAndIndexes { get; }
    }
}
