/*
 * Returns the machine's network interfaces and takes a bypassCache flag; InvalidateCache is a
 * separate call.
 */
using System.Net.NetworkInformation;

namespace lanleLor.Base.Interfaces
{
	public interface INetworkInterfacesInformationProvider
	{
		NetworkInterface[] GetAllNetworkInterfaces(bool bypassCache = false);
		void InvalidateCache();
	}
}
