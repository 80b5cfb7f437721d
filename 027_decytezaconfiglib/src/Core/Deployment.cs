using System;

namespace de.cyteza.config_lib.Core
{
	/// <summary>
	/// Where shall there used.
	/// </summary>
	[Serializable]
	[Flags]
	public enum Deployment : byte
	{
		/// <summary>
		/// Default : none.
		/// </summary>
		None = 0x00,

		/// <summary>
		/// For ala client only.
		/// </summary>
		Client = 0x01,

		/// <summary>
		/// For ala Config only.
		/// </summary>
		Config = 0x02,

		/// <summary>
		/// Only if required for both (client and config).
		/// </summary>
		ClientAndConfig = 0x03
	}
}
