/*
 * Stand-in for AronParker.Hkdf (the package is not served by the registry): HKDF of RFC 5869 in its two
 * steps, as the HomeKit bridge (053) calls them. HMAC and the expansion are BouncyCastle's.
 */
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Macs;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace AronParker.Hkdf
{
    public class Hkdf
    {
        private readonly HashAlgorithmName mHashAlgorithm;

        public Hkdf(HashAlgorithmName hashAlgorithm)
        {
            mHashAlgorithm = hashAlgorithm;
        }

        private IDigest Digest() => DigestUtilities.GetDigest(mHashAlgorithm.Name);

        /// <summary>The pseudorandom key: HMAC(salt, input key material); an empty salt stands for a zero block.</summary>
        public byte[] Extract(byte[] ikm, byte[] salt = null)
        {
            var hmac = new HMac(Digest());
            hmac.Init(new KeyParameter(salt == null || salt.Length == 0 ? new byte[hmac.GetMacSize()] : salt));
            hmac.BlockUpdate(ikm, 0, ikm.Length);
            var prk = new byte[hmac.GetMacSize()];
            hmac.DoFinal(prk, 0);
            return prk;
        }

        /// <summary>length bytes of output keying material from a pseudorandom key and context info.</summary>
        public byte[] Expand(byte[] prk, int outputLength, byte[] info = null)
        {
            var generator = new HkdfBytesGenerator(Digest());
            generator.Init(HkdfParameters.SkipExtractParameters(prk, info));
            var output = new byte[outputLength];
            generator.GenerateBytes(output, 0, outputLength);
            return output;
        }
    }
}
