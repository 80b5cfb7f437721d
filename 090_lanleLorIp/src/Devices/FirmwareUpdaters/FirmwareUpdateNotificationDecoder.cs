/*
 * Turns a firmware update step into user-facing text by reading the step's
 * FirmwareUpdateStepLocalizationKey attribute and localizing its key.
 */
using System;
using System.Linq;
using lanleLor.Base.Logger;
using lanleLor.Utils;

namespace lanleLor.Ip.Devices.FirmwareUpdaters
{
    internal class FirmwareUpdateNotificationDecoder
    {
        internal string DecodeMessage(FirmwareUpdateStep firmwareUpdateEvent)
        {
            try
            {
                return firmwareUpdateEvent
                    .ExtractAttributeFromEnumValue<FirmwareUpdateStepLocalizationKey>()
                    .LocalizationKey.Localized();
            }
            catch (Exception ex)
            {
                Logger.GetLogger().LogError(
                    $"Failed to decode message from {firmwareUpdateEvent}. Reason {ex.Message}");
                // Any failure during lookup or localization is logged and gives an empty string,
                // so callers always get a string and never an exception.
                return string.Empty;
            }
        }
    }
}
