using lanleLor.Ip.Devices;

namespace lanleLor.Ip.IPDiscoverers
{
    /// <summary>
    /// The search request of one device family and the test whether an answer comes from such a
    /// device, which then creates the device.
    /// </summary>
    public interface ISpecificIpDiscoverer
    {
        DeviceType DeviceType { get; }
        bool IsRunning { get; }
        IIpDiscoverer IPDiscoverer { get; set; }
        ushort DiscoveryDestinationPort { get; set; }
        string DiscoveryString { get; set; }
        byte[] DiscoveryBytes { get; }

        bool InitialAccept(string response);
        IpDevice GetNewDeviceInstance();
    }
}
