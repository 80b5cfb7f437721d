/*
 * Reads a two-byte parameter after the length in byte 4, big-endian from bytes 5 and 6; bytes 0x01
 * 0x02 give 258.
 */
namespace Pellabex.Communication.Responses
{
    public class ReadUshortParameterResponse : ResponseBase
    {
        public byte ParameterValueLength { get; }

        public ushort ParameterValue { get; }

        public ReadUshortParameterResponse(byte[] rawData) 
            : base(rawData)
        {
            ParameterValueLength = rawData[4];

            ParameterValue = (ushort)((rawData[5] << 8) + rawData[6]);
        }
    }
}
