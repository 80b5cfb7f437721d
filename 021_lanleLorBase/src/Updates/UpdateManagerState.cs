namespace lanleLor.Base.Updates
{
	/// <summary>
	///     State machine for update logic
	/// </summary>
	public enum UpdateManagerState
	{
		/// <summary>
		///     Update manager is created, but not yet initialized
		/// </summary>
		NotInitialized,

		UpToDate,

		/// <summary>
		///     A new version is available to update
		///     The user can start the update
		/// </summary>
		UpdateAvailable,

		/// <summary>
		///     UpdateAvailable -> Downloading [Start the download]
		///     The precedent download was interrupted -> Downloading [Restart the download]
		/// </summary>
		Downloading,

		/// <summary>
		///     Downloading -> Downloaded [The update has downloaded successfully]
		/// </summary>
		Downloaded,

		/// <summary>
		///     Downloaded-> Verifying[Start the checksum checking]
		/// </summary>
		Verifying,

		/// <summary>
		///     Verifying-> Preparing[Checksum verification is successful]
		/// </summary>
		Preparing,

		/// <summary>
		///     Preparing -> InstallAndRestart [The update has prepared successfully]
		///     The components update has finished and we send the question to the user to restart the application
		/// </summary>
		InstallAndRestart,

		/// <summary>
		///     The update internet server is momentarily out of reach, for example if proxy changed and no connection possible
		/// </summary>
		Offline,

		/// <summary>
		///     Internet connection permit to check the server for update but read operation fails
		///     we know the server is up because we managed to connect to it
		/// </summary>
		ConnectionAvailableButNoUpdateAtTheMoment,

		/// <summary>
		///     Error state for unexpected failures
		/// </summary>
		Error,
		Initial,
		Initialized,
		ConnectionFailed,
		DidNotFoundUpdatesOnServer,
		FoundUpdatesToDownload,
		Verifing,
		Extracting,
		Extracted
	}
}
