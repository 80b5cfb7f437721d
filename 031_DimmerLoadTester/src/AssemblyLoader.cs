/*
 * Loads one specific SDK assembly from an encrypted ".dat" file whenever the runtime cannot
 * resolve it on its own. Init has to run first: it stores the RSA private key XML and registers
 * OnAssemblyResolve. The handler then finds the file with QueryFileLocation, decrypts it with
 * Decrypt, loads the bytes as an assembly and writes the public half of the key into a custom
 * attribute of that assembly. A single lock serializes all resolve calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Xml.Linq;

namespace DimmerLoadTester
{
    class AssemblyLoader
    {
        private static readonly object s_lockObject = new object();
        private const string s_manufacturerId = "M-006C";
        static string s_manufacturerPrivateRsaKey;

        /// <summary>
        /// Call this before the SDK is first referenced; each call adds the handler again.
        /// </summary>
        public static void Init(string manufacturerPrivateRsaKey)
        {
            s_manufacturerPrivateRsaKey = manufacturerPrivateRsaKey;
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
        }

        /// <summary>
        /// Returning null for any other name lets the runtime go on with its usual resolution.
        /// </summary>
        static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
            lock (s_lockObject)
            {
                var assemblyName = new AssemblyName(args.Name);
                //check for copy protection
                if (String.Compare(assemblyName.Name, "Cyteza.Falcon.ManufacturerSdk", StringComparison.InvariantCulture) == 0)
                {
                    var rsa = new RSACryptoServiceProvider();
                    rsa.FromXmlString(s_manufacturerPrivateRsaKey);
                    // Passing false to ToXmlString exports only the public parameters; the reparse
                    // with DisableFormatting produces a single-line string.
                    var rsaDotNetXml = XElement.Parse(rsa.ToXmlString(false)).ToString(SaveOptions.DisableFormatting);
                    var filename = QueryFileLocation(assemblyName.Name + ".dat");
                    var stream = Decrypt(s_manufacturerId, s_manufacturerPrivateRsaKey, filename);
                    var assembly = Assembly.Load(stream.ToArray());
                    var info = assembly.GetType("Cyteza.Falcon.ManufacturerSdk.SdkInfoAttribute");
                    // First throws if the loaded assembly lacks the attribute; the Value setter is
                    // bound at run time.
                    dynamic sdkInfoAttribute = assembly.GetCustomAttributes(info, false).First();
                    sdkInfoAttribute.Value = rsaDotNetXml;
                    return assembly;
                }
                return null;
            }
        }

        /// <summary>
        /// The second path is relative to the working directory; if no candidate exists, the bare
        /// name is returned and the later open fails.
        /// </summary>
        static String QueryFileLocation(string filename)
        {
            var current = AppDomain.CurrentDomain.BaseDirectory;
            var paths = new System.Collections.Generic.List<string> { current, "Falcon" };
            var fileInfo = paths
                .Select(path => new FileInfo(Path.Combine(path, filename)))
                .FirstOrDefault(info => info.Exists);
            return fileInfo != null ? fileInfo.FullName : filename;
        }

        static byte[] GetKey(byte[] encryptedKey, string privateKeyXml)
        {
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(privateKeyXml);
                // Passing true selects OAEP padding.
                var key = rsa.Decrypt(encryptedKey, true);
                return key;
            }
        }

        static byte[] Read(Stream stream, int length = -1)
        {
            // A length of -1 means the rest of the stream; a short single Read counts as an error.
            var l = length == -1 ? (int)(stream.Length - stream.Position) : length;
            var buffer = new byte[l];
            if (stream.Read(buffer, 0, buffer.Length) != buffer.Length)
            {
                throw new IOException("cannot read complete stream");
            }
            return buffer;
        }

        public static MemoryStream Decrypt(string manufacturerId, string privateKeyXml, string filename)
        {
            using (var fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                using (var aes = new AesCryptoServiceProvider())
                {
                    var guid = Read(fileStream, 16);//skip guid
                    aes.KeySize = 128;
                    var helper = Read(fileStream, 2);
                    // The two bytes are big-endian: 0x01, 0x00 gives 256.
                    var keylen = (helper[0] << 8 | helper[1]);
                    aes.Key = GetKey(Read(fileStream, keylen), privateKeyXml);
                    // MD5 yields 16 bytes, one AES block, so the IV is fixed per manufacturer id.
                    aes.IV = MD5.Create().ComputeHash(System.Text.Encoding.ASCII.GetBytes(manufacturerId));
                    var encryptedData = Read(fileStream);
                    using (var decryptor = aes.CreateDecryptor(aes.Key, aes.IV))
                    {
                        // Decryption uses the default mode and padding, and a wrong key throws
                        // here.
                        var decryptedData = decryptor.TransformFinalBlock(encryptedData, 0, encryptedData.Length);
                        return new MemoryStream(decryptedData);
                    }
                }
            }
        }
    }
}
