/*
 * Reads a four-byte parameter after the length in byte 4, big-endian from bytes 5 to 8; bytes 00
 * 00 01 02 give 258.
 */
namespace Pellabex.Communication.Responses
{
    public class ReadUintParameterResponse : ResponseBase
    {
        public byte ParameterValueLength { get; }

        public uint ParameterValue { get; }

        public ReadUintParameterResponse(byte[] rawData) 
            : base(rawData)
        {
            ParameterValueLength = rawData[4];

            ParameterValue = (uint)((rawData[5] << 24) + (rawData[6] << 16) + (rawData[7] << 8) + (rawData[8]));
        }
    }
}
