namespace ZalraNor.Driver.Enums
{
	/// <summary>
	/// Value set for HTTP status codes.
	/// </summary>
	public enum HttpStatusCode
	{
		/// <summary>
		/// OK, 200.
		/// </summary>
		OK200,

		/// <summary>
		/// Multi-status, 207
		/// </summary>
		MultiStatus207,

		/// <summary>
		/// Forbidden, 403.
		/// </summary>
		Forbidden403,

		/// <summary>
		/// No content, 204.
		/// </summary>
		NoContent204
	}
}
