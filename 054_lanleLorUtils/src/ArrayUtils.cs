using System;
using System.Globalization;
using System.Linq;

namespace lanleLor.Utils
{
    public static class ArrayUtils
    {
        /// <summary>
        /// Parses bytes separated by the separator, each hexadecimal with a "0x" prefix or decimal:
        /// "0x01,0x0A" and "1,10" both give { 1, 10 }.
        /// </summary>
        public static byte[] ConvertToByteArray(string value, char separator)
        {
            if (string.IsNullOrWhiteSpace(value))
                return new byte[0];
            return value.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries)
                .Select(token => BitUtils.ParseByte(token))
                .ToArray();
        }

        /// <summary>
        /// A value read from a device as bytes: a byte array as it is, a number or a sequence of
        /// numbers as bytes, null as an empty array.
        /// </summary>
        public static byte[] ConvertToByteArray(object value)
        {
            switch (value)
            {
                case null:
                    return new byte[0];
                case byte[] bytes:
                    return bytes;
                case string text:
                    return ConvertToByteArray(text, ',');
                case System.Collections.IEnumerable items:
                    return items.Cast<object>().Select(Convert.ToByte).ToArray();
                default:
                    return new[] { Convert.ToByte(value) };
            }
        }

        /// <summary>
        /// Renders the bytes as "0x01,0x0A", the form ConvertToByteArray(value, ',') reads back.
        /// </summary>
        public static string ConvertByteArrayToString(byte[] value)
        {
            return string.Join(",", value.Select(b => "0x" + b.ToString("X2", CultureInfo.InvariantCulture)));
        }
    }
}
