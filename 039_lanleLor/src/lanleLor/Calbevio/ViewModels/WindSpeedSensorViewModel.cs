/*
 * Presents a wind-speed channel with thresholds in the same way as the temperature view. It has a
 * full constructor that uses one label set for both thresholds and keeps the help displayer, and a
 * short caption-only constructor. OnEnter clears device communication, queues a refresh of this
 * channel and opens the wind-speed help page.
 */
using System.Linq;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.Model;
using lanleLor.AnalogDevice.ViewModels;
using lanleLor.Base.Interfaces;
using lanleLor.Calbevio.Localization;
using lanleLor.Calbevio.Model;

namespace lanleLor.Calbevio.ViewModels
{
    public class WindSpeedSensorViewModel : ChannelWithThresholdsWithBorderViewModel
    {
        /// <summary>
        /// The same four labels fill both threshold pairs, in the order lower label, lower header,
        /// upper label, upper header; out-of-range readings show "SensorError".
        /// </summary>
        public WindSpeedSensorViewModel(ChannelConfiguration channelConfiguration, string caption, string valueName,
            string thresholdValueLowerLimitLabel, string thresholdValueLowerLimitFallsBelowHeader,
            string thresholdValueUpperLimitLabel, string thresholdValueUpperLimitExceedsHeader,
            IAnalogDevice device, IHelpDisplayer helpDisplayer) : base(channelConfiguration,
            new ThresholdLabels(thresholdValueLowerLimitLabel, thresholdValueLowerLimitFallsBelowHeader,
                thresholdValueUpperLimitLabel, thresholdValueUpperLimitExceedsHeader, thresholdValueLowerLimitLabel,
                thresholdValueLowerLimitFallsBelowHeader, thresholdValueUpperLimitLabel,
                thresholdValueUpperLimitExceedsHeader), caption, valueName, device, "")
        {
            OutOfRangeLabel = LocalizableStrings.GetValue(AnalogDevice.Localization.LocalizableStrings.Messages, "SensorError");
            HelpDisplayer = helpDisplayer;
            IsEnabled = channelConfiguration.ChannelInUse == AnalogNoYes.Yes;
        }

        /// <summary>
        /// The in-use flag comes from the device's channel list at position channelNumber, not from
        /// the passed configuration. A position past the end makes ElementAt throw.
        /// </summary>
        public WindSpeedSensorViewModel(ChannelConfiguration channelConfiguration, byte channelNumber, string caption, IAnalogDevice device) : base(channelConfiguration, caption, device)
        {
            OutOfRangeLabel = LocalizableStrings.GetValue(AnalogDevice.Localization.LocalizableStrings.Messages, "SensorError");
            IsEnabled = device.ChannelsConfigurations.ElementAt(channelNumber).ChannelInUse == AnalogNoYes.Yes;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            Device.ClearCommunication();
            Device.ScheduleAnalogInputDataRefresh(ChannelNumber);
            HelpDisplayer?.DisplayHelp(HelpDisplayer.HelpUtils.GetHelpSource("lanleLor.Calbevio.Help.CalbevioHelpWindSpeed_{0}.html"));
        }
    }
}
