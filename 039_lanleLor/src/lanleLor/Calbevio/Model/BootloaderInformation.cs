/*
 * Decodes a bootloader information reply. Bytes 0–1, 2–3 and 4–5 become the firmware, bootloader
 * and hardware versions as "major.minor", and byte 6 is the raw sensor state.
 */
namespace lanleLor.Calbevio.Model
{
    using System;

    using lanleLor.Calbevio.Localization;

    public class BootloaderInformation
    {
        public string FirmwareVersion { get; private set; }

        public string BootloaderVersion { get; private set; }

        public string HardwareVersion { get; private set; }

        /// <summary>
        /// State 0 maps to the bootloader label, 1 to the application label, and any other value to
        /// the shared unknown label. If a lookup throws, the unlocalized "Unknown" is returned.
        /// </summary>
        public string StateOfSensor
        {
            get
            {
                try
                {
                    switch (this.StateOfSensorRaw)
                    {
                        case 0:
                            return LocalizableStrings.GetValue(LocalizableStrings.Messages, "Bootloader");
                        case 1:
                            return LocalizableStrings.GetValue(LocalizableStrings.Messages, "Application");
                        default:
                            return LocalizableStrings.GetValue(AnalogDevice.Localization.LocalizableStrings.Messages, "Unknown");
                    }
                }
                catch (Exception)
                {
                    return "Unknown";
                }
            }
        }

        public int StateOfSensorRaw { get; private set; }

        /// <summary>
        /// The array needs at least seven bytes, or an IndexOutOfRangeException is thrown. For
        /// example, {1,4,2,0,3,1,1} gives firmware "1.4", bootloader "2.0", hardware "3.1" and
        /// state application.
        /// </summary>
        public BootloaderInformation(byte[] rawValues)
        {
            this.FirmwareVersion = $"{rawValues[0]}.{rawValues[1]}";
            this.BootloaderVersion = $"{rawValues[2]}.{rawValues[3]}";
            this.HardwareVersion = $"{rawValues[4]}.{rawValues[5]}";
            StateOfSensorRaw = rawValues[6];
        }        
    }
}
