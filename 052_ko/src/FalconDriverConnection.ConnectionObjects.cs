/*
 * The rest of FalconDriverConnection (its native half is not in the first commit): opens
 * connection objects through the driver, asks them for the connection state and the gateway
 * address, and watches both on the check-gateway thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EIBA.Interop.Falcon;
using Cyteza.Ets.BusConnection;

internal partial class FalconDriverConnection
{
	private readonly List<ConnectionObject> connectionObjects = new List<ConnectionObject>();

	public FalconDriverConnection(string connectionString)
	{
		string parameters = null;
		if (!DriverConnection.TryParseConnectionString(connectionString, ref this.ediId, ref parameters))
		{
			throw new ArgumentException("Invalid connection string: " + connectionString);
		}
		this.parameters = parameters;
		this.displayName = connectionString;
	}

	private ConnectionObject CreateConnectionObject(FalconOpenMode openMode, int address, int timeout)
	{
		FalconDriverConnection.falconLog.InfoFormat("Open {0} object on '{1}'", openMode, this.displayName);
		ConnectionObject connectionObject = new ConnectionObjectClass(this.ediId, this.parameters, openMode, address, timeout);
		lock (this.connectionObjects)
		{
			this.connectionObjects.Add(connectionObject);
		}
		this.mode = openMode;
		this.QueryState(true);
		if (!this.IsCheckGatewayThreadRunning())
		{
			this.StartCheckGatewayThread();
		}
		return connectionObject;
	}

	private ConnectionState QueryState(bool raise)
	{
		ConnectionState connectionState;
		lock (this.connectionObjects)
		{
			connectionState = this.connectionObjects.Any(o => o.IsOpen) ? ConnectionState.OpenOK : ConnectionState.Closed;
		}
		if (raise)
		{
			base.State = connectionState;
		}
		return connectionState;
	}

	private int QueryGatewayAddress(bool raise)
	{
		int address;
		lock (this.connectionObjects)
		{
			address = this.connectionObjects.Where(o => o.IsOpen).Select(o => o.GatewayAddress).DefaultIfEmpty(-1).Max();
		}
		if (raise)
		{
			base.GatewayAddress = address;
		}
		return address;
	}

	private void CheckGatewayThreadProc()
	{
		while (!this.stopCheckGateway.WaitOne(1000))
		{
			this.QueryState(true);
			this.QueryGatewayAddress(true);
		}
	}

	protected override void Release()
	{
		this.StopCheckGatewayThread();
		lock (this.connectionObjects)
		{
			foreach (ConnectionObject connectionObject in this.connectionObjects)
			{
				connectionObject.Close();
			}
			this.connectionObjects.Clear();
		}
		base.Release();
	}
}
