/*
 * Common base for parsed responses: it reads the service id from byte 0, the length from byte 1
 * and the channel index from bytes 2 and 3.
 */
using Pellabex.Utils;

namespace Pellabex.Communication.Responses
{
    public abstract class ResponseBase
    {
        public byte ServiceIdRaw { get; }

        public byte ResponseLength { get; }

        public ushort ChannelIndex { get; }

        public ResponseBase(byte[] rawData)
        {
            ServiceIdRaw = rawData[0];
            ResponseLength = rawData[1];
            ChannelIndex = BigEndian.Create(rawData[2], rawData[3]);
        }
    }
}
