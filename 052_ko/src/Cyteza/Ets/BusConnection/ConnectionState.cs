/*
 * Connection states. Open is an alias for OpenOK, and Closed is zero, the default the base
 * connection starts in.
 */
namespace Cyteza.Ets.BusConnection
{
	public enum ConnectionState
	{
		OpenBroken = 2,
		OpenOK = 1,
		Open = OpenOK,
		Closed = 0
	}
}
