/*
 * Gives callers synchronous group communication over a bus connection. The constructor checks that
 * the root allows group communication. It opens the connection only if it is not already open,
 * then attaches a low-level bus monitor connection object to a confirmed group data object. Reads
 * and writes then go through that object at low priority. A write that reports any error becomes a
 * CytezaCommunicationException. Dispose releases the group data object and closes the connection
 * only when this instance opened it.
 */
using Cyteza.Ets.BusConnection;
using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.Common.Types.Exceptions;
using EIBA.Interop.Falcon;
using Priority = EIBA.Interop.Falcon.Priority;
using System;
using System.Runtime.InteropServices;
using Cyteza.Ets.Sdk.Project;

namespace Cyteza.Ets.Sdk.Network
{
	public class CytezaCommunicationSync : IDisposable
	{
		private readonly BusConnection.Connection _connection;
		private readonly Root _root;
		/// <summary>
		/// True only when the constructor opened the connection itself, so Dispose leaves a
		/// connection opened elsewhere untouched.
		/// </summary>
		private bool _openConnection;
		private ConfirmedGroupDataClass _groupData;
		internal Root Root
		{
			get
			{
				return this._root;
			}
		}
		internal ConfirmedGroupData GroupData
		{
			get
			{
				return this._groupData;
			}
		}
		internal CytezaCommunicationSync(Cyteza.Ets.BusConnection.Connection falconConnection, Root root)
		{
			if (root == null)
			{
				throw new ArgumentNullException("root");
			}
			this._root = root;
			this._root.ValidateGroupCommunicationAvailable();
			this._connection = falconConnection;
			this._groupData = new ConfirmedGroupDataClass();
			try
			{
				if (this._connection.State != ConnectionState.Open)
				{
					this._connection.Open();
					this._openConnection = true;
				}
				ConnectionObject connection = this._connection.OpenLLBusmonConnection();
				this._groupData.Connection = connection;
			}
			catch
			{
				// Once the group data object exists, any failure releases it before the exception
				// propagates; if Open had already succeeded, the connection is also closed.
				this.Dispose();
				throw;
			}
		}
		public object GroupCommunicationReadSync(object groupAddress, int routingCounter)
		{
			return this._groupData.ReadSync(groupAddress, Priority.LowPriority, routingCounter);
		}
		public void GroupCommunicationWrite(object groupAddress, int routingCounter, bool less7Bits, object data)
		{
			DeviceWriteError deviceWriteError = this._groupData.Write(groupAddress, Priority.LowPriority, routingCounter, less7Bits, data);
			// deviceNoError returns quietly; every other code is mapped and thrown, with the
			// mapped enum name as the message.
			if (deviceWriteError != DeviceWriteError.deviceNoError)
			{
				CytezaCommunicationErrors cytezaCommunicationError = CytezaCommunicationSync.MapDeviceWriteErrorToCytezaCommunicationError(deviceWriteError);
				throw new CytezaCommunicationException(cytezaCommunicationError, typeof(CytezaCommunicationSync), cytezaCommunicationError.ToString());
			}
		}
		/// <summary>
		/// Translates driver write codes one to one; any code not listed, including deviceNoError
		/// if passed here, becomes WriteDeviceManagementUnknownError.
		/// </summary>
		protected static CytezaCommunicationErrors MapDeviceWriteErrorToCytezaCommunicationError(DeviceWriteError deviceWriteError)
		{
			if (deviceWriteError == DeviceWriteError.deviceWriteTimeout)
			{
				return CytezaCommunicationErrors.WriteTimeout;
			}
			if (deviceWriteError == DeviceWriteError.deviceBusy)
			{
				return CytezaCommunicationErrors.WriteBusy;
			}
			if (deviceWriteError == DeviceWriteError.deviceAddressUnreachable)
			{
				return CytezaCommunicationErrors.WriteAddressUnreachable;
			}
			if (deviceWriteError == DeviceWriteError.deviceOtherCauses)
			{
				return CytezaCommunicationErrors.WriteOtherFailures;
			}
			if (deviceWriteError == DeviceWriteError.deviceW32Error)
			{
				return CytezaCommunicationErrors.WriteGeneralError;
			}
			return CytezaCommunicationErrors.WriteDeviceManagementUnknownError;
		}
		public void Dispose()
		{
			if (this._groupData != null)
			{
				// The bus driver's stand-in hands out managed objects, which have no COM reference to release.
				if (Marshal.IsComObject(this._groupData)) Marshal.ReleaseComObject(this._groupData);
				this._groupData = null;
			}
			if (this._openConnection)
			{
				this._connection.Close();
			}
		}
	}
}
