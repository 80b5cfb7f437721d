/*
 * Chooses the file-name pattern used to find Iprs311 firmware, with a different prefix for each
 * branding. Each pattern captures EcuVersion as digits.digits, RuntimeVersion as exactly three
 * digits and a free Comment before .enc; for example, IPR_S_311_V1.2.034_rc1.enc yields 1.2, 034
 * and _rc1.
 */
using System.Text.RegularExpressions;
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Firmware.Firmwares;

namespace lanleLor.Ip.Firmware.IPX
{
    public class FirmwareIprs311Finder : FirmwareIpxsFinderBase
    {
        private readonly string DravevioIprsFirmwarePattern = "IPR_S_311_V(?<EcuVersion>\\d+\\.\\d+)\\.(?<RuntimeVersion>\\d{3})(?<Comment>[\\w_\\s\\d\\.-]*)\\.enc";
        private readonly string ZalrizaIprsFirmwarePattern = @"IP_R_9070980_V(?<EcuVersion>\d+\.\d+)\.(?<RuntimeVersion>\d{3})(?<Comment>[\w_\s\d\.-]*)\.enc";
        private readonly string QuasarioIprsFirmwarePattern = @"IPR_S_3141_V(?<EcuVersion>\d+\.\d+)\.(?<RuntimeVersion>\d{3})(?<Comment>[\w_\s\d\.-]*)\.enc";

        public FirmwareIprs311Finder(IBranding branding) : base(branding)
        {
            DeviceType = DeviceType.Iprs311;
            if (branding.CurrentBranding == BrandingMode.Zalriza)
            {
                FirmwareFileRegex = new Regex(ZalrizaIprsFirmwarePattern);
            }
            if (branding.CurrentBranding == BrandingMode.Quasario)
            {
                FirmwareFileRegex = new Regex(QuasarioIprsFirmwarePattern);
            }
            // The three checks are separate ifs, so a branding that matches none of them leaves
            // FirmwareFileRegex untouched here.
            if (branding.CurrentBranding == BrandingMode.DRAVEVIO || branding.CurrentBranding == BrandingMode.BelveRix)
            {
                FirmwareFileRegex = new Regex(DravevioIprsFirmwarePattern);
            }
        }
    }
}
