/*
 * Shared base for the encrypted-firmware finders: it holds the file-name suffix pieces that the
 * subclasses spell out in full and turns each matched file into an Ipxs3Firmware.
 */
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Firmware.Firmwares;

namespace lanleLor.Ip.Firmware.IPX
{
    public abstract class FirmwareIpxsFinderBase : FirmwareFinderBase
    {
        protected const string ExtensionPattern = "\\.enc";

        protected const string EcuVersionPattern = "(?<EcuVersion>\\d+\\.\\d+)";
        protected const string RuntimeVersionPattern = "(?<RuntimeVersion>\\d{3})";
        protected const string CommentPattern = "(?<Comment>[\\w_\\s\\d\\.-]*)";
        /// <summary>
        /// Combined suffix _V&lt;ecu&gt;.&lt;three-digit runtime&gt;&lt;comment&gt;.enc; for
        /// example, _V2.10.105.enc gives EcuVersion 2.10, RuntimeVersion 105 and an empty comment.
        /// </summary>
        protected const string FirmwareFileNamePatternBase = "_V" + EcuVersionPattern + "\\." + RuntimeVersionPattern + CommentPattern + ExtensionPattern;

        protected FirmwareIpxsFinderBase(IBranding branding) : base(branding)
        {
        }

        /// <summary>
        /// Passes the finder's DeviceType property rather than the deviceType argument, and trims
        /// the captured comment, because the Comment group also accepts whitespace.
        /// </summary>
        protected override IFirmware CreateFirmware(string file, string name, string ecuVersion, string runtimeVersion,
            string directory, DeviceType deviceType, string comment, long size)
        {
            return new Ipxs3Firmware(file, name, ecuVersion, runtimeVersion, directory, DeviceType, size, Branding)
            {
                Comment = comment.Trim()
            };
        }
    }
}
