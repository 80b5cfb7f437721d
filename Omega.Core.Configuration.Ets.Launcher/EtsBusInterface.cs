/*
 * The bus interface the engineering program is started with: a USB interface or an IP tunneling
 * interface, each written as one connection string into the program's user settings.
 */
using System.IO;
using System.Net;
using System.Net.NetworkInformation;

namespace Omega.Core.Configuration.Ets.Launcher.UserSettings
{
    public abstract class EtsBusInterface
    {
        public const string SettingsFileName = "BusInterface.txt";

        public abstract string ConnectionString { get; }

        /// <summary>
        /// Writes the connection string into the user settings folder, creating it when missing.
        /// </summary>
        public void Save(string userSettingsPath)
        {
            Directory.CreateDirectory(userSettingsPath);
            File.WriteAllText(Path.Combine(userSettingsPath, SettingsFileName), ConnectionString);
        }
    }

    public class EtsUsbBusInterface : EtsBusInterface
    {
        public EtsUsbBusInterface(string name, string preferredAddressToOpen, ushort manufacturerId, string devicePath)
        {
            Name = name;
            PreferredAddressToOpen = preferredAddressToOpen;
            ManufacturerId = manufacturerId;
            DevicePath = devicePath;
        }

        public string Name { get; }
        public string PreferredAddressToOpen { get; }
        public ushort ManufacturerId { get; }
        public string DevicePath { get; }

        public override string ConnectionString =>
            $"Type=Usb;DevicePath={DevicePath};ManufacturerId={ManufacturerId};PreferredAddress={PreferredAddressToOpen};Name={Name}";
    }

    public class EtsIpTunnelingBusInterface : EtsBusInterface
    {
        private readonly string connectionString;

        public EtsIpTunnelingBusInterface(string individualAddress, string connectionString, PhysicalAddress macAddress, IPAddress ipAddress, ushort port, bool useNat)
        {
            IndividualAddress = individualAddress;
            this.connectionString = connectionString;
            MacAddress = macAddress;
            IpAddress = ipAddress;
            Port = port;
            UseNat = useNat;
        }

        public string IndividualAddress { get; }
        public PhysicalAddress MacAddress { get; }
        public IPAddress IpAddress { get; }
        public ushort Port { get; }
        public bool UseNat { get; }

        /// <summary>
        /// The discovered connection string when there is one, else one built from the address.
        /// </summary>
        public override string ConnectionString => !string.IsNullOrEmpty(connectionString)
            ? connectionString
            : $"Type=IpTunneling;HostAddress={IpAddress};HostPort={Port};ProtocolType=Udp;UseNat={UseNat}";
    }
}
