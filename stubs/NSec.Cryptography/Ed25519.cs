/*
 * Stand-in for NSec.Cryptography (served for modern .NET only, not for net48): Ed25519 keys and signatures
 * (RFC 8032) with the members the HomeKit bridge (053) calls. A private key blob (NSecPrivateKey) here is
 * the key's 32-byte seed; a public key blob (RawPublicKey) is the 32-byte key. A key created without
 * AllowPlaintextExport can't be exported. The curve arithmetic is BouncyCastle's.
 */
using System;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Security;

namespace NSec.Cryptography
{
    public enum KeyBlobFormat
    {
        RawPublicKey,
        NSecPrivateKey,
    }

    [Flags]
    public enum KeyExportPolicies
    {
        None = 0,
        AllowPlaintextExport = 1,
    }

    public struct KeyCreationParameters
    {
        public KeyExportPolicies ExportPolicy { get; set; }
    }

    public class SignatureAlgorithm
    {
        private SignatureAlgorithm()
        {
        }

        public static SignatureAlgorithm Ed25519 { get; } = new SignatureAlgorithm();

        public byte[] Sign(Key key, byte[] data)
        {
            var signer = new Ed25519Signer();
            signer.Init(true, key.PrivateKey);
            signer.BlockUpdate(data, 0, data.Length);
            return signer.GenerateSignature();
        }

        public bool Verify(PublicKey publicKey, byte[] data, byte[] signature)
        {
            var verifier = new Ed25519Signer();
            verifier.Init(false, publicKey.Parameters);
            verifier.BlockUpdate(data, 0, data.Length);
            return verifier.VerifySignature(signature);
        }
    }

    public class PublicKey
    {
        internal PublicKey(Ed25519PublicKeyParameters parameters)
        {
            Parameters = parameters;
        }

        internal Ed25519PublicKeyParameters Parameters { get; }

        public static PublicKey Import(SignatureAlgorithm algorithm, byte[] blob, KeyBlobFormat format)
        {
            if (format != KeyBlobFormat.RawPublicKey || blob.Length != Ed25519PublicKeyParameters.KeySize)
                throw new FormatException("The blob is no raw Ed25519 public key.");
            return new PublicKey(new Ed25519PublicKeyParameters(blob, 0));
        }

        public byte[] Export(KeyBlobFormat format) => Parameters.GetEncoded();
    }

    public sealed class Key : IDisposable
    {
        private readonly KeyExportPolicies mExportPolicy;

        private Key(Ed25519PrivateKeyParameters privateKey, KeyExportPolicies exportPolicy)
        {
            PrivateKey = privateKey;
            mExportPolicy = exportPolicy;
            PublicKey = new PublicKey(privateKey.GeneratePublicKey());
        }

        internal Ed25519PrivateKeyParameters PrivateKey { get; private set; }

        public PublicKey PublicKey { get; }

        public static Key Create(SignatureAlgorithm algorithm, KeyCreationParameters creationParameters = default) =>
            new Key(new Ed25519PrivateKeyParameters(new SecureRandom()), creationParameters.ExportPolicy);

        public static Key Import(SignatureAlgorithm algorithm, byte[] blob, KeyBlobFormat format, KeyCreationParameters creationParameters = default)
        {
            if (format != KeyBlobFormat.NSecPrivateKey || blob.Length != Ed25519PrivateKeyParameters.KeySize)
                throw new FormatException("The blob is no Ed25519 private key.");
            return new Key(new Ed25519PrivateKeyParameters(blob, 0), creationParameters.ExportPolicy);
        }

        public byte[] Export(KeyBlobFormat format)
        {
            if (format == KeyBlobFormat.RawPublicKey) return PublicKey.Export(format);
            if ((mExportPolicy & KeyExportPolicies.AllowPlaintextExport) == 0)
                throw new InvalidOperationException("The key does not allow its private part to be exported.");
            return PrivateKey.GetEncoded();
        }

        public void Dispose() => PrivateKey = null;
    }
}
