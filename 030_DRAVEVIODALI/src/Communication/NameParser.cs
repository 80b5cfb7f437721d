/*
 * Turns a raw name response into text by dropping the first three bytes and decoding the rest.
 */
namespace DRAVEVIO.DALI.Communication
{
    using System;
    using System.Linq;
    using System.Text;

    public static class NameParser
    {
        public static string ConvertToItemName(byte[] rawData)
        {
            string rawName = Encoding.Default.GetString(rawData.Skip(3).ToArray());

            // new char[1] holds a single '\0', so this finds the first NUL; a NUL-padded name is
            // cut there and not trimmed.
            int indexOfZero = rawName.IndexOfAny(new char[1]);
            if (indexOfZero < 0)
            {
                return rawName.Replace("\0", "").Trim();
            }

            return rawName.Substring(0, indexOfZero);
        }
    }
}
