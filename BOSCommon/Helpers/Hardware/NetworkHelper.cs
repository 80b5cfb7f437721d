using System.Net;
using System.Net.NetworkInformation;
using NetworkInterfaceType = System.Net.NetworkInformation.NetworkInterfaceType;
using System.Net.Sockets;
using BOSCommon.Services.Network;
using NetInterface = System.Net.NetworkInformation.NetworkInterface;

namespace BOSCommon.Helpers.Hardware
{
    /// <summary>The server machine's network interfaces and Wi-Fi (Linux: NetworkManager's nmcli and ip; Windows: netsh).</summary>
    public static class NetworkHelper
    {
        private static NetInterface Find(string name) => NetInterface.GetAllNetworkInterfaces().FirstOrDefault(n => n.Name == name);

        private static Services.Network.NetworkInterface Describe(NetInterface n) => new Services.Network.NetworkInterface
        {
            Name = n.Name,
            Description = n.Description,
            MacAddress = n.GetPhysicalAddress().ToString(),
            Wireless = n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211,
            Up = n.OperationalStatus == OperationalStatus.Up,
        };

        public static List<Services.Network.NetworkInterface> GetInterfaces() =>
            NetInterface.GetAllNetworkInterfaces().Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback).Select(Describe).ToList();

        public static List<Services.Network.NetworkInterface> GetWifiInterfaces() => GetInterfaces().Where(n => n.Wireless).ToList();

        /// <summary>The IPv4 settings of an interface (null when there is no such interface).</summary>
        public static NetworkAdapterSettings GetSettings(string interfaceName)
        {
            var properties = Find(interfaceName)?.GetIPProperties();
            if (properties == null) return null;
            var address = properties.UnicastAddresses.FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
            bool dhcp;
            try
            {
                dhcp = properties.GetIPv4Properties()?.IsDhcpEnabled ?? false;
            }
            catch (Exception)
            {
                dhcp = false;
            }
            return new NetworkAdapterSettings
            {
                InterfaceName = interfaceName,
                DHCP = dhcp,
                IPAddress = address?.Address.ToString(),
                SubnetMask = address?.IPv4Mask?.ToString(),
                Gateway = properties.GatewayAddresses.Select(g => g.Address).FirstOrDefault(g => g.AddressFamily == AddressFamily.InterNetwork)?.ToString(),
                DNS = properties.DnsAddresses.Where(d => d.AddressFamily == AddressFamily.InterNetwork).Select(d => d.ToString()).ToList(),
            };
        }

        public static bool IsEnabled(string interfaceName) => Find(interfaceName)?.OperationalStatus == OperationalStatus.Up;

        public static void EnableInterface(string interfaceName) => SetInterface(interfaceName, true);

        public static void DisableInterface(string interfaceName) => SetInterface(interfaceName, false);

        private static void SetInterface(string interfaceName, bool up)
        {
            if (OS.Linux) OS.StartProcessSync("ip", "link set " + OS.Quote(interfaceName) + (up ? " up" : " down"));
            else OS.StartProcessSync("netsh", "interface set interface " + OS.Quote(interfaceName) + (up ? " enable" : " disable"));
        }

        /// <summary>The Wi-Fi network an interface is connected to (empty when none).</summary>
        public static string GetWifiNetwork(string interfaceName)
        {
            if (OS.Linux)
                return OS.StartProcessLines("nmcli", "-t -f GENERAL.CONNECTION device show " + OS.Quote(interfaceName))
                    .Select(l => l.Substring(l.IndexOf(':') + 1)).FirstOrDefault(l => l.Length > 0 && l != "--") ?? "";
            return OS.StartProcessLines("netsh", "wlan show interfaces").Select(l => l.Trim())
                .Where(l => l.StartsWith("SSID")).Select(l => l.Substring(l.IndexOf(':') + 1).Trim()).FirstOrDefault() ?? "";
        }

        /// <summary>The names of the Wi-Fi networks an interface sees.</summary>
        public static List<string> Scan(string interfaceName)
        {
            var lines = OS.Linux
                ? OS.StartProcessLines("nmcli", "-t -f SSID device wifi list ifname " + OS.Quote(interfaceName))
                : OS.StartProcessLines("netsh", "wlan show networks interface=" + OS.Quote(interfaceName)).Select(l => l.Trim())
                    .Where(l => l.StartsWith("SSID")).Select(l => l.Substring(l.IndexOf(':') + 1).Trim()).ToList();
            return lines.Where(l => l.Length > 0).Distinct().ToList();
        }

        public static void Connect(string interfaceName, string ssid, string password)
        {
            if (OS.Linux)
                OS.StartProcessSync("nmcli", "device wifi connect " + OS.Quote(ssid) + (string.IsNullOrEmpty(password) ? "" : " password " + OS.Quote(password)) +
                                             " ifname " + OS.Quote(interfaceName));
            else
                OS.StartProcessSync("netsh", "wlan connect name=" + OS.Quote(ssid) + " interface=" + OS.Quote(interfaceName));
        }

        public static void Disconnect(string interfaceName)
        {
            if (OS.Linux) OS.StartProcessSync("nmcli", "device disconnect " + OS.Quote(interfaceName));
            else OS.StartProcessSync("netsh", "wlan disconnect interface=" + OS.Quote(interfaceName));
        }
    }

    public static class NetworkAddressHelper
    {
        /// <summary>
        /// The machine's IPv4 address on the interface that has a gateway (the way to the internet); the first
        /// IPv4 address of an interface that is up when none has one; the loopback address when there is none.
        /// </summary>
        public static IPAddress GetLocalIPConnectedToInternet()
        {
            var interfaces = NetInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => n.GetIPProperties()).ToList();
            IPAddress Address(IPInterfaceProperties p) =>
                p.UnicastAddresses.Select(a => a.Address).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
            return interfaces.Where(p => p.GatewayAddresses.Any(g => !g.Address.Equals(IPAddress.Any))).Select(Address).FirstOrDefault(a => a != null)
                   ?? interfaces.Select(Address).FirstOrDefault(a => a != null)
                   ?? IPAddress.Loopback;
        }
    }
}
