/*
 * Sorts a two-byte layout token into one of three kinds. A first byte below 128 makes an attribute
 * token. Otherwise the tag id computed from both bytes decides: below 65280 gives an element
 * token, and 65280 or above gives an instruction token.
 */
using Pellabex.Binary.Iterator;
using Pellabex.Binary.Iterator.Layout.Tokens;
using Pellabex.Binary.Iterator.Utils;
using Pellabex.Binary.Layout.Tokens;
using System;

namespace Pellabex.Binary.Layout
{
    public class LayoutTokenFactory : IBinaryTokenFactory
    {
        public IBinaryToken Create(byte[] bytes)
        {
            // Arrays of any other length are rejected before an index is read, since every check
            // reads bytes[0] and the tag id needs both bytes.
            if (bytes.Length != 2)
            {
                throw new ArgumentException("Inccorect bytes array length");
            }

            if (IsElementToken(bytes))
            {
                return new ElementToken(bytes);
            }

            if (IsAttributeToken(bytes))
            {
                return new AttributeToken(bytes);
            }

            if (IsInstructionToken(bytes))
            {
                return new InstructionToken(bytes);
            }

            return null;
        }

        private bool IsElementToken(byte[] bytes)
        {
            // Both conditions are needed, because a first byte of 128 or more can still give an id
            // in the instruction range.
            if (bytes[0] >= 128 && BinaryOperationUtil.CalculateTagId(bytes) < 65280)
            {
                return true;
            }

            return false;
        }

        private bool IsAttributeToken(byte[] bytes)
        {
            if (bytes[0] < 128)
            {
                return true;
            }

            return false;
        }

        private bool IsInstructionToken(byte[] bytes)
        {
            if(bytes[0] >= 128 && BinaryOperationUtil.CalculateTagId(bytes) >= 65280)
            {
                return true;
            }

            return false;
        }
    }
}
