namespace BOSCommon.Services.Network
{
    /// <summary>The kind of a network interface, as the configuration program's wireless settings filter them.</summary>
    public enum NetworkInterfaceType
    {
        Other,
        Ethernet,
        Wireless80211,
    }

    public partial class NetworkInterface
    {
        public NetworkInterfaceType Type => Wireless ? NetworkInterfaceType.Wireless80211 : NetworkInterfaceType.Ethernet;
    }
}
