/*
 * Two-byte layout token that reports itself as an element. The constructor rejects null and any
 * length other than 2.
 */
using System;
using Pellabex.Binary.Iterator.Utils;
using Pellabex.Binary.Layout.Tokens;

namespace Pellabex.Binary.Iterator.Layout.Tokens
{
	public class ElementToken : ILayoutToken
	{
		private readonly byte[] _bytes;

		public byte[] Value
		{
			get
			{
				return _bytes;
			}
		}

		public int TagValue
		{
			get
			{
				// CalculateTagId returns (b0 << 8) + b1, so bytes {0x01, 0x00} give 0x0100, which
				// is 256.
				return BinaryOperationUtil.CalculateTagId(_bytes);
			}
		}

		public TagType Type
		{
			get
			{
				return TagType.Element;
			}
		}

		public ElementToken(byte[] bytes)
		{
			if (bytes == null)
			{
				throw new ArgumentNullException("Bytes cannot be null");
			}
			if (bytes.Length != 2)
			{
				throw new ArgumentException("Bytes length must be 2");
			}
			this._bytes = bytes;
		}
	}
}
