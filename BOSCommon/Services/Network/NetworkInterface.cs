namespace BOSCommon.Services.Network
{
    public enum NetworkInterfaceType
    {
        Other,
        Ethernet,
        Wireless80211,
        Loopback,
    }

    /// <summary>A network interface of the controller, as the server reports it to the configuration program.</summary>
    [Serializable]
    public class NetworkInterface
    {
        public string Name { get; set; }
        public NetworkInterfaceType Type { get; set; }
        public string Address { get; set; }

        public override string ToString() => Name;
    }
}
