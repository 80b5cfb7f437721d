namespace BOSCommon.Services.Network
{
    /// <summary>A network interface of the server's machine, as the configuration program lists it.</summary>
    [Serializable]
    public partial class NetworkInterface
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string MacAddress { get; set; }
        public bool Wireless { get; set; }
        public bool Up { get; set; }

        public override string ToString() => Name;
    }

    /// <summary>The IPv4 settings of a network interface.</summary>
    [Serializable]
    public class NetworkAdapterSettings
    {
        public string InterfaceName { get; set; }
        public bool DHCP { get; set; }
        public string IPAddress { get; set; }
        public string SubnetMask { get; set; }
        public string Gateway { get; set; }
        public List<string> DNS { get; set; } = new List<string>();
    }

    /// <summary>Applies network settings to the server's machine (the server holds it: IBOSServer.NetworkSettings).</summary>
    public interface INetworkSettings
    {
        void SetNetworkSettings(NetworkAdapterSettings settings);
    }
}
