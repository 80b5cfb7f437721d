/*
 * Holds one encrypted firmware file with a dotted ECU version and a three-digit runtime number,
 * and keeps parsed copies of both to decide whether the file is newer than a device's versions.
 */
using System;
using lanleLor.Base.Interfaces;

namespace lanleLor.Ip.Firmware.Firmwares
{
    public class Ipxs3Firmware : FirmwareBase
    {
        public Version EcuVersionParsed { get; }
        public int RuntimeVersionParsed { get; }

        public Ipxs3Firmware(string fileName, string name, string ecuVersion, string runtimeVersion, string directory, DeviceType deviceType, long fileSize, IBranding branding) : base(
            fileName, name, directory, deviceType, branding)
        {
            EcuVersionParsed = Version.Parse(ecuVersion);
            // Parsed as an integer, so leading zeros are dropped: 034 becomes 34.
            RuntimeVersionParsed = int.Parse(runtimeVersion);
            RuntimeVersion = runtimeVersion;
            EcuVersion = ecuVersion;
            Size = fileSize;
        }

        /// <summary>
        /// Compares ECU versions first and then the runtime number when they are equal. There is no null
        /// check, so int.Parse and Version.Parse throw on missing or malformed input. Example: a
        /// file with 1.10/105 against a device with 1.9/110 returns true, because Version compares
        /// the minor parts numerically and 10 &gt; 9.
        /// </summary>
        public override bool CheckIfNewer(string ecuVersion, string runtimeVersion)
        {
            var intRuntimeVersion = int.Parse(runtimeVersion);
            var ecuVersionCompare = Version.Parse(ecuVersion);
            if (EcuVersionParsed > ecuVersionCompare)
            {
                return true;
            }

            if (EcuVersionParsed == ecuVersionCompare && RuntimeVersionParsed > intRuntimeVersion)
            {
                return true;
            }
            return false;
        }
    }
}
