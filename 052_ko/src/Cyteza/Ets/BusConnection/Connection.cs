/*
 * A bus connection of the engineering program, as the SDK's device, network and group communication
 * use it: the driver connection (DriverConnection) that their connection objects are opened on. Open
 * opens the connection's own device-mode object; Close closes it again.
 */
using System;
using EIBA.Interop.Falcon;

namespace Cyteza.Ets.BusConnection
{
	public class Connection
	{
		private readonly DriverConnection driver;
		private ConnectionObject deviceObject;

		public Connection(DriverConnection driver)
		{
			if (driver == null)
			{
				throw new ArgumentNullException("driver");
			}
			this.driver = driver;
		}

		public ConnectionState State
		{
			get
			{
				return this.driver.State;
			}
		}

		public Guid FalconConnectionEdiGuid
		{
			get
			{
				return this.driver.DriverId;
			}
		}

		public string FalconConnectionParameters
		{
			get
			{
				return this.driver.Parameters;
			}
		}

		/// <summary>Individual address of the interface's gateway, -1 while none has answered.</summary>
		public int GatewayIndividualAddress
		{
			get
			{
				return this.driver.GatewayAddress;
			}
		}

		public void Open()
		{
			if (this.deviceObject == null || !this.deviceObject.IsOpen)
			{
				this.deviceObject = this.driver.CreateDeviceObject();
			}
		}

		public void Close()
		{
			if (this.deviceObject != null)
			{
				this.deviceObject.Close();
				this.deviceObject = null;
			}
		}

		/// <summary>A connection object that is not open yet; the caller sets its mode and opens it.</summary>
		public ConnectionObject CreateConnectionObject()
		{
			return new ConnectionObjectClass();
		}

		public ConnectionObject OpenLLBusmonConnection()
		{
			return this.driver.CreateBusMonitorObject();
		}
	}
}
