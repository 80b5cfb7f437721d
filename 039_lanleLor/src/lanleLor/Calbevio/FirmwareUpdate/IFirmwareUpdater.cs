/*
 * Runs a firmware update and notifies property changes. StartFirmwareUpdate blocks until a final
 * state is reached. After that, FirmwareUpdaterState is a final state, either BootDoneState or
 * ErrorState.
 */
using System.ComponentModel;
using lanleLor.Calbevio.Firmware;
using lanleLor.Calbevio.FirmwareUpdate.States;
using lanleLor.Calbevio.Model;

namespace lanleLor.Calbevio.FirmwareUpdate
{
    /// <summary>
    /// Service able to update firmware on WES/A:
    /// * Boot start
    /// * Send boot base
    /// * Send data
    /// * Send end
    /// </summary>
    public interface IFirmwareUpdater : INotifyPropertyChanged
    {
        IFirmwareUpdaterState FirmwareUpdaterState { get; }

        void StartFirmwareUpdate(Firmware.Firmware firmware, IFirmwareUpdateLogger firmwareUpdateLogger);
    }
}
