/*
 * Base type for bus driver connections. Static helpers build and parse "driver:{guid},params"
 * strings and turn a string into a connection. A static Current slot tracks the active connection
 * and raises CurrentChanged when it changes. Each instance tracks State and GatewayAddress, and
 * logs and raises an event only when a new value differs from the old one. The Create*Object
 * methods, DriverId, Parameters and IsDeviceMode return empty defaults here and are overridden by
 * derived connections. HResultToString turns HRESULTs into names for messages.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using EIBA.Interop.Falcon;
using Cyteza.Ets.BusConnection;
using log4net;

public partial class DriverConnection : IDisposable
{
	public static DriverConnection Current
	{
		get
		{
			return DriverConnection.current;
		}
		set
		{
			// Comparison is by reference, so assigning the same instance again raises nothing. The
			// event uses a null sender because the property is static.
			if (value != DriverConnection.current)
			{
				DriverConnection.current = value;
				DriverConnection.RaiseCurrentChanged(null, EventArgs.Empty);
			}
		}
	}

	public static event EventHandler<EventArgs> CurrentChanged
	{
		// Synchronized on a static accessor locks the type, so concurrent add and remove calls
		// cannot lose a handler while the delegate is recombined.
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			DriverConnection.currentChangedHandler = (EventHandler<EventArgs>)Delegate.Combine(DriverConnection.currentChangedHandler, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			DriverConnection.currentChangedHandler = (EventHandler<EventArgs>)Delegate.Remove(DriverConnection.currentChangedHandler, value);
		}
	}

	public static string BuildConnectionString(Guid driverId, string parameters)
	{
		string text;
		// A null parameters value becomes empty, so the result always contains a comma.
		// BuildConnectionString(id, null) gives "driver:{...}," and parsing that back returns
		// parameters "" rather than null.
		if (parameters != null)
		{
			text = parameters;
		}
		else
		{
			text = string.Empty;
		}
		// Format "B" writes the Guid in braces with hyphens, a form Guid.TryParse accepts when the
		// string is parsed back.
		return string.Format("driver:{0},{1}", driverId.ToString("B"), text);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public static bool TryParseConnectionString(string connectionString, ref Guid driverId, ref string parameters)
	{
		bool parsed;
		if (connectionString == null)
		{
			parsed = false;
		}
		else
		{
			if (!connectionString.StartsWith("driver:"))
			{
				parsed = false;
			}
			else
			{
				// The Guid text is whatever lies between the 7-character "driver:" prefix and the
				// first comma. Everything after that comma, including further commas, becomes
				// parameters: "driver:{guid},a,b" gives "a,b".
				int commaIndex = connectionString.IndexOf(',');
				string driverIdText;
				// The prefix holds no comma, so any comma found is at index 7 or later. For
				// "driver:,x" the Guid text is empty and parsing fails.
				if (commaIndex > 0)
				{
					driverIdText = connectionString.Substring(7, commaIndex - 7);
					parameters = connectionString.Substring(commaIndex + 1);
				}
				else
				{
					driverIdText = connectionString.Substring(7);
					// parameters is overwritten whenever the prefix matches, even when the Guid
					// then fails to parse. Check the return value before using it.
					parameters = null;
				}
				parsed = Guid.TryParse(driverIdText, out driverId);
			}
		}
		return parsed;
	}

	public static DriverConnection FromConnectionString(string connectionString)
	{
		DriverConnection connection;
		// Any non-null string yields a FalconDriverConnection. The text is not parsed or checked
		// here; only null is rejected.
		if (connectionString == null)
		{
			connection = null;
		}
		else
		{
			connection = new FalconDriverConnection(connectionString);
		}
		return connection;
	}

	public static DriverConnection CreateNullConnection()
	{
		return new NullDriverConnection();
	}

	/// <summary>
	/// The base factories return null. Callers holding a connection that does not override them,
	/// such as NullDriverConnection, must handle null.
	/// </summary>
	public virtual ConnectionObject CreateEmptyObject()
	{
		return null;
	}

	public virtual ConnectionObject CreateObject([MarshalAs(UnmanagedType.U1)] bool connected, int address, int timeout)
	{
		return null;
	}

	public virtual ConnectionObject CreateDeviceObject()
	{
		return null;
	}

	public virtual ConnectionObject CreateBusMonitorObject()
	{
		return null;
	}

	public static string HResultToString(int hresult)
	{
		// Standard and fixed-value codes are matched first. Every other value falls through to the
		// offset switch below.
		switch (hresult)
		{
		case 0:
			return "S_OK";
		case 1:
			return "S_FALSE";
		case -2147467263:
			return "E_NOTIMPL";
		case -2147467262:
			return "E_NOINTERFACE";
		case -2147467260:
			return "E_ABORT";
		case -2147467259:
			return "E_FAIL";
		case -2147418113:
			return "E_UNEXPECTED";
		case -2147221164:
			return "REGDB_E_CLASSNOTREG";
		case -2147024882:
			return "E_OUTOFMEMORY";
		case -2147024809:
			return "E_INVALIDARG";
		case -1073468927:
			return "FALCON_E_UNKNOWN";
		}
		// Adding 1073468926 maps the remaining Falcon codes onto small case numbers: -1073468926
		// becomes 0 (FALCON_E_PING) and -1073468925 becomes 1. Offsets that have no case, such as
		// 7 or 16, fall through.
		switch (hresult + 1073468926)
		{
		case 0:
			return "FALCON_E_PING";
		case 1:
			return "FALCON_E_PHYSADDRREAD";
		case 2:
			return "FALCON_E_PHYSADDRWRITE";
		case 3:
			return "FALCON_E_MULTIDEVPRGMODE";
		case 4:
			return "FALCON_E_ADDRESSUSED";
		case 5:
			return "FALCON_E_DOMAINADDRREAD";
		case 6:
			return "FALCON_E_DOMAINADDRWRITE";
		case 8:
			return "FALCON_E_DOMAINADDRSELREAD";
		case 9:
			return "FALCON_E_DEVICE_NOT_EXIST";
		case 10:
			return "FALCON_E_DEV_AUTHENTICATION";
		case 11:
			return "FALCON_E_DEV_MASKREAD";
		case 12:
			return "FALCON_E_DEV_MEM_ACC_DENIED";
		case 13:
			return "FALCON_E_DEV_CONF_TIMEOUT";
		case 14:
			return "FALCON_E_NOCONNECTION";
		case 15:
			return "FALCON_E_CON_CLOSED";
		case 18:
			return "FALCON_E_CON_MODE_INVALID";
		case 19:
			return "FALCON_E_GROUP_TIMEOUT";
		case 20:
			return "FALCON_E_GROUP_WAITFAILED";
		case 21:
			return "FALCON_E_EDI_WRITEERROR";
		case 22:
			return "FALCON_E_ADVISE_FAILED";
		case 23:
			return "FALCON_E_DEV_INDADDR";
		case 24:
			return "FALCON_E_DEV_DOMADDR";
		case 25:
			return "FALCON_E_VERIFY";
		case 26:
			return "FALCON_E_INVALID_SAP_TABLE";
		case 27:
			return "FALCON_E_DEVICEALREADYINUSE";
		case 28:
			return "FALCON_E_DEMOMODE";
		case 29:
			return "FALCON_E_SENDFAILED";
		case 30:
			return "FALCON_E_NORESPONSE";
		case 31:
			return "FALCON_E_USERMESSAGEINDEX";
		case 32:
			return "FALCON_E_ADCREADRESPONSE";
		case 33:
			return "FALCON_E_ADC_CHANNEL";
		case 34:
			return "FALCON_E_ADC_READCOUNT";
		case 35:
			return "FALCON_E_ASYNCSCANRUNNING";
		case 36:
			return "FALCON_E_OPENDRIVER";
		case 37:
			return "FALCON_E_EDIINIT";
		case 38:
			return "FALCON_E_INVALIDOPENPARAMS";
		case 39:
			return "FALCON_E_BADINDEX";
		case 46:
			return "FALCON_E_NODEVPRGMODE";
		case 47:
			return "FALCON_E_LOCALGATEWAYINIT";
		case 48:
			return "FALCON_E_CANCELED";
		case 49:
			return "FALCON_E_LICKEY_ALREADYINUSE";
		case 50:
			return "FALCON_E_RECONNECT_FAILED";
		case 51:
			return "FALCON_E_INVALIDROUTINGCOUNTER";
		case 52:
			return "FALCON_E_INVALIDPRIORITY";
		case 53:
			return "FALCON_E_DOMAINADDRWRITE_VERIFY";
		case 54:
			return "FALCON_E_PHYSADDRWRITE_VERIFY";
		case 55:
			return "FALCON_E_INVALID_PROPDATATYPE";
		case 56:
			return "FALCON_E_DEVICE_RESET";
		case 57:
			return "FALCON_E_UNIQUENAME_VIOLATION";
		case 58:
			return "FALCON_E_OBJECT_ALREADY_IN_USE";
		case 59:
			return "FALCON_E_ADDRESSUSED_BY_LOCAL_GATEWAY";
		case 60:
			return "FALCON_E_CONNECT";
		case 61:
			return "FALCON_E_DEVICERESET_VERIFY";
		case 62:
			return "FALCON_E_PROPDATA_BYTECOUNT";
		case 63:
			return "FALCON_E_OPEN_IN_DIFFERENT_LAYER";
		case 64:
			return "FALCON_E_ONLYDRIVERMODECON";
		case 65:
			return "FALCON_E_READLOCALINDADDR";
		case 66:
			return "FALCON_E_INTERNALCONNECTIONALREADYOPEN";
		case 67:
			return "FALCON_E_DRIVERNOTOPEN";
		case 68:
			return "FALCON_E_TLALREADYOPEN";
		case 69:
			return "FALCON_E_USB_DEVICE_NOT_FOUND";
		case 70:
			return "FALCON_E_DEVICE_DISCONNECTED";
		case 71:
			return "FALCON_E_INVALIDGROUPADDRESS";
		case 72:
			return "FALCON_E_SERIAL_EDI_MORE_THAN_ONE";
		case 73:
			return "FALCON_E_BUSMONMODE_NOT_SUPPORTED_BY_EDI";
		case 74:
			return "FALCON_E_HOST_NOT_FOUND";
		case 75:
			return "FALCON_E_OPEN_USB_DRIVER";
		case 76:
			return "FALCON_E_VERIFY_MODE";
		case 77:
			return "FALCON_E_MAX_CONNECTIONS_REACHED";
		case 78:
			return "FALCON_E_REQUESTEDLAYER_NOT_SUPPORTED_BY_EDI";
		}
		// Unmatched codes print as eight hex digits in brackets: 5 gives "[00000005]" and -1 gives
		// "[FFFFFFFF]".
		return string.Format("[{0:X8}]", hresult);
	}

	public Dictionary<object, object> Tags
	{
		get
		{
			// The dictionary is created on first read, so the getter never returns null.
			if (this.tags == null)
			{
				this.tags = new Dictionary<object, object>();
			}
			return this.tags;
		}
	}

	protected DriverConnection()
	{
		// Starts Closed with gateway address -1. The fields are set directly, so no log line or
		// change event fires here.
		this.state = ConnectionState.Closed;
		this.gatewayAddress = -1;
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void DisposeCore([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// Both paths end in Release. Dispose then also suppresses finalization.
		if (disposing)
		{
			this.Release();
		}
		else
		{
			this.FinalizeConnection();
		}
	}

	public void Dispose()
	{
		this.DisposeCore(true);
		GC.SuppressFinalize(this);
	}

	private void Destroy()
	{
		this.Release();
	}

	private void FinalizeConnection()
	{
		this.Release();
	}

	protected static void RaiseCurrentChanged(object sender, EventArgs e)
	{
		// The delegate is copied to a local, so a handler removed on another thread between the
		// null check and the call cannot leave a null to invoke.
		EventHandler<EventArgs> eventHandler = DriverConnection.currentChangedHandler;
		if (eventHandler != null)
		{
			eventHandler(sender, e);
		}
	}

	public string DisplayName
	{
		get
		{
			return this.displayName;
		}
	}

	public virtual Guid DriverId
	{
		get
		{
			return Guid.Empty;
		}
	}

	public virtual string Parameters
	{
		get
		{
			return null;
		}
	}

	public virtual bool IsDeviceMode
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return false;
		}
	}

	public void ReleaseIfNotCurrent()
	{
		// The check is by reference against the static current connection, so the active
		// connection is never released here.
		if (this != DriverConnection.current)
		{
			this.Release();
		}
	}

	public virtual ConnectionState State
	{
		get
		{
			return this.state;
		}
		protected set
		{
			// Only a real change logs, stores the value and raises StateChanged with this
			// connection as sender.
			if (value != this.state)
			{
				DriverConnection.log.InfoFormat("State = {0}", value);
				this.state = value;
				EventHandler<ValueEventArgs<ConnectionState>> eventHandler = this.stateChangedHandler;
				if (eventHandler != null)
				{
					eventHandler(this, new ValueEventArgs<ConnectionState>(value));
				}
			}
		}
	}

	public event EventHandler<ValueEventArgs<ConnectionState>> StateChanged
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			this.stateChangedHandler = (EventHandler<ValueEventArgs<ConnectionState>>)Delegate.Combine(this.stateChangedHandler, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			this.stateChangedHandler = (EventHandler<ValueEventArgs<ConnectionState>>)Delegate.Remove(this.stateChangedHandler, value);
		}
	}

	/// <summary>
	/// Lets derived classes raise StateChanged with their own sender and arguments, without
	/// changing the stored state.
	/// </summary>
	protected void RaiseStateChanged(object sender, ValueEventArgs<ConnectionState> e)
	{
		EventHandler<ValueEventArgs<ConnectionState>> eventHandler = this.stateChangedHandler;
		if (eventHandler != null)
		{
			eventHandler(sender, e);
		}
	}

	public virtual int GatewayAddress
	{
		get
		{
			return this.gatewayAddress;
		}
		protected set
		{
			if (value != this.gatewayAddress)
			{
				// The log splits the address with bit masks into bits 12–15, 8–11 and 0–7. For
				// example, 4355 (0x1103) logs "1.1.3".
				DriverConnection.log.InfoFormat("GatewayIndividualAddress = {0}.{1}.{2}", (value & 61440) >> 12, (value & 3840) >> 8, value & 255);
				this.gatewayAddress = value;
				EventHandler<ValueEventArgs<int>> eventHandler = this.gatewayAddressChangedHandler;
				if (eventHandler != null)
				{
					eventHandler(this, new ValueEventArgs<int>(value));
				}
			}
		}
	}

	public event EventHandler<ValueEventArgs<int>> GatewayAddressChanged
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			this.gatewayAddressChangedHandler = (EventHandler<ValueEventArgs<int>>)Delegate.Combine(this.gatewayAddressChangedHandler, value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			this.gatewayAddressChangedHandler = (EventHandler<ValueEventArgs<int>>)Delegate.Remove(this.gatewayAddressChangedHandler, value);
		}
	}

	protected void RaiseGatewayAddressChanged(object sender, ValueEventArgs<int> e)
	{
		EventHandler<ValueEventArgs<int>> eventHandler = this.gatewayAddressChangedHandler;
		if (eventHandler != null)
		{
			eventHandler(sender, e);
		}
	}

	private static EventHandler<EventArgs> currentChangedHandler;

	protected static readonly ILog log = LogManager.GetLogger("Connection");

	private EventHandler<ValueEventArgs<ConnectionState>> stateChangedHandler;

	private EventHandler<ValueEventArgs<int>> gatewayAddressChangedHandler;

	/// <summary>
	/// Shared by all instances and read by ReleaseIfNotCurrent. Writing this field directly, rather
	/// than through Current, raises no CurrentChanged.
	/// </summary>
	protected static DriverConnection current;

	protected string displayName;

	protected Dictionary<object, object> tags;

	protected ConnectionState state;

	protected int gatewayAddress;
}
