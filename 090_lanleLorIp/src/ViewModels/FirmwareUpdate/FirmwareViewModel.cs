using System.Windows.Input;
using lanleLor.Base;
using lanleLor.Base.ViewModels;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Firmware.Firmwares;

namespace lanleLor.Ip.ViewModels.FirmwareUpdate
{
    /// <summary>One firmware of the IP firmware tab: its data, its ignore/download choices and a download command.</summary>
    public class FirmwareViewModel : ViewModelBase
    {
        public FirmwareViewModel(IFirmware firmware, IFirmwareProvider firmwareProvider)
        {
            Firmware = firmware;
            DownloadCommand = new DelegateBasedCommand(() => firmwareProvider.Download(new[] { Firmware }));
        }

        public IFirmware Firmware { get; }

        public ICommand DownloadCommand { get; }
    }

    /// <summary>The state of one firmware download.</summary>
    public enum FirmwareDownloadingState
    {
        NotStarted,
        InProgress,
        Done,
        Error
    }
}
