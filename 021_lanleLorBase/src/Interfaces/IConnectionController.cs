/*
 * Declares the controller of the current connection. It raises events when a connection is
 * established or closed and when write mode changes, notifies property changes, and must be
 * disposed. It exposes the selected interface, address and device data, offers scanning in both
 * synchronous and asynchronous forms, and provides calls to open or close a connection and to
 * switch the medium.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using lanleLor.Base.EventHandlers;

namespace lanleLor.Base.Interfaces
{
	public interface IConnectionController : INotifyPropertyChanged, IDisposable
	{
		event EventHandler<ConnectionClosedEventArgs> ConnectionClosed;

		event EventHandler<ConnectionEstablishedEventArgs> ConnectionEstablished;

		event EventHandler<bool> WriteModeEnabled;

		bool IsConnected { get; set; }
		string SelectedConnectionName { get; set; }
		ushort DeviceType { get; }
		string ApplicationVersion { get; }
		bool DeviceHasAnApplicationObject { get; }

		IConnectionInterface SelectedConnectionInterface { get; set; }

		void RestoreSettings();
		IEnumerable<string> ScanForAvailableDevices();
		Task<IEnumerable<string>> ScanForAvailableDevicesAsync();
		/// <summary>
		/// connectionName defaults to an empty string, so a caller may pass only the address.
		/// </summary>
		OpenConnectionResult OpenConnection(string address, string connectionName = "");
		string DeviceAddress { get; set; }
		int SelectedChannel { get; }
		ICommunicationController CommunicationController { get; }
		void CloseConnection();
		void CloseNotCorrectlyOpenedConnection();
		void ChangeCommunicationMedium();
		void ReadOnlyMode(bool enable);
		ConnectionMode ConnectionMode { get; }
	}
}
