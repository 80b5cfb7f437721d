/*
 * Finds gateways on the local network by multicast DNS, querying the service type the gateways
 * announce. Each answer reaches ServiceInstanceDiscovered.
 */
using BOSCommon.Drivers.Discovery;
using BOSCommon.Node.Common;
using Makaretu.Dns;

namespace RenriLia.Somfy.Driver.Discovery;

public partial class DiscoveryDriverKizbox : DiscoveryDriver
{
    private readonly NodeBase mDevice;
    public override int WaitTime => 2000; // 2 seconds

    private ServiceDiscovery? mServiceDiscovery;

    public DiscoveryDriverKizbox(NodeBase device)
    {
        mDevice = device;
    }

    public override void Connect()
    {
        // Each Connect creates a fresh discovery instance, and Disconnect disposes it, which ends
        // the query.
        mServiceDiscovery = new ServiceDiscovery();
        mServiceDiscovery.QueryServiceInstances(new DomainName(@"_kizboxdev._tcp"));
        mServiceDiscovery.ServiceInstanceDiscovered += ServiceInstanceDiscovered;
    }

    public override void Disconnect()
    {
        mServiceDiscovery?.Dispose();
    }
}
