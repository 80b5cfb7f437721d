/*
 * Encrypts and decrypts short strings with DES, using the key and IV set in the constructor, and
 * converts between text and Base64. Both methods catch every exception and return an empty string
 * instead. DES padding always yields at least one 8-byte block, so an empty result from
 * EncryptString can only mean failure. An empty result from DecryptString looks the same as an
 * empty plaintext.
 */
namespace lanleLor.Configuration
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;

    public class StringEncryptor
    {
        private readonly byte[] _iv = new byte[] { 0x10, 0x11, 0x12, 0x13, 0x14, 0x15, 0x16, 0x17 };     // 8 byte (64 bit)
        private readonly byte[] _key = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };    // 8 byte (64 bit)
        private readonly DES _des = DES.Create();

        public StringEncryptor()
        {
            _des.Key = _key;
            _des.IV = _iv;
        }

        public string EncryptString(string plainText)
        {
            try
            {
                // Each character is narrowed to one byte, so any character above 255 makes
                // Convert.ToByte throw OverflowException and the method returns empty. Because
                // there is one byte per character, plainText.Length equals bytes.Length in the
                // Write below.
                var bytes = plainText.ToCharArray().Select(Convert.ToByte).ToArray();

                var encryptor = _des.CreateEncryptor();

                using (var input = new MemoryStream())
                {
                    using (var cs = new CryptoStream(input, encryptor, CryptoStreamMode.Write))
                    {
                        cs.Write(bytes, 0, plainText.Length);
                        // FlushFinalBlock pads and writes the last block before the stream is
                        // read. A 5-character input therefore becomes one 8-byte block, which is
                        // 12 Base64 characters.
                        cs.FlushFinalBlock();
                        return Convert.ToBase64String(input.ToArray());
                    }
                }
            }
            catch (Exception)
            {
                // an exception here will be thrown when reading certain symbols! Ignore it and do NOT encrypt.
                return string.Empty;
            }
        }

        public string DecryptString(string cipherText)
        {
            try
            {
                var bytes = Convert.FromBase64String(cipherText);

                var encryptor = _des.CreateDecryptor();

                using (var input = new MemoryStream(bytes))
                {
                    using (var cs = new CryptoStream(input, encryptor, CryptoStreamMode.Read))
                    {
                        // Base64 text is always longer than the bytes it decodes to, for example
                        // 12 characters for 8 bytes, so a buffer sized by cipherText.Length has
                        // room for all the plaintext. Only the readBytes actually returned are
                        // copied and mapped back, one byte per character.
                        var buffer = new byte[cipherText.Length];
                        var readBytes = cs.Read(buffer, 0, cipherText.Length);

                        var tmpArray = new byte[readBytes];

                        Array.Copy(buffer, 0, tmpArray, 0, readBytes);

                        return new string(tmpArray.Select(Convert.ToChar).ToArray());
                    }
                }
            }
            catch (Exception)
            {
                // Do NOT decrypt when an exception occurs, the string is not encrypted.
                return string.Empty;
            }
        }
    }
}
