/*
 * Holds one firmware file whose ECU and runtime versions are both dotted version strings, each
 * parsed once into System.Version. CheckIfNewer compares the file's versions with versions
 * reported by a device.
 */
using System;
using lanleLor.Base.Interfaces;

namespace lanleLor.Ip.Firmware.Firmwares
{
    public class AbasFirmware : FirmwareBase
    {
        public Version EcuVersionParsed { get; }
        public Version RuntimeVersionParsed { get; }

        public AbasFirmware(string fileName, string name, string ecuVersion, string runtimeVersion, string directory, DeviceType deviceType, long fileSize, IBranding branding) : base(
            fileName, name, directory, deviceType, branding)
        {
            EcuVersion = ecuVersion;
            RuntimeVersion = runtimeVersion;
            // new Version needs two to four numeric parts, so a runtime version such as 105, which
            // has no dot, throws here.
            EcuVersionParsed = new Version(ecuVersion);
            RuntimeVersionParsed = new Version(runtimeVersion);
            Size = fileSize;
        }

        /// <summary>
        /// Returns false when either version is missing. A higher ECU version wins outright;
        /// with equal ECU versions a higher runtime version decides, so a file with 1.2/2.0
        /// against a device with 1.3/1.5 returns false.
        /// </summary>
        public override bool CheckIfNewer(string ecuVersion, string runtimeVersion)
        {
            if (string.IsNullOrEmpty(ecuVersion) || string.IsNullOrEmpty(runtimeVersion))
            {
                return false;
            }
            var runtimeVersionCompare = Version.Parse(runtimeVersion);
            var ecuVersionCompare = Version.Parse(ecuVersion);
            if (EcuVersionParsed > ecuVersionCompare)
            {
                return true;
            }

            if (EcuVersionParsed == ecuVersionCompare && RuntimeVersionParsed > runtimeVersionCompare)
            {
                return true;
            }
            return false;
        }
    }
}
