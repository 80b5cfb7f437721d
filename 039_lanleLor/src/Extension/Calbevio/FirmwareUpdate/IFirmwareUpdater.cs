/*
 * Runs a firmware update to its end and exposes the current state with change notification, so a
 * view can follow each state switch.
 */
using System.ComponentModel;
using Extension.Calbevio.Firmware;
using Extension.Calbevio.FirmwareUpdate.States;

namespace Extension.Calbevio.FirmwareUpdate
{
    public interface IFirmwareUpdater: INotifyPropertyChanged
    {
        IFirmwareUpdaterState FirmwareUpdaterState { get; }

        void StartFirmwareUpdate(Firmware.Firmware firmware, IFirmwareUpdateLogger firmwareUpdateLogger);
    }
}
