/*
 * Reads a one-byte boolean parameter response: byte 4 holds the value length and byte 5 the value,
 * with nonzero meaning true.
 */
using System;

namespace Pellabex.Communication.Responses
{
    public class ReadBoolParameterResponse : ResponseBase
    {
        public byte ParameterValueLength { get; }

        public bool ParameterValue { get; }

        public ReadBoolParameterResponse(byte[] rawData)
            : base(rawData)
        {
            ParameterValueLength    = rawData[4];

            ParameterValue          = Convert.ToBoolean(rawData[5]);
        }
    }
}
