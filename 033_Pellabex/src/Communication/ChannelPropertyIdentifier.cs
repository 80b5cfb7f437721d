namespace Pellabex.Communication
{
	/// <summary>
	/// Available property identifier for interface object channel. Startup Guide 6.1.5 Table 145
	/// </summary>
	public enum ChannelPropertyIdentifier
	{
		ChannelInfo = 0xd0,
		Parameters = 0xd1,
		InputDatapoints = 0xd2,
		OutputDatapoint = 0xd3,
		Scenes = 0xd4,
		Timers = 0xd5,
		Dependencies = 0xd6
	}
}
