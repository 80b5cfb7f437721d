using lanleLor.Base.Interfaces;
using lanleLor.Ip.IPDiscoverers;

namespace lanleLor.Ip.Interfaces
{
    /// <summary>Creates the discoverer of one device family, or null for families found by the standard search.</summary>
    public interface IDiscovererFactory
    {
        ISpecificIpDiscoverer Create(DeviceType deviceType, IBranding branding);
    }
}
