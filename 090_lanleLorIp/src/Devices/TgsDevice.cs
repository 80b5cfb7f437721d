/*
 * Device kind with its own reply layout, ports and a longer reboot wait. Initialize reads fields
 * from fixed reply line indexes. The class opens a web page at the device's address, runs
 * ResetSyslog and a 3-second pause before the common reset, and turns blinking into a no-op.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Threading;
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Communication;
using lanleLor.Ip.Firmware.Firmwares;
using lanleLor.Utils;

namespace lanleLor.Ip.Devices
{
    public class TgsDevice : IpDevice
    {
        public const int CommandPortNumber = 33333;

        private const string IndividualAddressPreffix = "PA ";
        private const string DeviceNamePreffix = "DeviceName=";
        private const string BlinkRequestPattern = "GATEWAY_BLINK_REQUEST\r\n\r\n";
        private const string ResetRequestFormatString = "GATEWAY_RESET_REQUEST\r\n\r\n{0}\r\n";
        private const string ResetAckResponseString = "GATEWAY_RESET_REQUEST\r\nACK\r\n\r\n";


        public TgsDevice(IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, networkInterfacesInformationProvider)
        {
            // 120000 ms spread over ResetDevice's ten tries gives sleeps of 12000 ms.
            RebootMinTime = 120000;
            BlinkLedCommandPattern = BlinkRequestPattern;
            ResetCommandPattern = ResetRequestFormatString;
            // Service and command ports used by the inherited blink and reset paths.
            CommunicationDescriptor.ServiceEndPort = 1900;
            CommunicationDescriptor.CommandEndPort = CommandPortNumber;
            DeviceType = DeviceType.Tgs;
        }

        public override void Initialize(string response)
        {
            RawData = new RawData { Data = response };
            var lines = response.Split(new[] { MainSplitString }, StringSplitOptions.None);
            FirmwareVersion = VersionParser.ExtractVersion(lines[1]);
            // Removes the parenthesized version, rewrites "Tgs" as "TG/S" and prepends a fixed
            // label. For example, with version "1.0.0" the line "Tgs (1.0.0)" yields the label
            // followed by "TG/S".
            DeviceTypeRendered = "DRAVEVIO " + lines[1].Replace($"({FirmwareVersion})", string.Empty).Replace("Tgs", "TG/S").Trim();
            IPAddress = ParseIPAddress(lines[2]);
            MAC = ParseMACAddress(lines[6]);
            // Unlike the base parsers, this uses the dotted-text constructor with no fallback.
            IndividualAddress = new IndividualAddress(lines[10].Replace(IndividualAddressPreffix, string.Empty).Trim());
            ProgrammingMode = ProgrammingMode.NotAvailable;
        }

        public override void OpenWebSite()
        {
            // Hands the http URL of the current address to the shell.
            Process.Start($"http://{IPAddress}");
        }

        public override void ResetDevice()
        {
            ResetSyslog();
            // Pauses 3000 ms between ResetSyslog and the common reset.
            Thread.Sleep(3000);
            base.ResetDevice();
        }


        /// <summary>
        /// Overrides the base send, so no blink request is issued for this kind.
        /// </summary>
        public override void BlinkLedOnDevice()
        {
        }

        public void ResetSyslog()
        {
            // Builds the request text with the MAC and an all-zero address, then encodes it as
            // ASCII into a buffer of the same length.
            var command = $"GATEWAY_SET_SYSLOGIPADDR_REQUEST\r\n\r\n{MAC}\r\n000.000.000.000";

            byte[] sendBytes = new byte[command.Length];
            Encoding.ASCII.GetBytes(command).CopyTo(sendBytes, 0);
        }
    }
}
