using System.Linq;
using Cyteza.Bus.Common.Configuration;
using Cyteza.Bus.Common.CytezaIp;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Communication.Interfaces;

namespace lanleLor.Communication
{
    public static class ConnectionInterfaceExtensions
    {
        /// <summary>
        /// The bus SDK's connector parameters for an interface. A configured connection of the same
        /// name, when the connections manager knows one, gives them; otherwise they come from the
        /// interface itself.
        /// </summary>
        public static ConnectorParameters GetConnectorParameters(this IConnectionInterface connectionInterface,
            IConnectionsManagerService connectionsManagerService = null)
        {
            var configured = connectionsManagerService?.GetConfiguredConnections()
                .FirstOrDefault(c => c.Name == connectionInterface.Name);
            if (configured != null)
                return configured.GetConnectorParameters();
            if (connectionInterface.Type == ConnectionType.Ip)
                return new CytezaIpTunnelingConnectorParameters(connectionInterface.Address, connectionInterface.Port);
            return new UsbConnectorParameters { Name = connectionInterface.Name, DeviceIndex = connectionInterface.Index };
        }
    }
}
