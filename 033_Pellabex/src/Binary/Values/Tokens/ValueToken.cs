/*
 * Holds a copy of the bytes read for one value, along with their count. The constructor rejects
 * arrays whose length differs from the stated length.
 */
using Pellabex.Binary.Iterator;
using System;
using System.Linq;

namespace Pellabex.Binary.Values.Tokens
{
    public class ValueToken : IBinaryToken
    {
        public byte[] Value { get; private set; }

        public int Length { get; private set; }

        public ValueToken(int length, byte[] token)
        {
            if(token.Length != length)
            {
                throw new ArgumentException("token.Length must be same as length");
            }

            Length = length;
            Value = token.ToArray();
        }

        /// <summary>
        /// Writes two uppercase hex digits per byte in stored order, so bytes 0x01 and 0xAB give
        /// "0x01AB".
        /// </summary>
        public override string ToString()
        {
            string valueString = "";
            foreach(var value in Value)
            {
                valueString += value.ToString("X2");
            }

            return "0x"+valueString;
        }
    }
}
