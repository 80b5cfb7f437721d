/*
 * Remote maintenance: the controllers of the user's account and the VPN tunnel that reaches them.
 * RemoteMaintenanceContainer hands both services to the parts that need them.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using JaldeMex.Omega.RemoteMaintenance.Model;
using JaldeMex.Omega.RemoteMaintenance.Tunnel;

namespace JaldeMex.Omega.RemoteMaintenance
{
    public interface IControllerManagement
    {
        /// <summary>
        /// The controllers of the account, null while they are not known.
        /// </summary>
        IEnumerable<RemoteController> Controllers { get; }
    }

    public class RemoteMaintenanceContainer
    {
        public RemoteMaintenanceContainer(IControllerManagement controllerManagement, IVpnManagement vpnManagement)
        {
            ControllerManagement = controllerManagement ?? throw new ArgumentNullException(nameof(controllerManagement));
            VpnManagement = vpnManagement ?? throw new ArgumentNullException(nameof(vpnManagement));
        }

        public IControllerManagement ControllerManagement { get; }

        public IVpnManagement VpnManagement { get; }
    }
}

namespace JaldeMex.Omega.RemoteMaintenance.Model
{
    /// <summary>
    /// A controller under remote maintenance: its name in the account and its network card.
    /// </summary>
    public class RemoteController
    {
        public string NickName { get; set; }

        public PhysicalAddress PhysicalAddress { get; set; }
    }
}

namespace JaldeMex.Omega.RemoteMaintenance.Tunnel
{
    public interface IVpnManagement
    {
        /// <summary>
        /// The VPN address of each controller reachable through the tunnel, by its MAC address;
        /// null while the tunnel is down.
        /// </summary>
        Dictionary<PhysicalAddress, string> GetIpAddressesByMacAdress();
    }
}
