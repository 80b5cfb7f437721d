/*
 * Hashes a stream's content from its current position with any HashAlgorithm that has a
 * parameterless constructor, and disposes the algorithm afterwards. ComputeHashAsHexString renders
 * that digest as lowercase hex through ToHex.
 */
using System.IO;
using System.Security.Cryptography;
using Selsatia.Common.Core;
using Selsatia.Common.Core.Extension;

namespace Selsatia.Common.IO.Extension
{
    public static class StreamExtensions
    {
        public static byte[] ComputeHash<T>(this Stream stream) where T : HashAlgorithm, new()
        {
            using (HashAlgorithm hashAlgorithm = new T())
            {
                return hashAlgorithm.ComputeHash(stream);
            }
        }

        public static string ComputeHashAsHexString<T>(this Stream stream) where T : HashAlgorithm, new()
        {
            return stream.ComputeHash<T>().ToHex();
        }
    }
}
