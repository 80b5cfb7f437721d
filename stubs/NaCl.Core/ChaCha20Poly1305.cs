/*
 * Stand-in for NaCl.Core's ChaCha20Poly1305 (the package is not served by the registry): the AEAD of RFC 8439
 * with a 32-byte key, a 12-byte nonce and a detached 16-byte tag, as the HomeKit bridge (053) calls it.
 * The cipher itself is BouncyCastle's.
 */
using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;

namespace NaCl.Core
{
    public class ChaCha20Poly1305
    {
        private const int TagSize = 16;
        private readonly byte[] mKey;

        public ChaCha20Poly1305(byte[] key)
        {
            if (key == null || key.Length != 32) throw new CryptographicException("The key must be 32 bytes.");
            mKey = (byte[])key.Clone();
        }

        /// <summary>Encrypts plaintext into ciphertext (same length) and writes the tag.</summary>
        public void Encrypt(byte[] nonce, byte[] plaintext, byte[] ciphertext, byte[] tag, byte[] associatedData = null)
        {
            var cipher = Create(true, nonce, associatedData);
            var output = new byte[cipher.GetOutputSize(plaintext.Length)];
            int length = cipher.ProcessBytes(plaintext, 0, plaintext.Length, output, 0);
            cipher.DoFinal(output, length);
            Buffer.BlockCopy(output, 0, ciphertext, 0, plaintext.Length);
            Buffer.BlockCopy(output, plaintext.Length, tag, 0, TagSize);
        }

        /// <summary>Checks the tag and decrypts ciphertext into plaintext; throws CryptographicException when the tag does not match.</summary>
        public void Decrypt(byte[] nonce, byte[] ciphertext, byte[] tag, byte[] plaintext, byte[] associatedData = null)
        {
            var cipher = Create(false, nonce, associatedData);
            var input = new byte[ciphertext.Length + TagSize];
            Buffer.BlockCopy(ciphertext, 0, input, 0, ciphertext.Length);
            Buffer.BlockCopy(tag, 0, input, ciphertext.Length, TagSize);
            var output = new byte[cipher.GetOutputSize(input.Length)];
            try
            {
                int length = cipher.ProcessBytes(input, 0, input.Length, output, 0);
                cipher.DoFinal(output, length);
            }
            catch (InvalidCipherTextException ex)
            {
                throw new CryptographicException("The authentication tag does not match.", ex);
            }
            Buffer.BlockCopy(output, 0, plaintext, 0, ciphertext.Length);
        }

        private Org.BouncyCastle.Crypto.Modes.ChaCha20Poly1305 Create(bool encrypt, byte[] nonce, byte[] associatedData)
        {
            if (nonce == null || nonce.Length != 12) throw new CryptographicException("The nonce must be 12 bytes.");
            var cipher = new Org.BouncyCastle.Crypto.Modes.ChaCha20Poly1305();
            cipher.Init(encrypt, new AeadParameters(new KeyParameter(mKey), TagSize * 8, nonce, associatedData));
            return cipher;
        }
    }
}
