/*
 * Chooses the Ipss311 firmware file pattern by branding; it uses the same EcuVersion, three-digit
 * RuntimeVersion and Comment groups as the other finders.
 */
using System.Text.RegularExpressions;
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Firmware.Firmwares;

namespace lanleLor.Ip.Firmware.IPX
{
    public class FirmwareIpss311Finder : FirmwareIpxsFinderBase
    {
        private readonly string ZalrizaIpssFirmwarePattern = @"IP_I_9070981_V(?<EcuVersion>\d+\.\d+)\.(?<RuntimeVersion>\d{3})(?<Comment>[\w_\s\d\.-]*)\.enc";
        private readonly string DravevioIpssFirmwarePattern = "IPS_S_311_V(?<EcuVersion>\\d+\\.\\d+)\\.(?<RuntimeVersion>\\d{3})(?<Comment>[\\w_\\s\\d\\.-]*)\\.enc";

        public FirmwareIpss311Finder(IBranding branding) : base(branding)
        {
            DeviceType = DeviceType.Ipss311;
            if (branding.CurrentBranding == BrandingMode.Zalriza)
            {
                FirmwareFileRegex = new Regex(ZalrizaIpssFirmwarePattern);
            }
            // Three brandings share this pattern; a branding that falls outside both checks gets
            // no pattern assigned here.
            if (branding.CurrentBranding == BrandingMode.DRAVEVIO || branding.CurrentBranding == BrandingMode.BelveRix || branding.CurrentBranding == BrandingMode.Quasario)
            {
                FirmwareFileRegex = new Regex(DravevioIpssFirmwarePattern);
            }
        }
    }
}
