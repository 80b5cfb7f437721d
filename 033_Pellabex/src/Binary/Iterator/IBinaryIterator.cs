/*
 * Contract for stepping through a stream token by token once SetStream has given it input.
 */
using System;
using System.IO;

namespace Pellabex.Binary.Iterator
{
	public interface IBinaryIterator : IDisposable
	{
		void SetStream(Stream stream);

		bool IsNext();

		void ToNext();

		IBinaryToken Current();
	}
}
