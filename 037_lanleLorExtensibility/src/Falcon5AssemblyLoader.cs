/*
 * Loads an SDK assembly that ships as an encrypted .dat file instead of a DLL. Load reads an RSA
 * private key from settings and locates the file. Decrypt then unwraps an AES key with that RSA
 * key and deciphers the rest of the file into assembly bytes. After loading, the normalized
 * public-key XML is written into the SDK info attribute's Value by late binding.
 */
using lanleLor.Configuration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace lanleLor.Extensibility
{
	/// <summary>
	/// Loads the Falcon5 Sdk at runtime.
	/// </summary>
	public class Falcon5AssemblyLoader
	{
		private readonly ISettingsManager _settingsManager;

		public Falcon5AssemblyLoader(ISettingsManager settingsManager)
		{
			_settingsManager = settingsManager;
		}

		public const string Falcon5AssemblyName = "Cyteza.Falcon.ManufacturerSdk";

		private const string s_manufacturerId = "M-0002";
		public Assembly Load(AssemblyName requestedAssembly)
		{
			string privateKey = GetPrivateKey();
			var csp = new RSACryptoServiceProvider();
			csp.FromXmlString(privateKey);
			// Exporting without private parameters and re-serializing with DisableFormatting
			// yields one-line public-key XML.
			string normalizedPublicKey = XElement.Parse(csp.ToXmlString(false)).ToString(SaveOptions.DisableFormatting);
			string falcon5SdkLocation = QueryFileLocation(requestedAssembly.Name + ".dat");
			Assembly result = Assembly.Load(Decrypt(s_manufacturerId, privateKey, falcon5SdkLocation).ToArray());
			Type sdkInfoType = result.GetType("Cyteza.Falcon.ManufacturerSdk.SdkInfoAttribute");
			object sdkInfo = result.GetCustomAttributes(sdkInfoType, false).First();
			dynamic dyn = sdkInfo;
			dyn.Value = normalizedPublicKey;
			return result;
		}

		private string GetPrivateKey()
		{
			// The setting holds Base64 text of ASCII key XML.
			string privateKey = _settingsManager.GetValue<string>("FPK", true);

			return Encoding.ASCII.GetString(Convert.FromBase64String(privateKey));
		}

		private static string QueryFileLocation(string filename)
		{
			string current = AppDomain.CurrentDomain.BaseDirectory;
			IEnumerable<FileInfo> fileinfos = new List<string> { current, Path.Combine(current, "Falcon") }.Select(path => new FileInfo(Path.Combine(path, filename)));
			FileInfo fileInfo = fileinfos.FirstOrDefault(info => info.Exists);

			// Falls back to the bare name, which FileStream resolves against the current working
			// directory.
			return fileInfo != null ? fileInfo.FullName : filename;
		}

		private static byte[] Read(Stream stream, int length = -1)
		{
			// A length of -1 means the rest of the stream. A short read throws, since one Read
			// call may return fewer bytes than requested.
			var result = new byte[length == -1 ? stream.Length - stream.Position : length];
			if (stream.Read(result, 0, result.Length) != result.Length)
			{
				throw new IOException("cannot read complete stream");
			}

			return result;
		}

		private static byte[] GetKey(byte[] encryptedKey, string privateKeyXml)
		{
			using (var csp = new RSACryptoServiceProvider())
			{
				csp.FromXmlString(privateKeyXml);
				// true selects OAEP padding.
				return csp.Decrypt(encryptedKey, true);
			}
		}

		private static MemoryStream Decrypt(string manufacturerId, string privateKeyXml, string filename)
		{
			using (var inputStream = new FileStream(filename, FileMode.Open, FileAccess.Read))
			{
				using (var aes = new AesCryptoServiceProvider())
				{
					// Skip 16 Bytes of .dat File since they only contain a verification hash
					Read(inputStream, 16);

					// First decrypt AES Key
					aes.KeySize = 128;
					byte[] keyLength = Read(inputStream, 2);
					// Big-endian 16-bit length: bytes 0x01 0x00 give 256 bytes of encrypted key.
					int encryptedKeyLength = keyLength[0] << 8 | keyLength[1];
					aes.Key = GetKey(Read(inputStream, encryptedKeyLength), privateKeyXml);

					// Now initialize AES
					aes.IV = MD5.Create().ComputeHash(Encoding.ASCII.GetBytes(manufacturerId));

					// Decrypt file
					byte[] cipheredMessage = Read(inputStream);
					// The IV is the 16-byte MD5 digest, one AES block long. With the default CBC
					// mode and PKCS7 padding, the whole remainder is decrypted in one call.
					var result = new MemoryStream(aes.CreateDecryptor(aes.Key, aes.IV).TransformFinalBlock(cipheredMessage, 0, cipheredMessage.Length));
					return result;
				}
			}
		}
	}
}
