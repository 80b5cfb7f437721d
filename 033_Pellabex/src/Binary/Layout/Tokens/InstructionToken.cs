/*
 * A layout instruction token that wraps exactly two bytes, stored as given without a copy. Its
 * TagValue drives the stack and flag handling in BinaryLayoutElementsGenerator.
 */
using Pellabex.Binary.Iterator;
using Pellabex.Binary.Iterator.Utils;
using System;

namespace Pellabex.Binary.Layout.Tokens
{
    public class InstructionToken : ILayoutToken, IBinaryToken
    {
        private readonly byte[] _bytes;

        public TagType Type
        {
            get
            {
                return TagType.Instruction;
            }
        }

        public byte[] Value
        {
            get
            {
                return _bytes;
            }
        }

        /// <summary>
        /// Worked out again from the stored bytes on each read.
        /// </summary>
        public int TagValue => BinaryOperationUtil.CalculateTagId(_bytes);

        public InstructionToken(byte[] bytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException("Bytes cannot be null");
            }

            if (bytes.Length != 2)
            {
                throw new ArgumentException("Bytes length must be 2");
            }

            _bytes = bytes;
        }
    }
}
