/*
 * Turns remotely maintained controllers into CYTEZA IP tunnelling entries for the interface list.
 * EnumerateVpnInterfaces matches each controller's MAC address against a MAC-to-VPN-address map.
 * For each match, BuildConnectionInterface opens a short test tunnel to read the bus individual
 * address and then builds a display entry. The controller and VPN services are taken from the
 * container once, at construction, and the Falcon helper is handed to every entry.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using Cyteza.Falcon;
using Cyteza.Falcon.Configuration;
using Cyteza.Falcon.KnxnetIp;
using Cyteza.Falcon.Sdk;
using NLog;
using JaldeMex.Omega.Services.Standalone;
using JaldeMex.Omega.Services.Standalone.EtsManagement;
using JaldeMex.Omega.Services.Standalone.Helper;
using JaldeMex.Omega.RemoteMaintenance;
using JaldeMex.Omega.RemoteMaintenance.Model;
using JaldeMex.Omega.RemoteMaintenance.Tunnel;

namespace JaldeMex.Omega.Services.RemoteInterface
{
    internal class RemoteInterfaceProvider : IVpnInterfaceProvider
    {
        /// <summary>
        /// Used both for the test tunnel and as the port of every listed interface.
        /// </summary>
        private const int DefaultPort = 3671;

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly IControllerManagement _controllerManagement;
        private readonly IVpnManagement _vpnManagement;

        private readonly IFalconHelper _falconHelper;

        public RemoteInterfaceProvider(IInterfaceHelper interfaceHelper, RemoteMaintenanceContainer remoteMaintenanceContainer)
        {
            _controllerManagement = remoteMaintenanceContainer.ControllerManagement;
            _vpnManagement = remoteMaintenanceContainer.VpnManagement;

            _falconHelper = interfaceHelper.FalconHelper;
        }

        /// <summary>
        /// Returns an empty list, never null, when either source is missing, and skips controllers
        /// whose MAC has no VPN address.
        /// </summary>
        public IEnumerable<DisplayConnectionInterface> EnumerateVpnInterfaces()
        {
            var interfaces = new List<DisplayConnectionInterface>();

            var controllers = _controllerManagement.Controllers;
            var macToIpMap = _vpnManagement.GetIpAddressesByMacAdress();

            if (controllers == null || macToIpMap == null)
            {
                return interfaces;
            }

            foreach (var controller in controllers)
            {
                var macAddress = controller.PhysicalAddress;
                if (macToIpMap.ContainsKey(macAddress))
                {
                    var conInterface = BuildConnectionInterface(_falconHelper,
                        controller.NickName, macAddress, macToIpMap[macAddress]);

                    // This is null only when the connector parameters could not be created; a
                    // failed test connection still produces an entry.
                    if (conInterface != null)
                    {
                        conInterface.IsRemote = true;
                        interfaces.Add(conInterface);
                    }
                }
            }

            return interfaces;
        }

        private DisplayConnectionInterface BuildConnectionInterface(IFalconHelper falconHelper,
            string nickName, PhysicalAddress macAddress, string ipAddress)
        {
            var individualAddress = new IndividualAddress();
            ConnectorParameters connectorParameters = null;

            try
            {
                connectorParameters = new IpTunnelingConnectorParameters(ipAddress, DefaultPort);

                // Disposing the bus ends the test connection as soon as the address has been read.
                using (var bus = new CytezaBus(connectorParameters))
                {
                    try
                    {
                        bus.Connect();
                        individualAddress = bus.InterfaceConfiguration.IndividualAddress;
                    }
                    catch (CytezaIpConnectorException ex)
                    {
                        // Connector failures are logged by message only and leave
                        // individualAddress at its default-constructed value, so the entry is
                        // still built.
                        logger.Error(ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure is logged with its exception. Only a failure while
                // constructing the parameters leaves connectorParameters null.
                logger.Error(ex, "An error occurred while resolving individual address.");
            }
            if (connectorParameters == null)
            {
                return null;
            }

            // For nickname Kitchen and MAC 001122334455 the name is "Kitchen 001122334455". It is
            // also set on the parameters before ToConnectionString is called below.
            var interfaceName = string.Format("{0} {1}", nickName, macAddress);
            connectorParameters.Name = interfaceName;
            return new DisplayConnectionInterface(falconHelper)
            {
                Name = interfaceName,
                Address = ipAddress,
                Server = ipAddress,
                IpAddress = IPAddress.Parse(ipAddress),
                IndividualAddress = individualAddress,
                Port = DefaultPort,
                MacAddress = macAddress,
                Type = DisplayConnectionInterfaceType.CytezaIpTunnel,
                ConnectionString = connectorParameters.ToConnectionString()
            };
        }
    }
}
