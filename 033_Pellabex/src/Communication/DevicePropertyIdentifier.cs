namespace Pellabex.Communication
{
	/// <summary>
	/// Available property identifier for interface object device. BSG 6.1.5 Table 143
	/// </summary>
	public enum DevicePropertyIdentifier
	{
		DeviceInfo = 0xd0,
		Parameter = 0xd1,
		InputDataPoints = 0xda,
		KeyValuePairs = 0xdb,
		RFInfo = 0xdc,
		OutputDataPoints = 0xdf,
		InOutputDataPoints = 0xe0,
		States = 0xe3,
		FirmwareUpdate = 0xf0,
		DebugInterface = 0xf2,
	}
}
