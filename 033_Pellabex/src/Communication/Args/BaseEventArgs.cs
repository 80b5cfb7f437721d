/*
 * Event arguments built from a raw response: byte 0 is the service id, byte 1 the response length
 * and bytes 2 and 3 the channel index, so rawData needs at least four bytes.
 */
using System;
using Pellabex.Utils;

namespace Pellabex.Communication.Args
{
    public class BaseEventArgs : EventArgs
    {
        public byte ServiceIdRaw { get; }

        public byte ResponseLength { get; }

        public ushort ChannelIndex { get; }

        public BaseEventArgs(byte[] rawData)
        {
            ServiceIdRaw = rawData[0];
            ResponseLength = rawData[1];
            ChannelIndex = BigEndian.Create(rawData[2], rawData[3]);
        }
    }
}
