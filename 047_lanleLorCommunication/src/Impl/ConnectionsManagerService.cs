/*
 * Front for connection settings and device discovery. Reads and saves go to
 * IConfiguredConnectionsProvider, scans go to IConnectionsScanner, and helper methods pick a
 * selected or default connection from the saved list. Every lookup reads the list again from the
 * provider, so nothing is cached here. ScanAddresses opens a bus with the connector parameters of
 * a chosen interface and turns connector errors into CommunicationInitializationException with
 * localized text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Localization;
using lanleLor.Base.Logger;
using lanleLor.Communication.Exceptions;
using lanleLor.Communication.Interfaces;
using Cyteza.Bus.Common.Exceptions;
using Cyteza.Falcon.ManufacturerSdk;

namespace lanleLor.Communication.Impl
{
    public class ConnectionsManagerService : IConnectionsManagerService, IConnectionsScanner
    {
        private readonly IConfiguredConnectionsProvider _configuredConnectionsProvider;
        private readonly IConnectionsScanner _connectionsScanner;

        public ConnectionsManagerService(IConfiguredConnectionsProvider configuredConnectionsProvider, IConnectionsScanner connectionsScanner)
        {
            _configuredConnectionsProvider = configuredConnectionsProvider;
            _connectionsScanner = connectionsScanner;
        }

        public ConnectionConfiguration GetConnectionConfiguration(string connectionName)
        {
            // Matches by exact name and returns null when nothing matches; with duplicate names
            // the first entry wins.
            return GetConfiguredConnections().FirstOrDefault(c => c.Name == connectionName);
        }

        public IEnumerable<ConnectionConfiguration> GetConfiguredConnections()
        {
            return _configuredConnectionsProvider.GetConfiguredConnections();
        }

        public IEnumerable<ConnectionConfiguration> GetConfiguredConnections(Stream inputStream)
        {
            return _configuredConnectionsProvider.GetConfiguredConnections(inputStream);
        }

        public void SavjalneTixdConnections(IEnumerable<ConnectionConfiguration> connections)
        {
            _configuredConnectionsProvider.SavjalneTixdConnections(connections);
        }

        public void SavePreselectedConnection(string configuredConnectionName)
        {
            // Reads the whole list, marks only the named entry as selected and writes the whole
            // list back. Example: with A selected and B not, a call with "B" saves A false and B
            // true. An unknown name returns early and saves nothing.
            var allConnections = GetConfiguredConnections().ToArray();
            var preselectedConnection = allConnections.FirstOrDefault(cc => cc.Name == configuredConnectionName);
            if (preselectedConnection == null)
            {
                return;
            }
            foreach (var connection in allConnections)
            {
                connection.IsSelected = false;
            }
            preselectedConnection.IsSelected = true;
            SavjalneTixdConnections(allConnections);
        }

        public Task<IEnumerable<ConnectionInterface>> GetAvailableIpDevicesAsync()
        {
            return _connectionsScanner.GetAvailableIpDevicesAsync();
        }

        public Task<IEnumerable<ConnectionInterface>> GetAvailableUsbDevicesAsync()
        {
            return _connectionsScanner.GetAvailableUsbDevicesAsync();
        }

        public Cyteza.Bus.Common.Configuration.ConnectorParameters GetConnectorParameters(IConnectionInterface connectionInterface)
        {
            // The interface builds its own parameters and receives this service as the argument.
            return connectionInterface.GetConnectorParameters(this);
        }

        public string GetDefaultConnectionName()
        {
            // Passes an empty preferred name, so the result is a connection named "" if one
            // exists, else the first one.
            return GetDefaultConnection();
        }

        public string GetDefaultConnection(string preferredConnectionName = "")
        {
            var connections = GetConfiguredConnections().ToList();
            var preferredConnection = connections.FirstOrDefault(c => c.Name == preferredConnectionName);
            if (preferredConnection != null)
            {
                return preferredConnection.Name;
            }
            // Falls back to the first configured connection when no name matches, and gives null
            // when the list is empty.
            preferredConnection = connections.FirstOrDefault();
            return preferredConnection?.Name;
        }

        public string[] ScanAddresses(IConnectionInterface connectionInterface)
        {
            try
            {
                // The using block disposes the bus on both the return path and the exception path.
                using (var busContext = new Bus(GetConnectorParameters(connectionInterface)))
                {
                    busContext.Connect();
                    // Calls IndividualAddressesReadByProgMode with a three-second timeout and
                    // returns each address as its ToString text.
                    return busContext.Network.IndividualAddressesReadByProgMode(TimeSpan.FromSeconds(3))
                        .Select(address => address.ToString()).ToArray();
                }
            }
            catch (ConnectorException ex)
            {
                // Only ConnectorException is translated; other exceptions pass through unchanged.
                // The already-opened case formats type, reason and message into its text; every
                // other reason formats only the reason.
                if (ex.ErrorReason == ConnectorException.Reason.DeviceIsAlreadyOpened)
                {
                    throw new CommunicationInitializationException(string.Format(LocalizableStrings.Instance["DeviceIsAlreadyOpened"], ex.Type,
                        ex.ErrorReason, ex.Message));
                }

                throw new CommunicationInitializationException(string.Format(LocalizableStrings.Instance["FailedToEstablishConnection"], ex.ErrorReason));
            }
        }
    }
}
