/*
 * Proxy server service codes. Stop and attach carry the 0x80 bit, and the other two do not.
 */
namespace Pellabex.Communication
{
	/// <summary>
	/// BSG Table 153
	/// </summary>
	public enum ProxyServerServiceIdentifier
	{
		ReadProxyClients = 0x01,
		GetConfiguration = 0x02,
		StopProxyServer = 0x83,
		AttachToProxyServer = 0x84
	}
}
