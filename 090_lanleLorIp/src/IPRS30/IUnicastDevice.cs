using System.Collections.Generic;
using System.Net;
using lanleLor.Ip.IPRS30.Types;

namespace lanleLor.Ip.IPRS30
{
    /// <summary>An IP router that forwards telegrams to the routers listed in its unicast table (a unicast group).</summary>
    public interface IUnicastDevice : IIPDevice
    {
        UnicastState UnicastState { get; }
        UnicastGroup UnicastGroup { get; set; }
        string GroupName { get; }
        string[] UnicastAddresses { get; }
        bool IsInUnicastGroup { get; }
        int NumberOfSupportedUnicastAddresses { get; }

        SetUnicastAddressesResult SetUnicastAddresses(IEnumerable<string> ipAddresses);
        SetUnicastAddressesResult AddIPAddressToUnicastAddresses(params IPAddress[] ipAddress);
        SetUnicastAddressesResult HandleUnicastAddressesAssignment(IEnumerable<IUnicastDevice> ipDevices, string unicastGroupName);
        SetUnicastAddressesResult RemoveAddressesFromUnicastTable(IEnumerable<IPAddress> ipAddresses);
        SetUnicastAddressesResult RemoveFromUnicastGroup();
    }
}
