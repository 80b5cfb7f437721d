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
