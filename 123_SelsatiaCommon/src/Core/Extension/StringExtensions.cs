using System.Security.Cryptography;
using System.Text;

namespace Selsatia.Common.Core.Extension
{
    /// <summary>
    /// Simple string extensions.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// True when the text is a translation key (it starts with '#').
        /// </summary>
        public static bool IsL10NKey(this string value)
        {
            return !string.IsNullOrEmpty(value) && value[0] == '#';
        }

        public static bool IsNotL10NKey(this string value)
        {
            return !value.IsL10NKey();
        }

        /// <summary>
        /// Computes the hash of the encoded string as a lowercase hexadecimal string.
        /// </summary>
        public static string ComputeHashAsHexString<T>(this string input, Encoding encoding) where T : HashAlgorithm, new()
        {
            using (HashAlgorithm hashAlgorithm = new T())
            {
                return hashAlgorithm.ComputeHash(encoding.GetBytes(input)).ToHex();
            }
        }
    }
}
