namespace ZalraNor.Driver.Enums
{
	/// <summary>
	/// Members take values 0 to 7 in the order declared, so inserting a member shifts the numbers
	/// of the ones after it.
	/// </summary>
	public enum ErrorCode
	{
		/// <summary>
		/// Not available.
		/// </summary>
		NotAvailable,

		/// <summary>
		/// Unknown error.
		/// </summary>
		Unknown,

		/// <summary>
		/// Pair setup or pair verification failed.
		/// </summary>
		Authentication,

		/// <summary>
		/// Client must looked before attempting again.
		/// </summary>
		Backoff,

		/// <summary>
		/// Maximum number of peered controllers reached.
		/// </summary>
		MaxPeers,

		/// <summary>
		/// Maximum attempts reached.
		/// </summary>
		MaxTries,

		/// <summary>
		/// Unable to authenticate at moment.
		/// </summary>
		Unavailable,

		/// <summary>
		/// Busy cannot accept request at moment.
		/// </summary>
		Busy
	}
}
