/*
 * Update server connection states, from connected through unavailable server, corrupted downloads
 * and generic error; Unknown is zero and so is the default.
 */
namespace lanleLor.Base.Updates
{
	public enum ConnectionStatus
	{
		Unknown,
		Connected,
		InternetNotAvailable,
		ServerNotAvailable,
		ServerUriIncorrect,
		ConnectionAvailableButNotUpdate,
		DownloadedFilesCorrupted,
		UnknownConnectionError,
		Connecting
	}
}
