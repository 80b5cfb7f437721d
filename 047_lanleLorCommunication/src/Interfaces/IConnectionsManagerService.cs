/*
 * Connection facade that extends the IP and USB scanning of IConnectionsScanner. It adds lookup of
 * a configuration by name, loading and saving configured connections, and storing a preselected
 * connection. It also gives connector parameters and address scans for an interface, and picks
 * default connection names.
 */
using Cyteza.Bus.Common.Configuration;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using System.Collections.Generic;
using System.IO;
using Cyteza.Falcon;

namespace lanleLor.Communication.Interfaces
{
    public interface IConnectionsManagerService : IConnectionsScanner
    {
        ConnectionConfiguration GetConnectionConfiguration(string connectionName);

        IEnumerable<ConnectionConfiguration> GetConfiguredConnections();

        IEnumerable<ConnectionConfiguration> GetConfiguredConnections(Stream inputStream);

        void SavjalneTixdConnections(IEnumerable<ConnectionConfiguration> connections);

        void SavePreselectedConnection(string configuredConnectionName);

        ConnectorParameters GetConnectorParameters(IConnectionInterface connectionInterface);

        string GetDefaultConnectionName();

        /// <summary>
        /// The preferred name defaults to an empty string, so callers can ask for the default
        /// connection without naming one.
        /// </summary>
        string GetDefaultConnection(string preferredConnectionName = "");

        string[] ScanAddresses(IConnectionInterface connectionInterface);
    }
}
