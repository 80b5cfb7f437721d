namespace Pellabex.Communication
{
	/// <summary>
	/// Returns session state. See page 382.
	/// </summary>
	public enum SessionInfo
	{
		NoSessionIsRunning = 0x00,
		SessionIsRunningWithReadAccess = 0x01,
		SessionIsRunningWithReadWriteAccess = 0x02
	}
}
