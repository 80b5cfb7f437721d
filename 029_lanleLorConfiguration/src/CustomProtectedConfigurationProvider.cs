namespace lanleLor.Configuration
{
    using System;
    using System.Collections.Specialized;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// The custom protected configuration provider.
    /// </summary>
    public class CustomProtectedConfigurationProvider : ProtectedConfigurationProvider
    {
        #region Constants

        private static readonly string KeyFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.dat");

        #endregion

        #region Fields

        private readonly TripleDESCryptoServiceProvider _des = new TripleDESCryptoServiceProvider();
        private string _name = "CustomProtectedConfigurationProvider";

        #endregion

        #region Public Properties

        public override string Name
        {
            get
            {
                return this._name;
            }
        }

        #endregion

        #region Public Methods and Operators

        public override void Initialize(string name, NameValueCollection config)
        {
            this._name = name;
            ReadKey(KeyFilePath);
        }

        #endregion

        /// <summary>
        /// The encrypt.
        /// </summary>
        /// <param name="node">
        /// The node.
        /// </param>
        /// <returns>
        /// The <see cref="XmlNode"/>.
        /// </returns>
        public override XmlNode Encrypt(XmlNode node)
        {
            // Encrypt the ouput of the Xml value of the node.
            var encryptedNode = this.EncryptString(node.OuterXml);

            // Load encrypted data into a new XmlDocument.
            var myXmlDoc = new XmlDocument { PreserveWhitespace = true };
            myXmlDoc.LoadXml("<EncryptedData>" + encryptedNode + "</EncryptedData>");

            // Return the encrypted node.
            return myXmlDoc.DocumentElement;
        }

        /// <summary>
        /// The decrypt.
        /// </summary>
        /// <param name="encryptedNode">
        /// The encrypted node.
        /// </param>
        /// <returns>
        /// The <see cref="XmlNode"/>.
        /// </returns>
        public override XmlNode Decrypt(XmlNode encryptedNode)
        {
            // Decrypt the node passed in.
            var decryptedNode = this.DecryptString(encryptedNode.InnerText);

            // Load decrypted Xml into a new XML document.
            var myXmlDoc = new XmlDocument { PreserveWhitespace = true };
            myXmlDoc.LoadXml(decryptedNode);

            // Return the decrypted node.
            return myXmlDoc.DocumentElement;
        }

        /// <summary>
        /// The encrypt string.
        /// </summary>
        /// <param name="encryptValue">
        /// The encrypt value.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string EncryptString(string encryptValue)
        {
            var valueBytes = Encoding.Unicode.GetBytes(encryptValue);
            var transform = _des.CreateEncryptor();

            // Create the encrypting streams and encrypt.
            using (var memoryStream = new MemoryStream())
            {
                var cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
                cryptoStream.Write(valueBytes, 0, valueBytes.Length);
                cryptoStream.FlushFinalBlock();
                var encryptedBytes = memoryStream.ToArray();
                cryptoStream.Close();

                return Convert.ToBase64String(encryptedBytes);
            }
        }

        /// <summary>
        /// The decrypt string.
        /// </summary>
        /// <param name="encryptedValue">
        /// The encrypted value.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string DecryptString(string encryptedValue)
        {
            var toDecrypt = Convert.FromBase64String(encryptedValue);
            var transform = _des.CreateDecryptor();

            using (var memoryStream = new MemoryStream())
            {
                var cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write);
                cryptoStream.Write(toDecrypt, 0, toDecrypt.Length);
                cryptoStream.FlushFinalBlock();
                var decryptedBytes = memoryStream.ToArray();
                cryptoStream.Close();

                return Encoding.Unicode.GetString(decryptedBytes);
            }
        }

        public static void CreateKey()
        {
            if (!File.Exists(KeyFilePath))
            {
                using (var des = new TripleDESCryptoServiceProvider())
                {
                    des.GenerateKey();
                    des.GenerateIV();

                    using (var outputFile = new StreamWriter(KeyFilePath, false))
                    {
                        outputFile.WriteLine(ByteToHex(des.Key));
                        outputFile.WriteLine(ByteToHex(des.IV));
                        outputFile.Close();
                    }
                }
            }
        }

        public void ReadKey(string filePath)
        {
            using (var theReader = new StreamReader(filePath))
            {
                var hexKey = theReader.ReadLine();
                var hexIv = theReader.ReadLine();

                _des.Key = HexToByte(hexKey);
                _des.IV = HexToByte(hexIv);    
            }
        }

        private static string ByteToHex(byte[] byteArray)
        {
            return byteArray.Aggregate("", (current, b) => current + b.ToString("X2"));
        }

        private static byte[] HexToByte(string hexString)
        {
            var returnBytes = new byte[hexString.Length / 2];

            for (var i = 0; i < returnBytes.Length; i++)
            {
                returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            }

            return returnBytes;
        }
    }
}
