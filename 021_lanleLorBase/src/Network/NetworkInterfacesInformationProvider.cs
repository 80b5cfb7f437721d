using System.Net.NetworkInformation;
using lanleLor.Base.Interfaces;

namespace lanleLor.Base.Network
{
    /// <summary>The host's network interfaces, read once and kept until the cache is invalidated.</summary>
    public class NetworkInterfacesInformationProvider : INetworkInterfacesInformationProvider
    {
        private readonly object _lock = new object();
        private NetworkInterface[] _interfaces;

        public NetworkInterface[] GetAllNetworkInterfaces(bool bypassCache = false)
        {
            lock (_lock)
            {
                if (bypassCache || _interfaces == null)
                    _interfaces = NetworkInterface.GetAllNetworkInterfaces();
                return _interfaces;
            }
        }

        public void InvalidateCache()
        {
            lock (_lock)
                _interfaces = null;
        }
    }
}
