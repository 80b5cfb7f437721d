using System.Text.RegularExpressions;
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Firmware.Firmwares;

namespace lanleLor.Ip.Firmware.IPX
{
    /// <summary>
    /// Recognizes ABA/S firmware files such as ABAS_121_FW_xx_V1.0.5212.1.enc: a two-part ECU
    /// version followed by a two-part runtime version; each becomes an AbasFirmware.
    /// </summary>
    public class FirmwareAbasFinder : FirmwareFinderBase
    {
        private const string AbasFirmwarePattern = @"ABAS_121_FW_\w+?_V(?<EcuVersion>\d+\.\d+)\.(?<RuntimeVersion>\d+\.\d+)(?<Comment>[\w_\s\d\.-]*)\.enc";

        public FirmwareAbasFinder(IBranding branding) : base(branding)
        {
            DeviceType = DeviceType.Abas;
            FirmwareFileRegex = new Regex(AbasFirmwarePattern);
        }

        protected override IFirmware CreateFirmware(string file, string name, string ecuVersion, string runtimeVersion, string directory, DeviceType deviceType, string comment, long size = 0)
        {
            return new AbasFirmware(file, name, ecuVersion, runtimeVersion, directory, DeviceType, size, Branding) { Comment = comment.Trim() };
        }
    }
}
