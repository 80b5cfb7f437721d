/*
 * Reads values of whatever size was last set with SetRequestedBytesCount, wrapping each one in a
 * ValueToken. The count must be set before IsNext or ToNext is called, and it stays in effect for
 * later reads. Unlike the layout iterator, ToNext throws when too few bytes remain.
 * BackToPreviousPosition moves the stream back by exactly one byte.
 */
using Pellabex.Binary.Iterator;
using Pellabex.Binary.Values.Tokens;
using System;
using ValueToken = Pellabex.Binary.Values.Tokens.ValueToken;

namespace Pellabex.Binary.Values
{
    public class ValuesIterator : BinaryIteratorBase, IValueIteratorExtension
    {
        private int _nextTokenBytesCount = -1;

        public override bool IsNext()
        {
            if (_nextTokenBytesCount == -1)
            {
                throw new Exception("Value not RequestedBytesCount not setted");
            }

            return _inputFileStream.Length - _inputFileStream.Position >= _nextTokenBytesCount;
        }

        public override void ToNext()
        {
            if (IsNext())
            {
                var bytes = _binaryReader.ReadBytes(_nextTokenBytesCount);
                _currentBinaryToken = new ValueToken(_nextTokenBytesCount,bytes);
            }
            else
            {
                throw new Exception("Not enough bytes left for the requested value");
            }
        }

        public void SetRequestedBytesCount(int count)
        {
            _nextTokenBytesCount = count;
        }


        public void BackToPreviousPosition()
        {
            _binaryReader.BaseStream.Position--;
        }
    }
}
