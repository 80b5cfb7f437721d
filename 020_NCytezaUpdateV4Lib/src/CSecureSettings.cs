using System.Net;
using System.Security;

namespace NCytezaUpdateV4Lib
{
	///__________________________________________________________________________________________________
	/// <summary>
	/// CYTEZA Settings for Routing and Tunneling and Security
	/// </summary>
	public class CSecureSettings
	{
		public CSecureSettings(string zCytezaKeys, string zPassword)
		{
			if (!System.IO.File.Exists(zCytezaKeys))
			{
				throw new System.IO.FileNotFoundException();
			}

			mzKeyringFile = zCytezaKeys;
			mzKeyringFilePassword = new NetworkCredential("", zPassword).SecurePassword;

		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="zKeyringFile">Keyring file from ETS 5</param>
		/// <param name="zKeyringFilePassword">The password from the Keyring file</param>
		public CSecureSettings(string zKeyringFile, SecureString zKeyringFilePassword)
		{
			mzKeyringFile = zKeyringFile;
			mzKeyringFilePassword = zKeyringFilePassword;
		}

		/// <summary>
		/// The keyring file where the multicast key and keys are stored. This file has a password also
		/// </summary>
		public string mzKeyringFile { get; set; }

		/// <summary>
		/// The password for the keyring file
		/// </summary>
		public SecureString mzKeyringFilePassword { get; set; }

	}
}
