/*
 * Groups the brightness channel view models on one tab. Entering the tab clears device
 * communication, queues an analog input refresh for each channel's number and shows the brightness
 * help page.
 */
using System.Collections.Generic;
using lanleLor.AnalogDevice.ViewModels;
using lanleLor.Base.Interfaces;
using lanleLor.Calbevio.Localization;
using lanleLor.Calbevio.Model;

namespace lanleLor.Calbevio.ViewModels
{
    public class BrightnessTabViewModel : CalbevioViewModelBase
    {

        private readonly IHelpDisplayer _helpDisplayer;

        public IEnumerable<ChannelViewModelBase> BrightnessViewModels { get; private set; }

        public BrightnessTabViewModel(ICalbevioDevice model, IEnumerable<ChannelViewModelBase> valueWithThresholds, IHelpDisplayer helpDisplayer)
            : base(model)
        {
            BrightnessViewModels = valueWithThresholds;
            _helpDisplayer = helpDisplayer;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            // Communication is cleared before the refreshes are queued, so the refreshes scheduled
            // below are not cleared along with it.
            Device.ClearCommunication();
            foreach (var brightnessviewModel in BrightnessViewModels)
            {
                Device.ScheduleAnalogInputDataRefresh(brightnessviewModel.ChannelNumber);
            }
            // The resource name is passed with its {0} placeholder unfilled; GetHelpSource
            // receives it as it stands.
            _helpDisplayer.DisplayHelp(_helpDisplayer.HelpUtils.GetHelpSource("lanleLor.Calbevio.Help.HelpBrightness_{0}.html"));
        }
    }
}
