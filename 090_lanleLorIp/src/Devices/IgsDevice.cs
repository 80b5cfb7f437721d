/*
 * Models the Igs gateway, which uses its own service and command ports and text commands for
 * blinking and reset. Its Initialize parses fixed lines of the discovery reply itself.
 * VersionParser pulls a vN.N.N token from text, and RawData keeps the unparsed response.
 */
namespace lanleLor.Ip.Devices
{
    using System;
    using lanleLor.Ip.Communication;
    using lanleLor.Base.Interfaces.Communication;
    using lanleLor.Base.Interfaces;
    public class RawData
    {
        public string Data { get; set; }
    }

    public static class VersionParser
    {
        internal const string VersionPattern = @"v\d+\.\d+\.\d+";

        public static string ExtractVersion(string input)
        {
            var match = System.Text.RegularExpressions.Regex.Match(input, VersionPattern);
            if (match.Success)
            {
                return match.Value;
            }
            else
            {
                // Empty rather than null when no version is found.
                return string.Empty;
            }
        }
    }

    public class IgsDevice : IpDevice
    {
        public const int CommandPortNumber = 33333;
        private const string BlinkRequestPattern = @"GATEWAY_BLINK_REQUEST" + "\r\n\r\n";
        private const string ResetRequestFormatString = "GATEWAY_RESET_REQUEST\r\n\r\n";
        private const string ResetAckResponseString = "GATEWAY_RESET_REQUEST\r\nACK" + "\r\n\r\n";

        public IgsDevice(IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider) : base(deviceComunication, networkInterfacesInformationProvider)
        {
            RebootMinTime = 120 * 1000;
            BlinkLedCommandPattern = BlinkRequestPattern;
            ResetCommandPattern = ResetRequestFormatString;
            CommunicationDescriptor.ServiceEndPort = 1901;
            CommunicationDescriptor.CommandEndPort = CommandPortNumber;

            DeviceType = DeviceType.Igs;
        }

        public override void Initialize(string response)
        {
            RawData = new RawData { Data = response };
            var dataItems = response.Split(new[] { "\n" }, StringSplitOptions.None);
            FirmwareVersion = VersionParser.ExtractVersion(dataItems[1]);
            // For example, IGS EIB/IP Gateway (v1.2.3) loses (v1.2.3), is trimmed to IGS EIB/IP
            // Gateway and then becomes IGS. With no version, the empty FirmwareVersion makes the
            // first Replace look for "()".
            DeviceTypeRendered = dataItems[1].Replace($"({FirmwareVersion})", string.Empty).Trim().Replace(" EIB/IP Gateway", string.Empty);
            // Line indexes 4, 8 and 10 are read, so the reply needs at least eleven lines.
            IPAddress = ParseIPAddress(dataItems[4]);
            MAC = ParseMACAddress(dataItems[8]);
            IndividualAddress = ParseIndividualAddress(dataItems[10]);
            ProgrammingMode = ProgrammingMode.NotAvailable;
        }
    }
}
