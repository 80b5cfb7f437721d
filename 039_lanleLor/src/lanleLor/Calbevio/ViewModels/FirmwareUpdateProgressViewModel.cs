/*
 * Drives the busy dialog shown while a firmware update runs. It exposes the progress logger and
 * one button captioned Done, which is enabled only once the updater reports a final state. A
 * handler on the updater's PropertyChanged asks the cancel controller to re-check the button when
 * that happens. Pressing the button publishes a null busy-indicator event.
 */
using System.ComponentModel;
using System.Windows;
using lanleLor.Base.Events;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;
using lanleLor.Calbevio.FirmwareUpdate;
using lanleLor.Calbevio.Model;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.Calbevio.ViewModels
{
    public class FirmwareUpdateProgressViewModel : NotifyPropertyChanged, ICancellableViewModel
    {
        private readonly ICalbevioDevice _calbevioDevice;
        private readonly IEventAggregator _eventAggregator;
        private readonly PropertyChangedEventHandler _firmwareUpdaterPropertyChanged;

        public ICanCancelController CanCancelController { get; set; }

        public void Cancel()
        {
            // Publishing null rather than a view model is what the busy indicator receives when
            // this dialog's button is pressed.
            _calbevioDevice.FirmwareUpdater.PropertyChanged -= _firmwareUpdaterPropertyChanged;
            _eventAggregator.GetEvent<BusyIndicatorViewModelEvent>().Publish(null);
        }

        public bool CanCancel()
        {
            // A null state counts as unfinished, so Done stays disabled before the updater reports
            // any state.
            return _calbevioDevice.FirmwareUpdater.FirmwareUpdaterState != null && _calbevioDevice.FirmwareUpdater.FirmwareUpdaterState.IsFinalState;
        }

        public ViewModelBase AdditionalButtons { get; private set; }

        public string CancelButtonCaption => AnalogDevice.Localization.LocalizableStrings.Localized("Done");

        public Visibility CancelButtonVisibility => Visibility.Visible;

        public IFirmwareUpdateProgressLogger FirmwareUpdateProgressLogger { get; }

        public FirmwareUpdateProgressViewModel(ICalbevioDevice model, IFirmwareUpdateProgressLogger firmwareUpdateProgressLogger,
            IEventAggregator eventAggregator)
        {
            _calbevioDevice = model;
            _eventAggregator = eventAggregator;
            FirmwareUpdateProgressLogger = firmwareUpdateProgressLogger;
            _firmwareUpdaterPropertyChanged = (sender, args) =>
            {
                if (args.PropertyName == GetPropertyName<IFirmwareUpdater>(fu => fu.FirmwareUpdaterState) && _calbevioDevice.FirmwareUpdater.FirmwareUpdaterState != null && _calbevioDevice.FirmwareUpdater.FirmwareUpdaterState.IsFinalState)
                {
                    // CanCancelController must be assigned before a final state arrives; while it
                    // is still null this call throws.
                    CanCancelController.UpdateCancelButtonState();
                }
            };
            _calbevioDevice.FirmwareUpdater.PropertyChanged += _firmwareUpdaterPropertyChanged;
        }
    }
}
