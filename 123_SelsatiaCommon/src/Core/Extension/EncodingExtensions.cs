using System;
using System.Text;

namespace Selsatia.Common.Core.Extension
{
    /// <summary>
    /// Base64 conversion of texts in a given encoding.
    /// </summary>
    public static class EncodingExtensions
    {
        /// <summary>
        /// Encodes the text with the encoding and returns its bytes as base64.
        /// </summary>
        public static string ToBase64(this Encoding encoding, string text)
        {
            return string.IsNullOrEmpty(text) ? text : Convert.ToBase64String(encoding.GetBytes(text));
        }

        /// <summary>
        /// Decodes base64 to bytes and returns them as text of the encoding.
        /// </summary>
        public static string FromBase64(this Encoding encoding, string base64)
        {
            return string.IsNullOrEmpty(base64) ? base64 : encoding.GetString(Convert.FromBase64String(base64));
        }
    }
}
