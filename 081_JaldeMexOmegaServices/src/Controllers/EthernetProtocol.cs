/*
 * IP configuration mode; StaticIP = 0 is the default value.
 */
namespace JaldeMex.Omega.Services.Controllers
{
    public enum  EthernetProtocol
    {
        StaticIP = 0,
        Dhcp = 1,
        // The name the controller screen (059) uses.
        Static = StaticIP,
    }

}
