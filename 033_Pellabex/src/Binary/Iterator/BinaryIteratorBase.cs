/*
 * Base for iterators that walk a stream as binary tokens. SetStream wraps the stream in a
 * BinaryReader, subclasses move forward with IsNext and ToNext, and Current returns the token they
 * last stored in _currentBinaryToken.
 */
using System;
using System.IO;

namespace Pellabex.Binary.Iterator
{
	public abstract class BinaryIteratorBase : IBinaryIterator, IDisposable
	{
		protected BinaryReader _binaryReader;
		protected Stream _inputFileStream;
		protected IBinaryToken _currentBinaryToken;

		public abstract bool IsNext();
		public abstract void ToNext();

		public IBinaryToken Current()
		{
			return _currentBinaryToken;
		}

		public void SetStream(Stream stream)
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream cannot be null");
			}
			// Releases the reader and stream from any earlier call before replacing them, so the
			// iterator can be pointed at a new stream.
			Dispose();

			_inputFileStream = stream;
			_binaryReader = new BinaryReader(_inputFileStream);
		}

		public void Dispose()
		{
			if (_binaryReader != null)
			{
				_binaryReader.Dispose();
			}
			if (_inputFileStream != null)
			{
				_inputFileStream.Dispose();
			}
		}
	}
}
