/*
 * Connection that overrides nothing. Every factory returns null, DriverId is Guid.Empty, and it
 * starts Closed.
 */
using Cyteza.Ets.BusConnection;

internal class NullDriverConnection : DriverConnection
{
	public NullDriverConnection()
	{
	}
}
