namespace lanleLor.Base.Interfaces.Communication
{
	public enum ExecutionResult
	{
		/// <summary>
		///     The execution was not tried at all.
		/// </summary>
		NotExecuted,
		NotStarted,
		None,
		Undefined,
		Valid,

		/// <summary>
		///     The execution was not successful and cannot be repeated.
		/// </summary>
		Unknown,

		/// <summary>
		///     The execution was successful.
		/// </summary>
		Success,

		/// <summary>
		///     The execution was not successful, the execution process can be safely repeated.
		/// </summary>
		RepeatRequired,

		/// <summary>
		///     The execution was cancelled by the user.
		/// </summary>
		Cancelled,

		/// <summary>
		///     The execution was not successful due to internal error in communication with Bus.
		/// </summary>
		Error,

		/// <summary>
		///     Communication timeout. Device did not response on sent command in specified timeout.
		/// </summary>
		Timeout
	}
}
