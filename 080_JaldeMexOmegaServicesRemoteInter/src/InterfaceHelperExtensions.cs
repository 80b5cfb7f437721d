/*
 * Adds an extension on IInterfaceHelper that wraps a remote-maintenance container in a
 * RemoteInterfaceProvider and registers it as the helper's VPN interface provider.
 */
using JaldeMex.Omega.Services.Standalone;
using JaldeMex.Omega.RemoteMaintenance;

namespace JaldeMex.Omega.Services.RemoteInterface
{
    public static class InterfaceHelperExtensions
    {
        public static void RegisterRemoteInterfaceProvider(this IInterfaceHelper interfaceHelper, RemoteMaintenanceContainer remoteMaintenanceContainer)
        {
            var provider = new RemoteInterfaceProvider(interfaceHelper, remoteMaintenanceContainer);
            interfaceHelper.RegisterVpnInterfaceProvider(provider);
        }
    }
}
