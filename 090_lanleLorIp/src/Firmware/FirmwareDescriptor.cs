/*
 * Builds a regex for one device type that recognizes firmware file names of the form prefix, "_V",
 * version, "_app.bin", and reads the version out of a matching name.
 */
using System.Text.RegularExpressions;

namespace lanleLor.Ip.Firmware
{
    public class FirmwareDescriptor
    {
        private const string PreffixAndVersionSeparator = "_V";
        private const string VersionPattern = @"(?<Version>\d+\.\d+\.?\d*)";
        private const string SuffixPattern = @"_app\.bin";

        private readonly Regex _firmwareFileRegex;

        public FirmwareDescriptor(DeviceType deviceType, string firmwareFilePreffix)
        {
            DeviceType = deviceType;
            FirmwareFilePreffix = firmwareFilePreffix;
            // The prefix is inserted unescaped and the pattern is not anchored, so it can match
            // anywhere in a name; for prefix "ABC", "ABC_V1.2.3_app.bin" gives Version "1.2.3" and
            // "ABC_V4.10_app.bin" gives "4.10".
            FirmwareFilePattern = FirmwareFilePreffix + PreffixAndVersionSeparator + VersionPattern + SuffixPattern;
            _firmwareFileRegex = new Regex(FirmwareFilePattern);
        }

        public string FirmwareFilePattern { get; private set; }
        public DeviceType DeviceType { get; private set; }
        public string FirmwareFilePreffix { get; private set; }

        public string ExtractVersion(string fileName)
        {
            if(IsValidFirmwareFile(fileName))
                return _firmwareFileRegex.Match(fileName).Groups["Version"].Value;

            return string.Empty;
        }

        public bool IsValidFirmwareFile(string fileName)
        {
            return _firmwareFileRegex.IsMatch(fileName);
        }
    }
}
