/*
 * Builds the display text for this device type by keeping selected lines of the discovery reply in
 * their original order. If picking any line fails, the whole text becomes an error message that
 * quotes the reply.
 */
namespace lanleLor.Ip.RawData
{
	using System;
	using static System.Environment;

	public class AbasRawData : DefaultRawData
	{
		readonly string _rawData = string.Empty;

		public AbasRawData(string input, IIPDevice device) : base(input)
		{
			try
			{
				// Splitting on both the platform newline and a bare "\n" accepts replies with
				// either line ending.
				var l = input.Split(new[] {NewLine, "\n"}, StringSplitOptions.None);
				_rawData += l[0] + NewLine;
				_rawData += l[1] + NewLine;
				_rawData += l[2] + NewLine;
				_rawData += l[3] + NewLine;
				_rawData += l[4] + NewLine;
				_rawData += l[5] + NewLine;
				// Indices 6 and 8 are left out. A reply with fewer than ten lines throws here and
				// lands in the catch below.
				_rawData += l[7] + NewLine;
				_rawData += l[9];
			}
			catch (Exception)
			{
				_rawData = "Failed to extract discovery data from: " + input;
			}
		}

		public override string ToString() => _rawData;
	}
}
