/*
 * Presents the resistance-thermometer channel with its thresholds. Its three constructors feed the
 * base class differently: one label set reused for both threshold pairs, two separate sets, or
 * only a caption. All three then run the same Initialize. OnEnter refreshes the PT1000 channel and
 * opens its help page.
 */
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.Model;
using lanleLor.AnalogDevice.ViewModels;
using lanleLor.Base.Interfaces;
using lanleLor.Calbevio.Localization;
using lanleLor.Calbevio.Model;

namespace lanleLor.Calbevio.ViewModels
{
    public class PT1000ViewModel : ChannelWithThresholdsWithBorderViewModel
    {
        /// <summary>
        /// The four labels are passed twice to ThresholdLabels, so threshold 1 and threshold 2 show
        /// the same texts.
        /// </summary>
        public PT1000ViewModel(ChannelConfiguration channelConfiguration, string caption, string valueName,
            string thresholdValueLowerLimitLabel, string thresholdValueLowerLimitFallsBelowHeader,
            string thresholdValueUpperLimitLabel, string thresholdValueUpperLimitExceedsHeader, IAnalogDevice device,
            IHelpDisplayer helpDisplayer)
            : base(channelConfiguration,
                new ThresholdLabels(thresholdValueLowerLimitLabel, thresholdValueLowerLimitFallsBelowHeader,
                    thresholdValueUpperLimitLabel, thresholdValueUpperLimitExceedsHeader, thresholdValueLowerLimitLabel,
                    thresholdValueLowerLimitFallsBelowHeader, thresholdValueUpperLimitLabel,
                    thresholdValueUpperLimitExceedsHeader),
                caption, valueName, device, "")
        {
            Initialize(helpDisplayer, channelConfiguration);
        }

        /// <summary>
        /// Threshold 1 and threshold 2 each get their own four labels, in the order lower label,
        /// lower header, upper label, upper header.
        /// </summary>
        public PT1000ViewModel(ChannelConfiguration channelConfiguration, string caption, string valueName,
            string thresholdValue1LowerLimitLabel, string thresholdValue1LowerLimitFallsBelowHeader,
            string thresholdValue1UpperLimitLabel, string thresholdValue1UpperLimitExceedsHeader, string thresholdValue2LowerLimitLabel,
            string thresholdValue2LowerLimitFallsBelowHeader, string thresholdValue2UpperLimitLabel,
            string thresholdValue2UpperLimitExceedsHeader, IAnalogDevice device,
            IHelpDisplayer helpDisplayer)
            : base(channelConfiguration,
                new ThresholdLabels(thresholdValue1LowerLimitLabel, thresholdValue1LowerLimitFallsBelowHeader, thresholdValue1UpperLimitLabel, thresholdValue1UpperLimitExceedsHeader,
                    thresholdValue2LowerLimitLabel, thresholdValue2LowerLimitFallsBelowHeader,
                    thresholdValue2UpperLimitLabel, thresholdValue2UpperLimitExceedsHeader),
                caption, valueName, device, "")
        {
            Initialize(helpDisplayer, channelConfiguration);
        }

        /// <summary>
        /// Passes neither threshold labels nor a value name to the base class.
        /// </summary>
        public PT1000ViewModel(ChannelConfiguration channelConfiguration, string caption, IAnalogDevice device,IHelpDisplayer helpDisplayer)
            : base(channelConfiguration, caption, device)
        {
            Initialize(helpDisplayer, channelConfiguration);
        }

        /// <summary>
        /// Shared by every constructor, so each one sets the help displayer that OnEnter relies on.
        /// The channel is enabled only when its configuration marks it as in use.
        /// </summary>
        private void Initialize(IHelpDisplayer helpDisplayer, ChannelConfiguration channelConfiguration)
        {
            // Uses the "OutOfRange" text, where the other sensor channels show "SensorError".
            OutOfRangeLabel = LocalizableStrings.GetValue(AnalogDevice.Localization.LocalizableStrings.Messages, "OutOfRange");
            HelpDisplayer = helpDisplayer;
            IsEnabled = channelConfiguration.ChannelInUse == AnalogNoYes.Yes;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            // base.OnEnter runs first. The refresh uses the fixed PT1000 channel number cast from
            // the enum, rather than the ChannelNumber property that the other sensor views use.
            Device.ScheduleAnalogInputDataRefresh((byte) AnalogChannel.PT1000);
            HelpDisplayer.DisplayHelp(HelpDisplayer.HelpUtils.GetHelpSource("lanleLor.Calbevio.Help.CalbevioHelpPT1000_{0}.html"));
        }
    }
}
