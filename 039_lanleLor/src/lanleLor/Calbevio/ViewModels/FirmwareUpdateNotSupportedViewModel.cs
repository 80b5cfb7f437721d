/*
 * Stands in for the firmware page when an update cannot be offered, and only exposes a localized
 * message limiting updates to Wesa31 sensors.
 */
using lanleLor.Base.ViewModels;
using lanleLor.Calbevio.Localization;
using lanleLor.Calbevio.Model;

namespace lanleLor.Calbevio.ViewModels
{
    public class FirmwareUpdateNotSupportedViewModel : CalbevioViewModelBase
    {
        public string Message { get; private set; }


        public FirmwareUpdateNotSupportedViewModel(ICalbevioDevice model)
            : base(model)
        {
            Message = LocalizableStrings.GetValue(LocalizableStrings.Messages, "FirmwareUpdateSupportedOnlyForWesa31");
        }

        public override void Dispose()
        {
        }
    }
}
