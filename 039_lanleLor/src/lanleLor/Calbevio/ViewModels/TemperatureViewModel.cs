/*
 * Presents a temperature channel with thresholds. The full constructor copies one set of lower and
 * upper labels into both threshold pairs and keeps the help displayer. The short constructor takes
 * only a caption and reads the in-use flag from the device's channel list. OnEnter clears device
 * communication, queues a refresh of this channel and opens the temperature help page.
 */
using System.Linq;
using System.Windows;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.Model;
using lanleLor.AnalogDevice.ViewModels;
using lanleLor.Base.Interfaces;
using lanleLor.Calbevio.Localization;
using lanleLor.Calbevio.Model;

namespace lanleLor.Calbevio.ViewModels
{
    public class TemperatureViewModel : ChannelWithThresholdsWithBorderViewModel
    {
        /// <summary>
        /// The object initializer gives threshold 2 the same four texts as threshold 1.
        /// </summary>
        public TemperatureViewModel(ChannelConfiguration channelConfiguration, string caption, string valueName, string thresholdValueLowerLimitLabel, string thresholdValueLowerLimitFallsBelowHeader, string thresholdValueUpperLimitLabel, string thresholdValueUpperLimitExceedsHeader, IAnalogDevice device, IHelpDisplayer helpDisplayer)
            : base(channelConfiguration, new ThresholdLabels
            {
                ThresholdValue1UpperLimitLabel = thresholdValueUpperLimitLabel,
                ThresholdValue1UpperLimitExceedsHeader = thresholdValueUpperLimitExceedsHeader,
                ThresholdValue1LowerLimitLabel = thresholdValueLowerLimitLabel,
                ThresholdValue1LowerLimitFallsBelowHeader = thresholdValueLowerLimitFallsBelowHeader,
                ThresholdValue2UpperLimitLabel = thresholdValueUpperLimitLabel,
                ThresholdValue2UpperLimitExceedsHeader = thresholdValueUpperLimitExceedsHeader,
                ThresholdValue2LowerLimitLabel = thresholdValueLowerLimitLabel,
                ThresholdValue2LowerLimitFallsBelowHeader = thresholdValueLowerLimitFallsBelowHeader
            }, caption, valueName, device, "")
        {
            // The sensor error indicator starts hidden, and out-of-range readings carry the
            // "SensorError" text.
            SensorErrorVisibility = Visibility.Hidden;
            OutOfRangeLabel = LocalizableStrings.GetValue(AnalogDevice.Localization.LocalizableStrings.Messages, "SensorError");
            HelpDisplayer = helpDisplayer;
            IsEnabled = channelConfiguration.ChannelInUse == AnalogNoYes.Yes;
        }

        /// <summary>
        /// channelNumber is used only to look up the in-use flag. It indexes the device's
        /// configuration list by position, so a number past the end makes ElementAt throw, and the
        /// passed configuration's own flag is not read.
        /// </summary>
        public TemperatureViewModel(ChannelConfiguration channelConfiguration, byte channelNumber, string caption, IAnalogDevice device)
            : base(channelConfiguration, caption, device)
        {
            SensorErrorVisibility = Visibility.Hidden;
            OutOfRangeLabel = LocalizableStrings.GetValue(AnalogDevice.Localization.LocalizableStrings.Messages, "SensorError");
            IsEnabled = device.ChannelsConfigurations.ElementAt(channelNumber).ChannelInUse == AnalogNoYes.Yes;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            Device.ClearCommunication();
            Device.ScheduleAnalogInputDataRefresh(ChannelNumber);
            HelpDisplayer?.DisplayHelp(HelpDisplayer.HelpUtils.GetHelpSource("lanleLor.Calbevio.Help.CalbevioHelpTemperature_{0}.html"));
        }
    }
}
