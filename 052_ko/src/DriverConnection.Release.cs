/*
 * The rest of DriverConnection (its native half is not in the first commit): releasing a
 * connection closes it.
 */
using Cyteza.Ets.BusConnection;

public partial class DriverConnection
{
	protected virtual void Release()
	{
		this.State = ConnectionState.Closed;
		this.GatewayAddress = -1;
	}
}
