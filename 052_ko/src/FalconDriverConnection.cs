/*
 * Driver connection backed by the Falcon interop layer. It reports its driver Guid, parameters and
 * open mode, and builds connection objects for connected, connectionless, device and bus-monitor
 * use. State and GatewayAddress are read by querying rather than from the stored base fields. A
 * background thread that checks the gateway is started and stopped through a ManualResetEvent held
 * by the instance.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using EIBA.Interop.Falcon;
using Cyteza.Ets.BusConnection;
using log4net;

internal partial class FalconDriverConnection : DriverConnection
{
	private void Destroy()
	{
		this.FinalizeConnection();
	}

	private void FinalizeConnection()
	{
		// Explicit disposal also writes this line, because Destroy routes through this method.
		FalconDriverConnection.falconLog.InfoFormat("Finalizer for connection '{0}', Edi={1}, Params = '{2}'", this.displayName, this.ediId, this.parameters);
		this.Release();
	}

	private void StartCheckGatewayThread()
	{
		// Any running thread is stopped first, so each connection has only one gateway-check
		// thread.
		if (this.checkGatewayThread != null)
		{
			this.StopCheckGatewayThread();
		}
		this.stopCheckGateway = new System.Threading.ManualResetEvent(false);
		this.checkGatewayThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.CheckGatewayThreadProc));
		// A background thread does not keep the process alive.
		this.checkGatewayThread.IsBackground = true;
		this.checkGatewayThread.Start();
	}

	private void StopCheckGatewayThread()
	{
		if (this.checkGatewayThread != null)
		{
			this.stopCheckGateway.Set();
			// The event is disposed only after the thread exits within 1000 ms. On timeout it
			// stays allocated and referenced, while the thread field is cleared in both cases.
			if (!this.checkGatewayThread.Join(1000))
			{
				FalconDriverConnection.falconLog.Warn("CheckGatewayThread did not terminate within 1000 ms");
			}
			else
			{
				this.stopCheckGateway.Dispose();
				this.stopCheckGateway = null;
			}
			this.checkGatewayThread = null;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	private bool IsCheckGatewayThreadRunning()
	{
		// The field is read once into a local, so a concurrent Stop clearing it cannot cause a
		// null dereference between the two checks.
		System.Threading.Thread thread = this.checkGatewayThread;
		return thread != null && thread.IsAlive;
	}

	public override Guid DriverId
	{
		get
		{
			return this.ediId;
		}
	}

	public override bool IsDeviceMode
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return this.mode == FalconOpenMode.Device;
		}
	}

	public override string Parameters
	{
		get
		{
			return this.parameters;
		}
	}

	[HandleProcessCorruptedStateExceptions]
	protected override void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// Destroy reaches Release through FinalizeConnection, and base.DisposeCore calls Release
		// again, so Release runs twice per Dispose. The finally block makes sure the base step
		// runs even if Destroy throws.
		if (disposing)
		{
			try
			{
				this.Destroy();
			}
			finally
			{
				base.DisposeCore(true);
			}
		}
		else
		{
			try
			{
				this.FinalizeConnection();
			}
			finally
			{
				base.DisposeCore(false);
			}
		}
	}

	public override ConnectionObject CreateObject([MarshalAs(UnmanagedType.U1)] bool connected, int address, int timeout)
	{
		FalconOpenMode openMode = connected ? FalconOpenMode.Connected : FalconOpenMode.Connectionless;
		return this.CreateConnectionObject(openMode, address, timeout);
	}

	public override ConnectionObject CreateDeviceObject()
	{
		return this.CreateConnectionObject(FalconOpenMode.Device, -1, -1);
	}

	public override ConnectionObject CreateBusMonitorObject()
	{
		return this.CreateConnectionObject(FalconOpenMode.BusMonitor, -1, -1);
	}

	public override ConnectionState State
	{
		get
		{
			// Only the getter is overridden. The inherited protected setter still stores the value
			// and raises StateChanged, but reads come from QueryState.
			return this.QueryState(false);
		}
	}

	public override int GatewayAddress
	{
		get
		{
			return this.QueryGatewayAddress(false);
		}
	}

	private Guid ediId;

	private FalconOpenMode mode;

	private string parameters;

	private uint cookie1;

	private uint cookie2;

	private uint cookie3;

	private System.Threading.Thread checkGatewayThread;

	private System.Threading.ManualResetEvent stopCheckGateway;

	private uint cookie4;

	private static readonly ILog falconLog = LogManager.GetLogger("FalconConnection");
}
