/*
 * Presents the rain channel, which has no thresholds. Its sensor error indicator starts hidden,
 * and the channel is enabled only when its configuration marks it as in use. OnEnter clears device
 * communication, queues a refresh of this channel and shows the rain help page.
 */
using System.Windows;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.Model;
using lanleLor.AnalogDevice.ViewModels;
using lanleLor.Base.Interfaces;
using lanleLor.Calbevio.Localization;
using lanleLor.Calbevio.Model;

namespace lanleLor.Calbevio.ViewModels
{
    public class RainViewModel : ChannelWithBorderViewModel
    {

        private readonly IHelpDisplayer _helpDisplayer;

        public RainViewModel(ChannelConfiguration channelConfiguration, IAnalogDevice device,
            IHelpDisplayer helpDisplayer)
            : base(channelConfiguration, device)
        {
            // Out-of-range readings are labelled with the "SensorError" text.
            OutOfRangeLabel = LocalizableStrings.GetValue(AnalogDevice.Localization.LocalizableStrings.Messages, "SensorError");
            SensorErrorVisibility = Visibility.Hidden;
            _helpDisplayer = helpDisplayer;
            IsEnabled = channelConfiguration.ChannelInUse == AnalogNoYes.Yes;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            Device.ClearCommunication();
            Device.ScheduleAnalogInputDataRefresh(ChannelNumber);
            _helpDisplayer.DisplayHelp(
                _helpDisplayer.HelpUtils.GetHelpSource("lanleLor.Calbevio.Help.CalbevioHelpRain_{0}.html"));
        }
    }
}
