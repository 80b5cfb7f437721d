/*
 * Connection kind of a displayed interface: Ethernet, USB, or an IP tunnel to a remote controller.
 */
using Cyteza.Falcon;
using Cyteza.Falcon.KnxnetIp.Discovery;

namespace JaldeMex.Omega.Services.Standalone.EtsManagement
{
    public enum DisplayConnectionInterfaceType
    {
        Ethernet,
        USB,
        CytezaIpTunnel
    }
}
