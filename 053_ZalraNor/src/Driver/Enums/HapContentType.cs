namespace ZalraNor.Driver.Enums
{
	/// <summary>
	/// Provides values for HAP content to be sent via HTTP.
	/// </summary>
	public enum HapContentType
	{
		/// <summary>
		/// Pairing type (TLV8).
		/// </summary>
		PairingTlv8,

		/// <summary>
		/// HomeKit JSON content.
		/// </summary>
		HapJson
	}
}
