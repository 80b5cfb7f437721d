namespace Pellabex.Communication
{
	/// <summary>
	/// Represents session state before new session started. See page 381.
	/// </summary>
	public enum PreviousSessionState
	{
		NoSessionWasRunning = 0x00,
		SessionWasRunningWithReadAccess = 0x01,
		SessionWasRunningWithReadWriteAccess = 0x02
	}
}
