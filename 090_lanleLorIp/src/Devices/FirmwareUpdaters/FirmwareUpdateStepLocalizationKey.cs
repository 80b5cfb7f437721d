/*
 * Attribute that holds a single string, set once through its constructor and read through
 * LocalizationKey.
 */
using System;

namespace lanleLor.Ip.Devices.FirmwareUpdaters
{
    public class FirmwareUpdateStepLocalizationKey : Attribute
    {
        public string LocalizationKey { get; private set; }

        public FirmwareUpdateStepLocalizationKey(string localizationKey)
        {
            LocalizationKey = localizationKey;
        }
    }
}
