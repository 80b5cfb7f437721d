/*
 * Extension methods that convert between hexadecimal strings and byte arrays.
 */
namespace ZalraNor.Common
{
	public static class UtilExtensions
	{
		public static byte[] ToByteArray(this string hexString)
		{
            // Spaces are stripped first, so "0A FF" reads the same as "0AFF" and gives the two
            // bytes 0x0A and 0xFF.
            hexString = hexString.Replace(" ", "");
            int numChars = hexString.Length;
            byte[] bytes = new byte[numChars / 2];
            for (int i = 0; i < numChars; i += 2)
                bytes[i / 2] = Convert.ToByte(hexString.Substring(i, 2), 16);
            return bytes;
        }

        public static string ByteArrayToString(this byte[] byteArray)
        {
            // BitConverter gives "0A-FF" and the hyphens are dropped, leaving uppercase "0AFF".
            return BitConverter.ToString(byteArray).Replace("-", String.Empty);
		}
	}
}
