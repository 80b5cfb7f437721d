/*
 * Stand-in for the SecureRemotePassword (srp) package (not served by the registry): SRP-6a of RFC 5054 with
 * the members the HomeKit bridge (053) calls. Values travel as hex strings. With the group of N bytes and
 * the hash H:
 *   x = H(s | H(I | ":" | P)),  v = g^x,  k = H(N | PAD(g)),  B = k*v + g^b,  u = H(PAD(A) | PAD(B)),
 *   S = (A * v^u)^b,  K = H(PAD(S)),  M1 = H(H(N) xor H(g) | H(I) | s | PAD(A) | PAD(B) | K),  M2 = H(PAD(A) | M1 | K).
 * The group, the big-number arithmetic and the hashes are BouncyCastle's.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Agreement.Srp;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Utilities.Encoders;

namespace SecureRemotePassword
{
    public class SrpParameters
    {
        private readonly string mHashName;

        private SrpParameters(Org.BouncyCastle.Crypto.Parameters.Srp6GroupParameters group, string hashName)
        {
            N = group.N;
            G = group.G;
            mHashName = hashName;
            PaddedLength = (N.BitLength + 7) / 8;
        }

        internal BigInteger N { get; }
        internal BigInteger G { get; }
        internal int PaddedLength { get; }

        /// <summary>The 3072-bit group of RFC 5054 with the hash algorithm T.</summary>
        public static SrpParameters Create3072<T>() where T : HashAlgorithm =>
            new SrpParameters(Srp6StandardGroups.rfc5054_3072, typeof(T).Name);

        internal IDigest Digest() => DigestUtilities.GetDigest(mHashName);

        internal byte[] Hash(params byte[][] parts)
        {
            var digest = Digest();
            foreach (var part in parts) digest.BlockUpdate(part, 0, part.Length);
            return DigestUtilities.DoFinal(digest);
        }

        internal byte[] Pad(BigInteger value) => BigIntegers.AsUnsignedByteArray(PaddedLength, value);

        internal BigInteger Multiplier => Srp6Utilities.CalculateK(Digest(), N, G);
    }

    public class SrpInteger
    {
        private readonly byte[] mBytes;

        private SrpInteger(byte[] bytes)
        {
            mBytes = bytes;
        }

        /// <summary>A random number of the given length in bytes.</summary>
        public static SrpInteger RandomInteger(int bytes) => new SrpInteger(SecureRandom.GetNextBytes(new SecureRandom(), bytes));

        public string ToHex() => Hex.ToHexString(mBytes);

        internal static byte[] Bytes(string hex) => Hex.Decode(hex);

        internal static BigInteger Number(string hex) => new BigInteger(1, Hex.Decode(hex));

        internal static string ToHex(byte[] bytes) => Hex.ToHexString(bytes);
    }

    public class SrpEphemeral
    {
        public string Public { get; set; }
        public string Secret { get; set; }
    }

    public class SrpSession
    {
        /// <summary>The shared session key K.</summary>
        public string Key { get; set; }

        /// <summary>The server's proof M2 that it holds K.</summary>
        public string Proof { get; set; }
    }

    public class SrpClient
    {
        private readonly SrpParameters mParameters;

        public SrpClient(SrpParameters parameters)
        {
            mParameters = parameters;
        }

        /// <summary>x = H(s | H(I | ":" | P)).</summary>
        public string DerivePrivateKey(string salt, string userName, string password)
        {
            var x = Srp6Utilities.CalculateX(mParameters.Digest(), mParameters.N, SrpInteger.Bytes(salt),
                Encoding.UTF8.GetBytes(userName), Encoding.UTF8.GetBytes(password));
            return SrpInteger.ToHex(x.ToByteArrayUnsigned());
        }

        /// <summary>v = g^x mod N.</summary>
        public string DeriveVerifier(string privateKey) =>
            SrpInteger.ToHex(mParameters.Pad(mParameters.G.ModPow(SrpInteger.Number(privateKey), mParameters.N)));
    }

    public class SrpServer
    {
        private readonly SrpParameters mParameters;

        public SrpServer(SrpParameters parameters)
        {
            mParameters = parameters;
        }

        /// <summary>A random secret b and the public B = k*v + g^b mod N.</summary>
        public SrpEphemeral GenerateEphemeral(string verifier)
        {
            var p = mParameters;
            var b = Srp6Utilities.GeneratePrivateValue(p.Digest(), p.N, p.G, new SecureRandom());
            return new SrpEphemeral { Secret = SrpInteger.ToHex(b.ToByteArrayUnsigned()), Public = SrpInteger.ToHex(p.Pad(PublicValue(b, verifier))) };
        }

        /// <summary>
        /// Computes the session from the client's public value A and checks the client's proof M1;
        /// throws SecurityException when A is invalid or the proof does not match (a wrong password).
        /// </summary>
        public SrpSession DeriveSession(string serverSecretEphemeral, string clientPublicEphemeral, string salt, string userName, string verifier, string clientSessionProof)
        {
            var p = mParameters;
            var b = SrpInteger.Number(serverSecretEphemeral);
            var v = SrpInteger.Number(verifier);
            BigInteger a;
            try
            {
                a = Srp6Utilities.ValidatePublicValue(p.N, SrpInteger.Number(clientPublicEphemeral));
            }
            catch (CryptoException ex)
            {
                throw new SecurityException("The client's public ephemeral value is invalid.", ex);
            }
            var bPublic = PublicValue(b, verifier);
            var u = Srp6Utilities.CalculateU(p.Digest(), p.N, a, bPublic);
            var s = a.Multiply(v.ModPow(u, p.N)).ModPow(b, p.N);
            var key = p.Hash(p.Pad(s));

            var hashN = p.Hash(p.N.ToByteArrayUnsigned());
            var hashG = p.Hash(p.G.ToByteArrayUnsigned());
            for (int i = 0; i < hashN.Length; i++) hashN[i] ^= hashG[i];
            var expected = p.Hash(hashN, p.Hash(Encoding.UTF8.GetBytes(userName)), SrpInteger.Bytes(salt), p.Pad(a), p.Pad(bPublic), key);
            if (!Arrays.FixedTimeEquals(expected, SrpInteger.Bytes(clientSessionProof)))
                throw new SecurityException("Invalid client session proof.");

            return new SrpSession { Key = SrpInteger.ToHex(key), Proof = SrpInteger.ToHex(p.Hash(p.Pad(a), expected, key)) };
        }

        private BigInteger PublicValue(BigInteger b, string verifier)
        {
            var p = mParameters;
            return p.Multiplier.Multiply(SrpInteger.Number(verifier)).Add(p.G.ModPow(b, p.N)).Mod(p.N);
        }
    }
}
