/*
 * Decodes a reply into per-channel values of type T. The first four bytes of the data are skipped,
 * and the rest are read as consecutive values of 1, 2 or 4 bytes. Each value is paired with a
 * channel taken from the first two bytes of a three-byte group in the payload list, one group per
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pellabex.Utils;

namespace Pellabex.Communication.Services.Events
{
    public class CommunicationEvent<T>
    {
        /// <summary>
        /// Filled only in the constructor; stays empty when T and byteListCount match no branch.
        /// </summary>
        public List<IChannelValue<T>> ChannelsValues;

        public CommunicationEvent(byte[] data, List<byte> channelsAndIndexesPayload, int byteListCount = 0, int part = 0)
        {
            ChannelsValues = new List<IChannelValue<T>>();
            RawData = data;
            Part = part;


            // Example: 8 data bytes with T as ushort leave 4 value bytes, giving two values built
            // from bytes 4-5 and 6-7.
            var responseDataValues = data.Skip(4).ToList();

            if (typeof(T) == typeof(byte) && byteListCount == 0)
            {
                for (var i = 0; i < responseDataValues.Count; i++)
                {
                    // Decoding stops once the payload runs out of channel entries; values already
                    // added are kept.
                    if (channelsAndIndexesPayload.Count < 2) return;
                    ChannelsValues.Add((IChannelValue<T>) new ByteChannelValue(
                        BigEndian.Create(channelsAndIndexesPayload[0], channelsAndIndexesPayload[1]),
                        responseDataValues[i]));
                    // Each entry is three bytes, the two channel bytes and one more that is
                    // skipped. Payload [0,5,9,0,6,9] maps the values to channels 5 and 6.
                    channelsAndIndexesPayload = channelsAndIndexesPayload.Skip(3).ToList();
                }
            }
            else if (typeof(T) == typeof(ushort) && byteListCount == 0)
            {
                for (var i = 0; i < responseDataValues.Count; i += 2)
                {
                    // A trailing odd byte that cannot form a full ushort is dropped.
                    if (i + 1 >= responseDataValues.Count || channelsAndIndexesPayload.Count < 2) return;
                    ChannelsValues.Add((IChannelValue<T>) new UshortChannelValue(
                        BigEndian.Create(channelsAndIndexesPayload[0], channelsAndIndexesPayload[1]),
                        BigEndian.Create(responseDataValues[i], responseDataValues[i + 1])));
                    channelsAndIndexesPayload = channelsAndIndexesPayload.Skip(3).ToList();
                }
            }
            else if (typeof(T) == typeof(uint) && byteListCount == 0)
            {
                for (var i = 0; i < responseDataValues.Count; i += 4)
                {
                    if (i + 3 >= responseDataValues.Count || channelsAndIndexesPayload.Count < 2) return;
                    ChannelsValues.Add((IChannelValue<T>) new UintChannelValue(
                        BigEndian.Create(channelsAndIndexesPayload[0], channelsAndIndexesPayload[1]),
                        BigEndian.Create(responseDataValues[i], responseDataValues[i + 1], responseDataValues[i + 2],
                            responseDataValues[i + 3])));
                    channelsAndIndexesPayload = channelsAndIndexesPayload.Skip(3).ToList();
                }
            }
            else if (byteListCount != 0 && byteListCount == 4)
            {
                for (var i = 0; i < responseDataValues.Count; i += 4)
                {
                    // Break here ends decoding exactly as return does in the other branches, since
                    // nothing follows the loop.
                    if (i + 3 >= responseDataValues.Count || channelsAndIndexesPayload.Count < 2) break;
                    ChannelsValues.Add((IChannelValue<T>) new ByteListChannelValue(
                        BigEndian.Create(channelsAndIndexesPayload[0], channelsAndIndexesPayload[1]),
                        new[] { responseDataValues[i], responseDataValues[i + 1], responseDataValues[i + 2], responseDataValues[i + 3] }));
                    channelsAndIndexesPayload = channelsAndIndexesPayload.Skip(3).ToList();
                }
            }
        }

        public byte[] RawData { get; }
        public int Part { get; }
    }
}
