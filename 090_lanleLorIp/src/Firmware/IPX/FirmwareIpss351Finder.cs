using System.Text.RegularExpressions;
using lanleLor.Base.Interfaces;

namespace lanleLor.Ip.Firmware.IPX
{
    /// <summary>
    /// Recognizes Ipss351 firmware files: one branding has its own prefix, every other branding
    /// uses the 351 prefix (like the Iprs351 finder).
    /// </summary>
    public class FirmwareIpss351Finder : FirmwareIpxsFinderBase
    {
        private const string DravevioIpss351FirmwarePattern = "IPS_S_351" + FirmwareFileNamePatternBase;
        private const string ZalrizaIpssFirmwarePattern = "IP_I_9070771" + FirmwareFileNamePatternBase;

        public FirmwareIpss351Finder(IBranding branding) : base(branding)
        {
            DeviceType = DeviceType.Ipss351;
            FirmwareFileRegex = new Regex(branding.CurrentBranding == BrandingMode.Zalriza ? ZalrizaIpssFirmwarePattern : DravevioIpss351FirmwarePattern);
        }
    }
}
