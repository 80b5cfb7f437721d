/*
 * Reads a byte parameter response after the common header: byte 4 holds the value length and byte
 * 5 the raw value.
 */
namespace Pellabex.Communication.Responses
{
    public class ReadByteParameterResponse : ResponseBase
    {
        public byte ParameterValueLength { get; }

        public byte ParameterValue { get; }

        public ReadByteParameterResponse(byte[] rawData) 
            : base(rawData)
        {
            ParameterValueLength    = rawData[4];

            ParameterValue          = rawData[5];
        }
    }
}
