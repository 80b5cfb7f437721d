/*
 * Stand-in for Rebex's Curve25519 (a paid library): an X25519 key pair made at construction, its public key,
 * and the shared secret with another party's public key (RFC 7748), as the HomeKit bridge (053) calls them.
 * The curve arithmetic is BouncyCastle's.
 */
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace Rebex.Security.Cryptography
{
    public class Curve25519
    {
        private readonly X25519PrivateKeyParameters mPrivateKey = new X25519PrivateKeyParameters(new SecureRandom());

        public byte[] GetPublicKey() => mPrivateKey.GeneratePublicKey().GetEncoded();

        public byte[] GetSharedSecret(byte[] otherPublicKey)
        {
            var secret = new byte[X25519PrivateKeyParameters.SecretSize];
            mPrivateKey.GenerateSecret(new X25519PublicKeyParameters(otherPublicKey, 0), secret, 0);
            return secret;
        }
    }
}
