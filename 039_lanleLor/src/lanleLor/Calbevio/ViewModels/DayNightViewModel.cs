/*
 * Shows the day/night channel, which has no thresholds. Out-of-range readings are labelled as a
 * sensor dysfunction, and the channel is enabled only when configured in use. Entering refreshes
 * its analog input and shows the day/night help.
 */
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.Model;
using lanleLor.AnalogDevice.ViewModels;
using lanleLor.Base.Interfaces;
using lanleLor.Calbevio.Localization;

namespace lanleLor.Calbevio.ViewModels
{
    public class DayNightViewModel : ChannelWithBorderViewModel
    {
        private readonly IHelpDisplayer _helpDisplayer;
        public DayNightViewModel(ChannelConfiguration channelConfiguration, IAnalogDevice device, IHelpDisplayer helpDisplayer)
            : base(channelConfiguration, device)
        {
            OutOfRangeLabel = LocalizableStrings.GetValue(AnalogDevice.Localization.LocalizableStrings.Messages, "SensorDysfunction");
            _helpDisplayer = helpDisplayer;
            IsEnabled = channelConfiguration.ChannelInUse == AnalogNoYes.Yes;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            // The clear runs before the refresh is scheduled, so the refresh queued for this
            // channel survives it.
            Device.ClearCommunication();
            Device.ScheduleAnalogInputDataRefresh(ChannelNumber);
            _helpDisplayer.DisplayHelp(_helpDisplayer.HelpUtils.GetHelpSource("lanleLor.Calbevio.Help.CalbevioHelpDayNight_{0}.html"));
        }
    }
}
