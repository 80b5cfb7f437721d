/*
 * Status page for the wind speed channel with thresholds. It is built like the temperature page,
 * except that it leaves the sensor error indication at the base default. OnEnter clears
 * communication, refreshes this page's channel and shows the wind speed help page.
 */
using System.Linq;
using Extension.Calbevio.Localization;
using lanleLor.AnalogDevice;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.Model;
using lanleLor.AnalogDevice.ViewModels;
using lanleLor.Base.Interfaces;

namespace Extension.Calbevio.ViewModels
{
    public class WindSpeedSensorViewModel : ChannelWithThresholdsWithBorderViewModel
    {
        /// <summary>
        /// The same four labels serve both threshold sets.
        /// </summary>
        public WindSpeedSensorViewModel(ChannelConfiguration channelConfiguration, string caption, string valueName, string thresholdValueLowerLimitLabel, string thresholdValueLowerLimitFallsBelowHeader, string thresholdValueUpperLimitLabel, string thresholdValueUpperLimitExceedsHeader, IAnalogDevice device, IHelpDisplayer helpDisplayer)
            : base(channelConfiguration, new ThresholdLabels(thresholdValueLowerLimitLabel, thresholdValueLowerLimitFallsBelowHeader, thresholdValueUpperLimitLabel, thresholdValueUpperLimitExceedsHeader, thresholdValueLowerLimitLabel, thresholdValueLowerLimitFallsBelowHeader, thresholdValueUpperLimitLabel, thresholdValueUpperLimitExceedsHeader), caption, valueName, device, "")
        {
            OutOfRangeLabel = LocalizableStrings.GetValue(lanleLor.AnalogDevice.Localization.LocalizableStrings.Messages,"SensorError");
            HelpDisplayer = helpDisplayer;
            IsEnabled = channelConfiguration.ChannelInUse == AnalogNoYes.Yes;
        }

        /// <summary>
        /// The enabled state is read from device.ChannelsConfigurations at channelNumber, not from
        /// the passed configuration. channelNumber must therefore be a valid position in that list.
        /// </summary>
        public WindSpeedSensorViewModel(ChannelConfiguration channelConfiguration, byte channelNumber, string caption, IAnalogDevice device)
            : base(channelConfiguration, caption, device)
        {
            OutOfRangeLabel = LocalizableStrings.GetValue(lanleLor.AnalogDevice.Localization.LocalizableStrings.Messages,"SensorError");
            IsEnabled = device.ChannelsConfigurations.ElementAt(channelNumber).ChannelInUse == AnalogNoYes.Yes;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            Device.ClearCommunication();
            Device.ScheduleAnalogInputDataRefresh(ChannelNumber);
            HelpDisplayer?.DisplayHelp(HelpDisplayer.HelpUtils.GetHelpSource("Extension.Calbevio.Help.CalbevioHelpWindSpeed_{0}.html"));
        }
    }
}
