/*
 * Builds the byte payloads of device requests. Request headers start with a reserved return-code
 * byte, the service id and the length, and optionally a big-endian channel index. Channel lists
 * come from the device description: every channel whose function id matches is written as a
 * two-byte address plus one index byte, followed by a trailing expected-length byte. The split
 * helpers cut such a list into chunks that keep request and response within a maximum frame
 * length, and the lookup helpers map a channel and handle to a hex-parsed input, output or
 * parameter index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pellabex.Interfaces;

namespace Pellabex.Utils
{
    public static class RequestUtils
    {
        /// <summary>
        /// Zero in outgoing payloads; it is the first byte of both request builders.
        /// </summary>
        private static byte _reservedForReturnCode = 0x00;

        public static byte[] BuildRequestPayload(byte serviceId, byte serviceLength, ushort channelIndex, params byte[] bytes)
        {
            // The channel index goes high byte first: channel 0x0102 with bytes {0x05} gives 00,
            // serviceId, serviceLength, 01, 02, 05.
            return new[] { _reservedForReturnCode, serviceId, serviceLength, (byte)(channelIndex >> 8), (byte)(channelIndex & 0xFF) }
                  .Concat(bytes)
                  .ToArray();
        }

        public static byte[] BuildFLRequestPayload(byte serviceId, byte serviceLength, params byte[] bytes)
        {
            return new[] { _reservedForReturnCode, serviceId, serviceLength }
                  .Concat(bytes)
                  .ToArray();
        }

        public static List<byte> GetChannelAndIndexesPayload(IDeviceDescriptionProvider deviceDescriptionProvider, string functionHex, byte index, byte valueLength)
        {
            var getLVChannelFrame = new List<byte>();

            byte frameLength = 2; // Without channel address ad it is 2 bytes
            foreach (var channelIndex in deviceDescriptionProvider
                                         .DeviceDescription
                                         .Channels
                                         .Where(x => x.Function != null && x.Function.Id == functionHex)
                                         .Select(x => x.Index)
                                         .ToList())
            {
                frameLength += 1; // Channel length
                frameLength += valueLength; // One value length

                // Channel indexes are hex strings. Reversing BitConverter's bytes puts the high
                // byte first on a little-endian host, so "0102" yields 01 02, followed by the
                // index byte.
                var channelAddress = Convert.ToUInt16(channelIndex, 16);
                getLVChannelFrame.AddRange(BitConverter.GetBytes(channelAddress).Reverse());
                getLVChannelFrame.Add(index);
            }

            // The trailing byte is the expected response length, 2 + (1 + valueLength) per
            // channel: three channels with valueLength 2 give 11. It is a byte, so totals above
            // 255 wrap, and with no matching channel the list is just {2}.
            getLVChannelFrame.Add(frameLength);
            return getLVChannelFrame;
        }

        public static List<byte> GetChannelAndIndexesPayloadForParameterFL(IDeviceDescriptionProvider deviceDescriptionProvider, string functionHex, byte index, byte valueLength)
        {
            var getLVChannelFrame = new List<byte>();

            byte frameLength = 2; // Without channel address ad it is 2 bytes
            foreach (var channelIndex in deviceDescriptionProvider
                                         .DeviceDescription
                                         .Channels
                                         .Where(x => x.Function != null && x.Function.Id == functionHex)
                                         .Select(x => x.Index)
                                         .ToList())
            {
                // Unlike GetChannelAndIndexesPayload, no per-channel length byte is counted, so
                // three channels with valueLength 2 give 2 + 3 × 2 = 8.
                frameLength += valueLength; // One value length

                var channelAddress = Convert.ToUInt16(channelIndex, 16);
                getLVChannelFrame.AddRange(BitConverter.GetBytes(channelAddress).Reverse());
                getLVChannelFrame.Add(index);
            }

            getLVChannelFrame.Add(frameLength);
            return getLVChannelFrame;
        }

        public static List<byte[]> SplitChannelAndIndexesPayload(List<byte> channelsAndIndexesPayload, byte valueLength, int maxFrameResponseLength)
        {
            // Remove frame from last 
            channelsAndIndexesPayload = channelsAndIndexesPayload.Take(channelsAndIndexesPayload.Count - 1).ToList();
            var splittedPayloads = new List<byte[]>();

            byte actualResponseLength = 2;
            var chunk = new List<byte>();
            // Steps through the list in 3-byte groups, matching the address-plus-index layout
            // built above; a shorter tail group is taken as it is.
            for (var i = 0; i < channelsAndIndexesPayload.Count; i += 3)
            {
                chunk.AddRange(channelsAndIndexesPayload.Skip(i).Take(3));
                actualResponseLength += 1; // Channel length
                actualResponseLength += valueLength;

                // Flushes when the request chunk plus 4 bytes would exceed the limit, or when one
                // more channel would push the response past it. With valueLength 2 and limit 10,
                // after two channels the chunk is 6 bytes and the length is 8. Since 8 + 1 + 2 =
                // 11 exceeds 10, the chunk closes with length byte 8.
                if (chunk.Count + 4 > maxFrameResponseLength || actualResponseLength + 1 + valueLength > maxFrameResponseLength)
                {
                    // Each chunk carries its own response-length byte at the end, in the same
                    // position as in the unsplit list.
                    chunk.Add(actualResponseLength);
                    splittedPayloads.Add(chunk.ToArray());

                    chunk = new List<byte>();
                    actualResponseLength = 2;
                }
            }

            // The remaining channels form a final chunk. An input holding only the length byte
            // yields an empty list.
            if (chunk.Count() > 0)
            {
                chunk.Add(actualResponseLength);
                splittedPayloads.Add(chunk.ToArray());
            }

            return splittedPayloads;
        }

        public static List<byte[]> SplitChannelAndIndexesPayloadForParameterFL(List<byte> channelsAndIndexesPayload, byte valueLength, int maxFrameResponseLength)
        {
            // Remove frame from last 
            channelsAndIndexesPayload = channelsAndIndexesPayload.Take(channelsAndIndexesPayload.Count - 1).ToList();
            var splittedPayloads = new List<byte[]>();

            byte actualResponseLength = 2;
            var chunk = new List<byte>();
            for (var i = 0; i < channelsAndIndexesPayload.Count; i += 3)
            {
                chunk.AddRange(channelsAndIndexesPayload.Skip(i).Take(3));
                actualResponseLength += valueLength;

                // Same split as above, without the per-channel length byte in the response
                // estimate.
                if (chunk.Count + 4 > maxFrameResponseLength || actualResponseLength + valueLength > maxFrameResponseLength)
                {
                    chunk.Add(actualResponseLength);
                    splittedPayloads.Add(chunk.ToArray());

                    chunk = new List<byte>();
                    actualResponseLength = 2;
                }
            }

            if (chunk.Count() > 0)
            {
                chunk.Add(actualResponseLength);
                splittedPayloads.Add(chunk.ToArray());
            }

            return splittedPayloads;
        }

        public static byte GetInputIndexFromChannel(IDeviceDescriptionProvider deviceDescriptionProvider, ushort channelIndex, string handle)
        {
            // Takes the first channel whose hex index equals channelIndex, then the first input
            // whose pairing handle matches, and parses that input's index as hex. First throws
            // InvalidOperationException when no channel or input matches.
            return Convert.ToByte(deviceDescriptionProvider.DeviceDescription.Channels
                                                                             .First(x => Convert.ToUInt16(x.Index, 16) == channelIndex)
                                                                             .Function
                                                                             .Inputs
                                                                             .First(x => x.PairingInfo.Handle == handle)
                                                                             .Index, 16);
        }

        public static byte GetOutputIndexFromChannel(IDeviceDescriptionProvider deviceDescriptionProvider, ushort channelIndex, string handle)
        {
            // Same lookup over the function's outputs.
            return Convert.ToByte(deviceDescriptionProvider.DeviceDescription.Channels
                                                                             .First(x => Convert.ToUInt16(x.Index, 16) == channelIndex)
                                                                             .Function
                                                                             .Outputs
                                                                             .First(x => x.PairingInfo.Handle == handle)
                                                                             .Index, 16);
        }

        public static byte GetParameterIndexFromChannel(IDeviceDescriptionProvider deviceDescriptionProvider, ushort channelIndex, string handle)
        {
            // Same lookup over the function's parameters, matched by parameter handle.
            return Convert.ToByte(deviceDescriptionProvider.DeviceDescription.Channels
                                                                             .First(x => Convert.ToUInt16(x.Index, 16) == channelIndex)
                                                                             .Function
                                                                             .Parameters
                                                                             .All()
                                                                             .First(x => x.ParameterInfo.Handle == handle)
                                                                             .Index, 16);
        }

        public static byte[] GetBytes(ushort value)
        {
            // Big-endian: 0x1234 gives 12 34.
            return new[] { (byte)((value & 0xFF00) >> 8), (byte)((value & 0x00FF) >> 0) };
        }

        public static byte[] GetBytes(int value)
        {
            // Big-endian four bytes: 0x01020304 gives 01 02 03 04.
            return new[] { (byte)((value & 0xFF000000) >> 24), (byte)((value & 0x00FF0000) >> 16), (byte)((value & 0x0000FF00) >> 8), (byte)((value & 0x000000FF) >> 0) };
        }

        public static byte[] GetBytes(uint value)
        {
            return new[] { (byte)((value & 0xFF000000) >> 24), (byte)((value & 0x00FF0000) >> 16), (byte)((value & 0x0000FF00) >> 8), (byte)((value & 0x000000FF) >> 0) };
        }
    }
}
