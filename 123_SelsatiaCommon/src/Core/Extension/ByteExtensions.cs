using System.Linq;
using System.Text;

namespace Selsatia.Common.Core.Extension
{
    /// <summary>
    /// Simple byte array extensions.
    /// </summary>
    public static class ByteExtensions
    {

        /// <summary>
        /// Converts a byte array to a lowercase hexadecimal string.
        /// </summary>
        /// <param name="data">The data</param>
        /// <returns>A hex string</returns>
        public static string ToHex(this byte[] data)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                sb.Append(data[i].ToString("x2"));
            }
            return sb.ToString();
        }

    }
}
