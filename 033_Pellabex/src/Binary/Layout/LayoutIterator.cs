/*
 * Splits a layout stream into fixed two-byte tokens and lets LayoutTokenFactory decide the kind of
 * each one. IsNext is true only while at least two bytes remain, so a final odd byte is never
 * read.
 */
using Pellabex.Binary.Iterator;
using Pellabex.Binary.Iterator.Utils;

namespace Pellabex.Binary.Layout
{
    public class LayoutIterator : BinaryIteratorBase
    {
        private readonly IBinaryTokenFactory _binaryTokenFactory;

        public LayoutIterator()
        {
            _binaryTokenFactory = new LayoutTokenFactory();
        }

        public override bool IsNext()
        {
            return _inputFileStream.Length - _inputFileStream.Position >= 2;
        }

        public override void ToNext()
        {
            // With fewer than two bytes left this does nothing, and Current keeps the previous
            // token.
            if (IsNext())
            {
                var bytes = _binaryReader.ReadBytes(2);
                _currentBinaryToken = _binaryTokenFactory.Create(bytes);
            }
        }
    }
}
