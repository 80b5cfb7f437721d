/*
 * Holds the settings for reaching a gateway: the host, whether to connect securely, and the user
 * name and password. The class is a plain settable implementation of the interface.
 */
namespace JaldeMex.Omega.Zigbee.ConnectionInfo
{
    public class ZigbeeConnectionInfo : IZigbeeConnectionInfo
    {
        public bool Secure { get; set; }
        public string Host { get; set; }
        public string UserName { get; set; }
        public string UserPassword { get; set; }
    }

	public interface IZigbeeConnectionInfo
    {
        bool Secure { get; set; }
        string Host { get; set; }
        string UserName { get; set; }
        string UserPassword { get; set; }
	}
}
