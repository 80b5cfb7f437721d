namespace ZalraNor.Driver.Enums
{
	/// <summary>
	/// Provides values for HTTP protocol version.
	/// </summary>
	public enum HttpProtocolVersion
	{
		/// <summary>
		/// HTTP 1.1
		/// </summary>
		Http11,

		/// <summary>
		/// HTTP 1.0
		/// </summary>
		Event10
	}
}
