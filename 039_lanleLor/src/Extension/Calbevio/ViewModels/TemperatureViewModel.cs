/*
 * Status page for the temperature channel with upper and lower thresholds. The first constructor
 * gives both threshold sets the same four labels and takes the enabled state from the passed
 * configuration. The second takes its enabled state from the device's configuration list at
 * channelNumber. OnEnter clears communication, refreshes this page's channel and shows the
 * temperature help page.
 */
using System.Linq;
using System.Windows;
using Extension.Calbevio.Localization;
using lanleLor.AnalogDevice;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.Model;
using lanleLor.AnalogDevice.ViewModels;
using lanleLor.Base.Interfaces;

namespace Extension.Calbevio.ViewModels
{
    public class TemperatureViewModel : ChannelWithThresholdsWithBorderViewModel
    {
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
            // The sensor error indication starts collapsed, and out-of-range values are labelled
            // with the SensorError text.
            SensorErrorVisibility = Visibility.Collapsed;
            OutOfRangeLabel = LocalizableStrings.GetValue(lanleLor.AnalogDevice.Localization.LocalizableStrings.Messages, "SensorError");
            HelpDisplayer = helpDisplayer;
            IsEnabled = channelConfiguration.ChannelInUse == AnalogNoYes.Yes;
        }

        /// <summary>
        /// channelNumber is a position in device.ChannelsConfigurations, so it must be below that
        /// list's count or ElementAt throws. The passed configuration goes only to the base class.
        /// </summary>
        public TemperatureViewModel(ChannelConfiguration channelConfiguration, byte channelNumber, string caption, IAnalogDevice device)
            : base(channelConfiguration, caption, device)
        {
            SensorErrorVisibility = Visibility.Collapsed;
            OutOfRangeLabel = LocalizableStrings.GetValue(lanleLor.AnalogDevice.Localization.LocalizableStrings.Messages,"SensorError");
            IsEnabled = device.ChannelsConfigurations.ElementAt(channelNumber).ChannelInUse == AnalogNoYes.Yes;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            // Communication is cleared before the refresh is scheduled, as on the rain and wind
            // pages.
            Device.ClearCommunication();
            Device.ScheduleAnalogInputDataRefresh(ChannelNumber);
            HelpDisplayer?.DisplayHelp(HelpDisplayer.HelpUtils.GetHelpSource("Extension.Calbevio.Help.CalbevioHelpTemperature_{0}.html"));
        }
    }
}
