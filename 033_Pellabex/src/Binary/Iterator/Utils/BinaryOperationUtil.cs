using System;
using Pellabex.Binary.Layout;

namespace Pellabex.Binary.Iterator.Utils
{
	public static class BinaryOperationUtil
	{
		/// <summary>
		/// Calculates element tag id from given bytes. Bytes length must be 2.
		/// </summary>
		/// <param name="bytes">Bytes representing tag id.</param>
		/// <returns>Tag id</returns>
		public static int CalculateTagId(byte[] bytes)
		{
			if (bytes.Length != 2)
			{
				throw new ArgumentException("Inccorect bytes count");
			}
			return (bytes[0] << 8) + bytes[1];
		}

		/// <summary>
		/// Performs binary AND operation
		/// </summary>
		/// <param name="value">Value which will be compared with bit</param>
		/// <param name="bit">Comparison bit</param>
		/// <returns>AND operation result.</returns>
		public static int BinaryAnd(int value, InstructionBits bit)
		{
			return value & (int)bit;
		}

		/// <summary>
		/// Calculates tag id from given string (must be hex string). if string has invalid format then throw <see cref="FormatException"/>.
		/// </summary>
		/// <param name="tagName">Hex number which represents tag id</param>
		/// <returns>Tag id</returns>
		public static int CalculateTagId(string tagName)
		{
			return Convert.ToInt32(tagName, 16);
		}

		/// <summary>
		/// Calculates child count of instruction multiple parent tag. Input bytes length must be 2.
		/// </summary>
		/// <param name="bytes">Bytes representing child count</param>
		/// <returns>Child count.</returns>
		public static int CalculateChildCount(byte[] bytes)
		{
			if (bytes.Length != 2 && bytes.Length != 1)
			{
				throw new ArgumentException("Inccorect bytes count");
			}
			if (bytes.Length == 2)
			{
				return (bytes[0] << 8) + bytes[1];
			}
			return bytes[0];
		}
	}
}
