/*
 * Supplies VPN connection interfaces to IInterfaceHelper.RegisterVpnInterfaceProvider.
 */
using System.Collections.Generic;

namespace JaldeMex.Omega.Services.Standalone
{
    public interface IVpnInterfaceProvider
    {
        IEnumerable<EtsManagement.DisplayConnectionInterface> EnumerateVpnInterfaces();
    }
}
