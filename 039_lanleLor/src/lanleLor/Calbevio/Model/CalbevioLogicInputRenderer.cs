/*
 * Turns a logic input's raw configuration byte into display text. 0 means not used, and 37 to 40
 * are communication objects 1 and 2, plain or inverted. Codes 1 to 36 are nine channels times four
 * threshold events, and anything higher is shown as its raw number.
 */
namespace lanleLor.Calbevio.Model
{
    using System.Globalization;

    using lanleLor.AnalogDevice.Interfaces;
    using lanleLor.Calbevio.Localization;

    internal class CalbevioLogicInputRenderer : ILogicInputRenderer, ICalbevioLogicInputRenderer
    {
        public string RenderInput(byte inputConfigurationRaw)
        {
            if (inputConfigurationRaw == 0)
            {
                return AnalogDevice.Localization.LocalizableStrings.Messages["NotUsed"].ToString();
            }

            // These four codes come right after the 36 threshold codes: odd codes are plain and
            // even codes are inverted.
            if (inputConfigurationRaw == 37)
            {
                return string.Format(
                    LocalizableStrings.Messages["CommunicationObjectInput"].ToString(),
                    1);
            }

            if (inputConfigurationRaw == 38)
            {
                return string.Format(
                    LocalizableStrings.Messages["CommunicationObjectInputInverted"].ToString(),
                    1);
            }

            if (inputConfigurationRaw == 39)
            {
                return string.Format(
                    LocalizableStrings.Messages["CommunicationObjectInput"].ToString(),
                    2);
            }

            if (inputConfigurationRaw == 40)
            {
                return string.Format(
                    LocalizableStrings.Messages["CommunicationObjectInputInverted"].ToString(),
                    2);
            }

            // For codes 1 to 36, the value called channelIndex is the event within a block of four
            // (raw−1)%4, and thresholdIndex is the block number (raw−1)/4, which selects the
            // device channel below.
            var channelIndex = (inputConfigurationRaw - 1) % 4;
            var thresholdIndex = (inputConfigurationRaw - 1) / 4;

            // Events 0 and 1 belong to threshold 1, events 2 and 3 to threshold 2. Even events
            // read "below" and odd events "above". For example, raw 7 gives 6%4 = 2, meaning
            // threshold 2 below, and 6/4 = 1, meaning center brightness.
            var thresholdNumber = channelIndex <= 1 ? 1 : 2;
            var strBelowOrAbove = channelIndex % 2 == 0
                                      ? LocalizableStrings.Messages["Below"].ToString()
                                      : LocalizableStrings.Messages["Above"].ToString();

            // The cases follow the same channel order as the configuration list, from 0 (right
            // brightness) to 8 (PT1000).
            switch (thresholdIndex)
            {
                case 0:
                    return string.Format(
                        LocalizableStrings.Messages["BrightnessRightValueOutsideThreshold"].ToString(),
                        strBelowOrAbove,
                        thresholdNumber);

                case 1:
                    return string.Format(
                        LocalizableStrings.Messages["BrightnessCenterValueOutsideThreshold"].ToString(),
                        strBelowOrAbove,
                        thresholdNumber);

                case 2:
                    return string.Format(
                        LocalizableStrings.Messages["BrightnessLeftValueOutsideThreshold"].ToString(),
                        strBelowOrAbove,
                        thresholdNumber);
                case 3:
                    return string.Format(
                        LocalizableStrings.Messages["TwilightValueOutsideThreshold"].ToString(),
                        strBelowOrAbove,
                        thresholdNumber);
                case 4:
                    return string.Format(
                        LocalizableStrings.Messages["DayNightValueOutsideThreshold"].ToString(),
                        strBelowOrAbove,
                        thresholdNumber);
                case 5:
                    return string.Format(
                        LocalizableStrings.Messages["TemperatureValueOutsideThreshold"].ToString(),
                        strBelowOrAbove,
                        thresholdNumber);
                case 6:
                    return string.Format(
                        LocalizableStrings.Messages["RainValueOutsideThreshold"].ToString(),
                        strBelowOrAbove,
                        thresholdNumber);
                case 7:
                    return string.Format(
                        LocalizableStrings.Messages["WindSpeedValueOutsideThreshold"].ToString(),
                        strBelowOrAbove,
                        thresholdNumber);
                case 8:
                    return string.Format(
                        LocalizableStrings.Messages["PT1000ValueOutsideThreshold"].ToString(),
                        strBelowOrAbove,
                        thresholdNumber);
                // Only codes 41 and above reach this point, since (40)/4 = 10. For example, 41 is
                // shown as "41".
                default:
                    return inputConfigurationRaw.ToString(CultureInfo.InvariantCulture);
            }
        }
    }
}
