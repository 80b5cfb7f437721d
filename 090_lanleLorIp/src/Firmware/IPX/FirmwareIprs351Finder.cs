/*
 * Chooses the Iprs351 firmware file pattern: one branding has its own prefix, and every other
 * branding falls back to the 351 pattern in the else branch. Both patterns capture a dotted
 * EcuVersion, a three-digit RuntimeVersion and an optional Comment before .enc.
 */
using System.Text.RegularExpressions;
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Firmware.Firmwares;

namespace lanleLor.Ip.Firmware.IPX
{
    public class FirmwareIprs351Finder : FirmwareIpxsFinderBase
    {
        private readonly string DravevioIprs351FirmwarePattern = "IPR_S_351_V(?<EcuVersion>\\d+\\.\\d+)\\.(?<RuntimeVersion>\\d{3})(?<Comment>[\\w_\\s\\d\\.-]*)\\.enc";
        private readonly string ZalrizaIprsFirmwarePattern = @"IP_R_9070770_V(?<EcuVersion>\d+\.\d+)\.(?<RuntimeVersion>\d{3})(?<Comment>[\w_\s\d\.-]*)\.enc";

        public FirmwareIprs351Finder(IBranding branding) : base(branding)
        {
            DeviceType = DeviceType.Iprs351;
            if (branding.CurrentBranding == BrandingMode.Zalriza)
            {
                FirmwareFileRegex = new Regex(ZalrizaIprsFirmwarePattern);
            }
            else
            {
                FirmwareFileRegex = new Regex(DravevioIprs351FirmwarePattern);
            }
        }
    }
}
