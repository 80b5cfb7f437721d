namespace Pellabex.Communication.Services.Events
{
	/// <summary>
	/// Value of parameter which has changed from/to description for given channel.
	/// </summary>
	/// <typeparam name="T">Type of value</typeparam>
	public interface IChannelValue<T>
	{
		ushort ChannelIndex { get; }

		T Value { get; }
	}
}
