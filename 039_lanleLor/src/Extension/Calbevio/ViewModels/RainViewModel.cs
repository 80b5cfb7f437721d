/*
 * Status page for the rain channel. It shows the channel through its base class, is enabled only
 * when the channel is configured as in use, and shows the rain help page on entry.
 */
using System.Windows;
using Extension.Calbevio.Localization;
using lanleLor.AnalogDevice;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.Model;
using lanleLor.AnalogDevice.ViewModels;
using lanleLor.Base.Interfaces;

namespace Extension.Calbevio.ViewModels
{
    public class RainViewModel : ChannelWithBorderViewModel
    {
        private readonly IHelpDisplayer _helpDisplayer;

        public RainViewModel(ChannelConfiguration channelConfiguration, IAnalogDevice device, IHelpDisplayer helpDisplayer)
            : base(channelConfiguration, device)
        {
            // Out-of-range readings are labelled with the SensorError text, and the sensor error
            // indication starts collapsed.
            OutOfRangeLabel = LocalizableStrings.GetValue(lanleLor.AnalogDevice.Localization.LocalizableStrings.Messages,"SensorError");
            SensorErrorVisibility = Visibility.Collapsed;
            _helpDisplayer = helpDisplayer;
            IsEnabled = channelConfiguration.ChannelInUse == AnalogNoYes.Yes;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            // Clears communication before scheduling the refresh of this page's channel.
            Device.ClearCommunication();
            Device.ScheduleAnalogInputDataRefresh(ChannelNumber);
            _helpDisplayer.DisplayHelp(_helpDisplayer.HelpUtils.GetHelpSource("Extension.Calbevio.Help.CalbevioHelpRain_{0}.html"));
        }
    }
}
