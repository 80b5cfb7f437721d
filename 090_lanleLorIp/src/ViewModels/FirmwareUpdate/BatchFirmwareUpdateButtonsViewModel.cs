using System;
using System.Windows;
using System.Windows.Input;
using lanleLor.Base;
using lanleLor.Base.ViewModels;

namespace lanleLor.Ip.ViewModels.FirmwareUpdate
{
    /// <summary>What the batch firmware update dialog shows: the update itself or the firewall instructions.</summary>
    public enum BatchFirmwareUpdateViewMode
    {
        FirmwareUpdate,
        FirewallInstructions
    }

    /// <summary>The buttons of the batch firmware update dialog: start, cancel, done and the firewall instructions toggle.</summary>
    public class BatchFirmwareUpdateButtonsViewModel : ViewModelBase
    {
        private readonly DelegateBasedCommand _startCommand;
        private Visibility _startButtonVisibility = Visibility.Visible;
        private Visibility _cancelButtonVisibility = Visibility.Visible;
        private Visibility _doneButtonVisibility = Visibility.Collapsed;
        private string _toggleModeButtonText;

        public BatchFirmwareUpdateButtonsViewModel(Action startAction, Action cancelAction, Action doneAction, Action toggleModeAction)
        {
            _startCommand = new DelegateBasedCommand(startAction);
            Cancel = new DelegateBasedCommand(cancelAction);
            Done = new DelegateBasedCommand(doneAction);
            ToggleMode = new DelegateBasedCommand(toggleModeAction);
        }

        public ICommand Start => _startCommand;
        public ICommand Cancel { get; }
        public ICommand Done { get; }
        public ICommand ToggleMode { get; }

        public bool StartEnabled
        {
            get => _startCommand.CanExecuteFlag;
            set { _startCommand.CanExecuteFlag = value; OnPropertyChanged(); }
        }

        public Visibility StartButtonVisibility
        {
            get => _startButtonVisibility;
            set { _startButtonVisibility = value; OnPropertyChanged(); }
        }

        public Visibility CancelButtonVisibility
        {
            get => _cancelButtonVisibility;
            set { _cancelButtonVisibility = value; OnPropertyChanged(); }
        }

        public Visibility DoneButtonVisibility
        {
            get => _doneButtonVisibility;
            set { _doneButtonVisibility = value; OnPropertyChanged(); }
        }

        public string ToggleModeButtonText
        {
            get => _toggleModeButtonText;
            set { _toggleModeButtonText = value; OnPropertyChanged(); }
        }
    }
}
