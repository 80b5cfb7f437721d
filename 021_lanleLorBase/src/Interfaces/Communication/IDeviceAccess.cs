/*
 * Declares device access: events for property reads and writes, data reads and connection closing,
 * plus synchronous calls to open, test, restart and close a connection and to read or write
 * properties, memory and the manufacturer. The read and write methods take no connection argument,
 * so they act on whatever connection the implementation currently holds. MasterResetAsync is the
 * only asynchronous member, and it receives its own connection interface and address.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using lanleLor.Base.EventHandlers;
using Cyteza.Bus.Common;
using Cyteza.Bus.Common.Configuration;


namespace lanleLor.Base.Interfaces.Communication
{
	public interface IDeviceAccess
	{
		[Obsolete("Use DataReadEvent instead.")]
		event EventHandler<PropertyReadEventArgs> PropertyReadEvent;

		/// <summary>
		/// Uses the same PropertyReadEventArgs type as the read event, so handlers can be shared
		/// between them.
		/// </summary>
		event EventHandler<PropertyReadEventArgs>
			PropertyWriteEvent;

		event EventHandler
			ConnectionClosingEvent;

		event EventHandler<ConnectionClosedEventArgs> ConnectionClosedEvent;

		event EventHandler<DataReadEventArgs> DataReadEvent;
		MaskVersion MaskVersion { get; }
		int MaxApduLength { get; }

		OpenConnectionResult OpenConnection(IConnectionInterface device, string address);
		OpenConnectionResult OpenConnection(ConnectionConfiguration device, string address);
		string IndividualAddress { get; }
		
		/// <summary>
		/// Closes the open connection.
		/// </summary>
		void CloseConnection();
		CheckCommunicationResult TestConnection(ConnectorParameters connectorParameters);
		void Restart();
		Task<RestartResult> MasterResetAsync(IConnectionInterface connectionInterface, string individualAddress);
		/// <summary>
		/// Returns object, so callers must cast to the type the property carries.
		/// </summary>
		object ReadProperty(DeviceInfoProperty deviceInfoProperty, byte channel);
		object ReadPropertyFromAllChannels(DeviceInfoProperty deviceInfoProperty, byte numberOfChannels);
		/// <summary>
		/// offset and numberOfElements both default to 1, so passing only the property reads one
		/// element at offset 1.
		/// </summary>
		byte[] ReadProperty(DeviceProperty deviceProperty, byte offset = 1, byte numberOfElements = 1);
		void WriteProperty(DeviceInfoProperty deviceInfoProperty, byte channel, int elements, object value);
		byte[] ReadMemory(uint address, int count);
		byte[] ReadMemoryExtended(uint address, int count);
		IEnumerable<byte> InvokeFunctionProperty(string alias, byte objectIdx, byte propertyIdx, IEnumerable<byte> data);
		/// <summary>
		/// Takes the IP address and individual address directly instead of relying on an open
		/// connection.
		/// </summary>
		ushort ReadManufacturerOfIpDevice(IPAddress addressOfIpDevice, string individualAddress);
		bool WriteManufacturerToIpDevice(IPAddress addressOfIpDevice, string individualAddress, Manufacturer manufacturer);
	}
}
