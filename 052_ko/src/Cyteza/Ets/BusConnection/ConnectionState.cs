namespace Cyteza.Ets.BusConnection
{
	public enum ConnectionState
	{
		OpenBroken = 2,
		OpenOK = 1,
		Closed = 0
	}
}
