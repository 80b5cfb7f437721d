namespace Pellabex.Communication
{
	/// <summary>
	/// Startup Guide 6.1.6.3 Page 186
	/// </summary>
	public enum DebugInterfaceServiceIdentifier
	{
		ReadTraceLevel = 0x01,
		SetTraceLevel = 0x82,
		EmibInjection = 0x83
	}
}
