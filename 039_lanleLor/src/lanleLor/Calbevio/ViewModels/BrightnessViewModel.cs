/*
 * Configures one brightness channel measured in lux, with a lower and an upper threshold. The same
 * lux and limit labels are passed for both label pairs of the base class's ThresholdLabels. The
 * constructor uses the sensor selection to decide whether the info panel is visible. It enables
 * the channel only when the configuration marks it in use. Entering refreshes this channel's
 * analog input and picks the help page by channel number.
 */
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.Model;
using lanleLor.AnalogDevice.ViewModels;
using lanleLor.Base.Interfaces;
using lanleLor.Calbevio.Localization;
using lanleLor.Calbevio.Model;
using System.Windows;

namespace lanleLor.Calbevio.ViewModels
{
    public class BrightnessViewModel : ChannelWithThresholdsWithBorderViewModel
    {
        public BrightnessViewModel(ICalbevioDevice model,
            ChannelConfiguration channelConfiguration, string caption, string valueName, SensorSelection sensorSelection, IHelpDisplayer helpDisplayer)
            : base(channelConfiguration, new ThresholdLabels(LocalizableStrings.Messages["LowerLimitInLux"].ToString(),
                                                             AnalogDevice.Localization.LocalizableStrings.Messages["LowerLimitFallsBelow"].ToString(),
                                                             LocalizableStrings.Messages["UpperLimitInLux"].ToString(),
                                                             AnalogDevice.Localization.LocalizableStrings.Messages["UpperLimitExceeds"].ToString(),
                                                             LocalizableStrings.Messages["LowerLimitInLux"].ToString(),
                                                             AnalogDevice.Localization.LocalizableStrings.Messages["LowerLimitFallsBelow"].ToString(),
                                                             LocalizableStrings.Messages["UpperLimitInLux"].ToString(),
                                                             AnalogDevice.Localization.LocalizableStrings.Messages["UpperLimitExceeds"].ToString()), caption, valueName, model, "")
        {
            HelpDisplayer = helpDisplayer;
            // Only Left, Center and Right show the info panel; every other SensorSelection value
            // collapses it, though the info view model is still created.
            InfoVisibility = sensorSelection == SensorSelection.Left || sensorSelection == SensorSelection.Center || sensorSelection == SensorSelection.Right ? Visibility.Visible : Visibility.Collapsed;
            InfoViewModel = new BrightnessInfoViewModel(sensorSelection);
            Unit = "Lux";
            // Readings outside the valid range are labelled as a sensor dysfunction rather than
            // shown as a value.
            OutOfRangeLabel = AnalogDevice.Localization.LocalizableStrings.Messages["SensorDysfunction"].ToString();
            // A channel configured as not in use stays visible but disabled.
            IsEnabled = channelConfiguration.ChannelInUse == AnalogNoYes.Yes;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            // Clearing comes before scheduling, so this channel's refresh is what remains queued.
            Device.ClearCommunication();
            Device.ScheduleAnalogInputDataRefresh(ChannelNumber);
            // Example: ChannelNumber 3 loads the twilight help page, and any other channel number
            // loads the brightness help page.
            HelpDisplayer.DisplayHelp(HelpDisplayer.HelpUtils.GetHelpSource(ChannelNumber == 3 ? "lanleLor.Calbevio.Help.CalbevioHelpTwilight_{0}.html" : "lanleLor.Calbevio.Help.HelpBrightness_{0}.html"));
        }
    }
}
