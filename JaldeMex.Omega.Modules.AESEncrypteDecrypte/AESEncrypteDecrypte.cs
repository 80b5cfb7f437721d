/*
 * Encrypts and decrypts the text that the settings, preferences, user profile and catalog files
 * keep on disk, with AES under a key derived from a password. The result is Base64 text holding a
 * random salt, a random IV and the cipher text, so the same text encrypts differently each time.
 * Decrypting text that was not made here, or with another password, throws.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace JaldeMex.Omega.Modules.AESEncrypteDecrypte
{
    public static class AESEncrypteDecrypte
    {
        private const int SaltSize = 16;
        private const int IvSize = 16;
        private const int KeySize = 32;
        private const int Iterations = 10000;

        /// <summary>
        /// Encrypts the text with a key derived from the password and returns it as Base64.
        /// </summary>
        public static string EncrypteStringWithPassword(string text, string password)
        {
            if (text == null) throw new ArgumentNullException(nameof(text));
            if (password == null) throw new ArgumentNullException(nameof(password));

            byte[] salt = RandomBytes(SaltSize);
            byte[] iv = RandomBytes(IvSize);
            using (Aes aes = CreateAes(password, salt, iv))
            using (MemoryStream output = new MemoryStream())
            {
                output.Write(salt, 0, salt.Length);
                output.Write(iv, 0, iv.Length);
                using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] plain = Encoding.UTF8.GetBytes(text);
                    crypto.Write(plain, 0, plain.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }

        /// <summary>
        /// Decrypts Base64 text made by EncrypteStringWithPassword with the same password.
        /// Surrounding white space (such as a line break left by WriteLine) is ignored.
        /// </summary>
        public static string DecrypteStringWithPassword(string text, string password)
        {
            if (text == null) throw new ArgumentNullException(nameof(text));
            if (password == null) throw new ArgumentNullException(nameof(password));

            byte[] data = Convert.FromBase64String(text.Trim());
            if (data.Length <= SaltSize + IvSize)
            {
                throw new CryptographicException("The encrypted text is too short.");
            }
            byte[] salt = new byte[SaltSize];
            byte[] iv = new byte[IvSize];
            Buffer.BlockCopy(data, 0, salt, 0, SaltSize);
            Buffer.BlockCopy(data, SaltSize, iv, 0, IvSize);
            using (Aes aes = CreateAes(password, salt, iv))
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                byte[] plain = decryptor.TransformFinalBlock(data, SaltSize + IvSize, data.Length - SaltSize - IvSize);
                return new UTF8Encoding(false, true).GetString(plain);
            }
        }

        private static Aes CreateAes(string password, byte[] salt, byte[] iv)
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(password, salt, Iterations))
            {
                aes.Key = derive.GetBytes(KeySize);
            }
            aes.IV = iv;
            return aes;
        }

        private static byte[] RandomBytes(int size)
        {
            byte[] bytes = new byte[size];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            return bytes;
        }
    }
}
