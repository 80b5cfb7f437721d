/*
 * How the exports to the engineering program name what they write: domains, devices and group
 * addresses. The screens give their own rules.
 */
using Welsaria.Omega.Core.Model;

namespace Welsaria.Omega.Core.Configuration.SMode
{
    public interface IDomainNamingStrategy
    {
        string GetName(Domain domain);
    }

    public interface IDeviceNamingStrategy
    {
        string GetName(BusDevice device);
    }

    public interface IGroupAddressNamingStrategy
    {
        string GetName(GroupAddress address);
    }
}
