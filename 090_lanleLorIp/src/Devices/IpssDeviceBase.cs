/*
 * Shared base for a device family whose discovery reply is parsed by position. Reply line index 1
 * holds type and version, index 2 the MAC, and index 3 the address, subnet and gateway; later
 * indexes optionally hold individual address, programming mode and bus state. The constructor
 * fixes ports, reboot time and command patterns and sets a placeholder name. After Initialize,
 * InitializeDeviceRuntimeData swaps the placeholder for a name fetched from the device, unless the
 * reply shows bootloader mode.
 */
using System;
using System.Linq;
using System.Net;
using System.Windows;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Localization;
using lanleLor.Ip.Communication;
using lanleLor.Ip.Devices.FirmwareUpdaters;
using lanleLor.Ip.Firmware.Firmwares;
using lanleLor.Utils;
using Microsoft.Win32;

namespace lanleLor.Ip.Devices
{
    public abstract class IpssDeviceBase : IpDevice
    {
        protected IpssDeviceBase(IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, networkInterfacesInformationProvider)
        {
            // A RebootMinTime of 10000 makes ResetDevice wait ten tries of 1000 ms each.
            RebootMinTime = 10000;
            FirmwareUpdateCommandPattern = FirmwareUpdateCommandPatternConst;
            FirmwareAppPattern = FirmwareAppPatternConst;
            BlinkLedCommandPattern = BlinkRequestPattern;
            ResetCommandPattern = ResetRequestPattern;
            CommunicationDescriptor.ServiceEndPort = 19000;
            CommunicationDescriptor.FirmwareUpdatePort = IPDeviceFirmwareUpdatePortNumber;
            CommunicationDescriptor.CommandEndPort = IPDeviceCommandPortNumber;
            // Placeholder shown until InitializeDeviceRuntimeData assigns the fetched name.
            DeviceName = ReadingLabel;
        }

        private const string BootloaderFlag = "Bootloader";

        protected static readonly string ReadingLabel;

        /// <summary>
        /// Falls back to "..." if the localized lookup throws, so type initialization does not
        /// fail.
        /// </summary>
        static IpssDeviceBase()
        {
            try
            {
                ReadingLabel = LocalizableStrings.Instance.GetString("Reading");
            }
            catch (Exception)
            {
                ReadingLabel = "...";
            }
        }

        /// <summary>
        /// Composite format strings whose numbered placeholders are filled by the sending code.
        /// </summary>
        private const string FirmwareUpdateCommandPatternConst =
            "FWU\r\n{0}\r\nIPA={1}\r\nCIPA={2}\r\nSubnet={3}\r\nGateway={4}\r\nBoot\r\n";

        private const string FirmwareAppPatternConst =
            "FWU\r\n{0}\r\nApp= {1}\r\n";

        private const string SubnetPreffix = "Subnet=";
        private const string GatewayPreffix = "Gateway=";

        protected internal const int IPDeviceFirmwareUpdatePortNumber = 33333;
        protected internal const int IPDeviceCommandPortNumber = 33334;

        private const string BlinkRequestPattern = "FWU\r\n{0}\r\nBlink={1}";
        private const string ResetRequestPattern = "FWU\r\n{0}\r\nStart\r\n";

        /// <summary>
        /// Matches the first run of three dot-separated numbers, such as 1.2.3.
        /// </summary>
        private const string FirmwareVersionPattern = @"\d+\.\d+\.\d+";

        /// <summary>
        /// Initialize splits the network details line on this tab and on spaces, dropping empty
        /// tokens.
        /// </summary>
        protected const string NetworkDetailsSplitString = "\t";

        public override void InitializeDeviceRuntimeData()
        {
            // A reply marked as bootloader skips the name query and gets the fixed name instead.
            if (RawData.Data.Contains(BootloaderFlag))
            {
                DeviceName = BootloaderFlag;
                BootloaderMode = true;
                return;
            }

            if(IPAddress.Equals(IPAddress.Parse("0.0.0.0")))
            {
                return;
            }
            IPEndPoint ipEndPoint = new IPEndPoint(IPAddress, 3671);
            string deviceName = DeviceComunication.GetDeviceName(ipEndPoint);

            // The name query runs on the calling thread, but the assignment that raises
            // PropertyChanged goes through DispatcherService. That service must therefore be set
            // before this call.
            DispatcherService.Invoke(() => DeviceName = deviceName, System.Windows.Threading.DispatcherPriority.Normal);
        }

        /// <summary>
        /// Returns the first version-like substring, or an empty string when there is none. For
        /// example, "Abc 1.2.3" gives "1.2.3".
        /// </summary>
        internal static string GetFirmwareVersion(string input)
        {
            var result = System.Text.RegularExpressions.Regex.Match(input, FirmwareVersionPattern);
            if(result.Success)
            {
                return result.Value;
            }
            return string.Empty;
        }

        public override void Initialize(string response)
        {
            RawData = new RawData { Data = response };
            // Splits on "\n" only, so lines may keep a trailing "\r"; later steps Trim the values
            // where it matters.
            var lines = response.Split(new[] { "\n" }, StringSplitOptions.None);
            FirmwareVersion = GetFirmwareVersion(lines[1]);
            // Removes the version from the type line and appends " 2.1". For example, "Abc 1.2.3"
            // becomes "Abc 2.1", and a line without a version is only trimmed before the suffix is
            // added.
            DeviceTypeRendered = (FirmwareVersion.Length > 0 ? lines[1].Replace(FirmwareVersion, string.Empty) : lines[1]).Trim() + " 2.1";
            MAC = new MACAddress(lines[2].Replace(MacAddressPreffix, string.Empty));
            // Token 0 is skipped; tokens 1 to 3 are read as address, subnet and gateway after
            // their labels are stripped. A reply shorter than four lines, or a bad token, throws
            // here.
            var networkDetailsByLine = lines[3].Split(new[] { NetworkDetailsSplitString, " " }, StringSplitOptions.RemoveEmptyEntries);
            IPAddress = System.Net.IPAddress.Parse(networkDetailsByLine[1].Replace(IPAddressPreffix, string.Empty));
            Subnet = System.Net.IPAddress.Parse(networkDetailsByLine[2].Replace(SubnetPreffix, string.Empty));
            Gateway = System.Net.IPAddress.Parse(networkDetailsByLine[3].Replace(GatewayPreffix, string.Empty).Trim());

            // First requires the reply to contain a line with "DHCP"; without one it throws.
            IPAssignmentMethod = ParseIpAssignmentMethod(lines.First(di => di.Contains("DHCP")));
            // Depends on IPAddressUsedToFindDevice being set before Initialize.
            SubnetMaskIsValid = IsInSameSubnet(IPAddressUsedToFindDevice, IPAddress, Subnet);

            // Lines past the fixed block are optional, so each is read only if the reply is long
            // enough.
            if (lines.Length > 10)
                ProgrammingMode = ProgrammingModeParser.Parse(lines[10]);

            if (lines.Length > 11)
                BusState = new BusStateParser().ParseFromLine(lines[11]);

            // Individual address is not read from bootloader replies.
            if (lines.Length > 8 && !response.Contains(BootloaderFlag))
                IndividualAddress = ParseIndividualAddress(lines[8]);
        }
    }
}
