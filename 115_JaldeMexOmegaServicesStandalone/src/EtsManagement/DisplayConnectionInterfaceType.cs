/*
 * Connection kind of a displayed interface: either Ethernet or USB.
 */
using Cyteza.Falcon;
using Cyteza.Falcon.KnxnetIp.Discovery;

namespace JaldeMex.Omega.Services.Standalone.EtsManagement
{
    public enum DisplayConnectionInterfaceType
    {
        Ethernet,
        USB
    }
}
