/*
 * Backs a shutter channel's safety-alarm view. It exposes the status of three wind alarms, rain,
 * frost, forced operation and block as bindable Status values, alongside visibility switches and
 * commands. Update decodes a status byte array into the five alarm properties. The five
 * forced-operation commands send requests for this channel to the blind service, and a localized
 * notice appears when a request reports failure. SetReadWriteMode and SetForcedAndBlockStatus
 * share IsEnabled and the ForcedOperation and Lock values to decide which commands may run: the
 * forced-operation commands stay disabled while ForcedOperation is On, and the block commands
 * while Lock is On.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Pellabex.Utils;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Localization;
using Extension.NGFC.Model.Shutter;
using lanleLor;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;
using lanleLor.Utils;
using BitUtils = Pellabex.Utils.BitUtils;

namespace Extension.NGFC.ViewModels.Shutter
{
    /// <summary>
    /// Every property setter here assigns and then raises OnPropertyChanged with its own name, even
    /// when the new value equals the old one.
    /// </summary>
    public class SafetyAlarmsViewModel : ViewModelBase
    {
        /// <summary>
        /// Passed unchanged as the channel argument of every forced-operation request, so one
        /// instance always addresses a single channel.
        /// </summary>
        private readonly ushort _channelIndex;
        private readonly INgfcBlindService _blindService;
        private readonly INgfcBlindTemplateService _blindTemplateService;
        private readonly INgfcSafetyService _safetyService;
        private readonly IMessageBoxService _messageBoxService;

        /// <summary>
        /// Sent as the mode argument with all five forced-operation requests; nothing in this class
        /// assigns it, so it carries whatever value it holds from construction.
        /// </summary>
        private ForcedOperationMode _forcedOperationMode;

        private Visibility _weatherSafetyAlarmsVisibility;

        private Status _windAlarm1;
        private Status _windAlarm2;
        private Status _windAlarm3;
        private Status _rainAlarm;
        private Status _frostAlarm;

        private Status _forcedOperation;
        private Status _lock;
        private bool _positiveControlEnabled;
        private Visibility _blockOperationVisibility;
        private Visibility _windAlarm1Visibility;
        private Visibility _windAlarm2Visibility;
        private Visibility _windAlarm3Visibility;
        private Visibility _rainAlarmVisibility;
        private Visibility _frostAlarmVisibility;
        private Visibility _forcedOperationVisibility;
        private Visibility _activated1BitVisibility;
        private Visibility _activated2BitVisibility;

        /// <summary>
        /// The 1-bit pair and the three 2-bit commands each call one private method that differs
        /// from the others only in the boolean arguments it sends to the blind service.
        /// </summary>
        public ICommand Activate1BitForceOperationCommand { get; }
        public ICommand Deactivate1BitForceOperationCommand { get; }
        public ICommand ActivateOn2BitForceOperationCommand { get; }
        public ICommand ActivateOff2BitForceOperationCommand { get; }
        public ICommand Deactivate2BitForceOperationCommand { get; }

        /// <summary>
        /// These have getters only and the constructor does not create them, so they stay null;
        /// SetReadWriteMode therefore checks them for null before casting.
        /// </summary>
        public ICommand ActivateBlockCommand { get; }
        public ICommand DeactivateBlockCommand { get; }

        /// <summary>
        /// All four services are stored first and the five forced-operation commands are created
        /// before SetStatus runs, so later code that casts the commands to DelegateBasedCommand
        /// finds them non-null.
        /// </summary>
        internal SafetyAlarmsViewModel(ushort channelIndex, INgfcBlindService blindService,
            INgfcBlindTemplateService blindTemplateService, INgfcSafetyService safetyService,
            IMessageBoxService messageBoxService)
        {
            _blindService = blindService;
            _blindTemplateService = blindTemplateService;
            _safetyService = safetyService;
            _messageBoxService = messageBoxService;

            _channelIndex = channelIndex;

            Activate1BitForceOperationCommand = new DelegateBasedCommand(Activate1BitForceOperation);
            Deactivate1BitForceOperationCommand = new DelegateBasedCommand(Deactivate1BitForceOperation);
            ActivateOn2BitForceOperationCommand = new DelegateBasedCommand(ActivateOn2BitForceOperation);
            ActivateOff2BitForceOperationCommand = new DelegateBasedCommand(ActivateOff2BitForceOperation);
            Deactivate2BitForceOperationCommand = new DelegateBasedCommand(Deactivate2BitForceOperation);

            SetStatus();
        }

        /// <summary>
        /// Applies the read-write switch to the commands in two passes: first every existing
        /// command gets CanExecuteFlag = isEnabled, then the current ForcedOperation and Lock
        /// values can turn groups back off.
        /// </summary>
        internal void SetReadWriteMode(bool isEnabled)
        {
            // IsEnabled is kept on the base class so SetForcedAndBlockStatus can later restore
            // flags to the same value.
            IsEnabled = isEnabled;

            ((DelegateBasedCommand)Activate1BitForceOperationCommand).CanExecuteFlag = IsEnabled;
            ((DelegateBasedCommand)Deactivate1BitForceOperationCommand).CanExecuteFlag = IsEnabled;
            ((DelegateBasedCommand)ActivateOn2BitForceOperationCommand).CanExecuteFlag = IsEnabled;
            ((DelegateBasedCommand)ActivateOff2BitForceOperationCommand).CanExecuteFlag = IsEnabled;
            ((DelegateBasedCommand)Deactivate2BitForceOperationCommand).CanExecuteFlag = IsEnabled;

            // The block commands may be null, so each one is touched only when present.
            if (ActivateBlockCommand != null)
                ((DelegateBasedCommand)ActivateBlockCommand).CanExecuteFlag = IsEnabled;
            if (DeactivateBlockCommand != null)
                ((DelegateBasedCommand)DeactivateBlockCommand).CanExecuteFlag = IsEnabled;

            // Forced operation being On overrides read-write mode: with isEnabled true and
            // ForcedOperation On all five flags become false, while with Off or ForceOn they
            // become true.
            if (ForcedOperation == Status.On)
            {
                ((DelegateBasedCommand)Activate1BitForceOperationCommand).CanExecuteFlag = false;
                ((DelegateBasedCommand)Deactivate1BitForceOperationCommand).CanExecuteFlag = false;
                ((DelegateBasedCommand)ActivateOn2BitForceOperationCommand).CanExecuteFlag = false;
                ((DelegateBasedCommand)ActivateOff2BitForceOperationCommand).CanExecuteFlag = false;
                ((DelegateBasedCommand)Deactivate2BitForceOperationCommand).CanExecuteFlag = false;
            }
            else
            {
                ((DelegateBasedCommand)Activate1BitForceOperationCommand).CanExecuteFlag = IsEnabled;
                ((DelegateBasedCommand)Deactivate1BitForceOperationCommand).CanExecuteFlag = IsEnabled;
                ((DelegateBasedCommand)ActivateOn2BitForceOperationCommand).CanExecuteFlag = IsEnabled;
                ((DelegateBasedCommand)ActivateOff2BitForceOperationCommand).CanExecuteFlag = IsEnabled;
                ((DelegateBasedCommand)Deactivate2BitForceOperationCommand).CanExecuteFlag = IsEnabled;
            }

            // If either block command is missing, the Lock check below is skipped entirely.
            if (ActivateBlockCommand == null || DeactivateBlockCommand == null)
                return;

            // Same rule as above for the block pair: Lock On disables both, any other Lock value
            // restores IsEnabled.
            if (Lock == Status.On)
            {
                ((DelegateBasedCommand)ActivateBlockCommand).CanExecuteFlag = false;
                ((DelegateBasedCommand)DeactivateBlockCommand).CanExecuteFlag = false;
            }
            else
            {
                ((DelegateBasedCommand)ActivateBlockCommand).CanExecuteFlag = IsEnabled;
                ((DelegateBasedCommand)DeactivateBlockCommand).CanExecuteFlag = IsEnabled;
            }
        }

        /// <summary>
        /// Sends an activate request (true) for the 1-bit forced operation; a false result from the
        /// service triggers the notice in ShowMessageBox.
        /// </summary>
        private void Activate1BitForceOperation()
        {
            bool isOk = _blindService.Set1BitForcedOperation(_channelIndex, true, _forcedOperationMode);
            ShowMessageBox(isOk);
        }

        /// <summary>
        /// Same request as activation but with false, to deactivate the 1-bit forced operation.
        /// </summary>
        private void Deactivate1BitForceOperation()
        {
            bool isOk = _blindService.Set1BitForcedOperation(_channelIndex, false, _forcedOperationMode);
            ShowMessageBox(isOk);
        }

        /// <summary>
        /// The 2-bit requests take two booleans: this one sends (true, true), ActivateOff sends
        /// (true, false) and Deactivate sends (false, false).
        /// </summary>
        private void ActivateOn2BitForceOperation()
        {
            bool isOk = _blindService.Set2BitForcedOperation(_channelIndex, true, true, _forcedOperationMode);
            ShowMessageBox(isOk);
        }

        private void ActivateOff2BitForceOperation()
        {
            bool isOk = _blindService.Set2BitForcedOperation(_channelIndex, true, false, _forcedOperationMode);
            ShowMessageBox(isOk);
        }

        private void Deactivate2BitForceOperation()
        {
            bool isOk = _blindService.Set2BitForcedOperation(_channelIndex, false, false, _forcedOperationMode);
            ShowMessageBox(isOk);
        }

        /// <summary>
        /// The argument is the service's success result despite its name: false shows the localized
        /// NgfcNotEnabledInEts text with an empty caption, and true shows nothing.
        /// </summary>
        private void ShowMessageBox(bool isEnabled)
        {
            if (!isEnabled)
            {
                _messageBoxService.ShowInformation(LocalizableStrings.Messages["NgfcNotEnabledInEts"].ToString(), string.Empty, true);
            }
        }

        private void SetStatus()
        {
        }

        /// <summary>
        /// Derives ForcedOperation and Lock from two status bytes, using bit positions supplied by
        /// the caller. The first byte wins: if forcedOperationBit is set there, the result is On;
        /// otherwise, if it is set in mirerenForcedAndBlockBits, the result is ForceOn; otherwise
        /// Off. blockOperationBit is read the same way for Lock.
        /// </summary>
        private void SetForcedAndBlockStatus(byte forcedAndBlockBits, byte mirerenForcedAndBlockBits, byte forcedOperationBit, byte blockOperationBit)
        {
            if (BitUtils.IsBitSet(forcedAndBlockBits, forcedOperationBit))
            {
                ForcedOperation = Status.On;
            }
            else if (BitUtils.IsBitSet(mirerenForcedAndBlockBits, forcedOperationBit))
                ForcedOperation = Status.ForceOn;
            else
                ForcedOperation = Status.Off;

            if (BitUtils.IsBitSet(forcedAndBlockBits, blockOperationBit))
            {
                Lock = Status.On;
            }
            else if (BitUtils.IsBitSet(mirerenForcedAndBlockBits, blockOperationBit))
                Lock = Status.ForceOn;
            else
                Lock = Status.Off;

            // The status properties are assigned directly, but the command flag updates are handed
            // to DispatcherUtil.Invoke at Normal priority. They follow the same On-disables,
            // otherwise-IsEnabled rule as SetReadWriteMode.
            DispatcherUtil.Invoke(() =>
            {
                if (ForcedOperation == Status.On)
                {
                    ((DelegateBasedCommand)Activate1BitForceOperationCommand).CanExecuteFlag = false;
                    ((DelegateBasedCommand)Deactivate1BitForceOperationCommand).CanExecuteFlag = false;
                    ((DelegateBasedCommand)ActivateOn2BitForceOperationCommand).CanExecuteFlag = false;
                    ((DelegateBasedCommand)ActivateOff2BitForceOperationCommand).CanExecuteFlag = false;
                    ((DelegateBasedCommand)Deactivate2BitForceOperationCommand).CanExecuteFlag = false;
                }
                else
                {
                    ((DelegateBasedCommand)Activate1BitForceOperationCommand).CanExecuteFlag = IsEnabled;
                    ((DelegateBasedCommand)Deactivate1BitForceOperationCommand).CanExecuteFlag = IsEnabled;
                    ((DelegateBasedCommand)ActivateOn2BitForceOperationCommand).CanExecuteFlag = IsEnabled;
                    ((DelegateBasedCommand)ActivateOff2BitForceOperationCommand).CanExecuteFlag = IsEnabled;
                    ((DelegateBasedCommand)Deactivate2BitForceOperationCommand).CanExecuteFlag = IsEnabled;
                }
                // Unlike SetReadWriteMode, this block casts the block commands without a null
                // check.
                if (Lock == Status.On)
                {
                    ((DelegateBasedCommand)ActivateBlockCommand).CanExecuteFlag = false;
                    ((DelegateBasedCommand)DeactivateBlockCommand).CanExecuteFlag = false;
                }
                else
                {
                    ((DelegateBasedCommand)ActivateBlockCommand).CanExecuteFlag = IsEnabled;
                    ((DelegateBasedCommand)DeactivateBlockCommand).CanExecuteFlag = IsEnabled;
                }
            }, DispatcherPriority.Normal);
        }


        /// <summary>
        /// Requires data to hold at least five bytes, read in fixed order: indices 0 to 2 are wind
        /// alarms 1 to 3, index 3 is rain and index 4 is frost. A shorter array throws on indexing.
        /// </summary>
        internal void Update(byte[] data)
        {
            // When the weather section is collapsed, the method returns before reading data, and
            // all five alarm properties keep their previous values.
            if (WeatherSafetyAlarmsVisibility == Visibility.Collapsed)
            {
                return;
            }

            byte windAlarm1Status = data[0];

            // Bit 0 takes priority over bit 4: a byte with bit 0 set reads On whatever bit 4
            // holds, one with only bit 4 set reads ForceOn, and one with neither reads Off
            // regardless of its other bits.
            if (BitUtils.IsBitSet(windAlarm1Status, 0))
                WindAlarm1 = Status.On;
            else if (!BitUtils.IsBitSet(windAlarm1Status, 0) && BitUtils.IsBitSet(windAlarm1Status, 4))
                WindAlarm1 = Status.ForceOn;
            else
                WindAlarm1 = Status.Off;

            // Byte 1 drives WindAlarm2 with the same bit 0 and bit 4 rule.
            byte windAlarm2Status = data[1];

            if (BitUtils.IsBitSet(windAlarm2Status, 0))
                WindAlarm2 = Status.On;
            else if (!BitUtils.IsBitSet(windAlarm2Status, 0) && BitUtils.IsBitSet(windAlarm2Status, 4))
                WindAlarm2 = Status.ForceOn;
            else
                WindAlarm2 = Status.Off;

            // Byte 2 drives WindAlarm3 with the same rule.
            byte windAlarm3Status = data[2];

            if (BitUtils.IsBitSet(windAlarm3Status, 0))
                WindAlarm3 = Status.On;
            else if (!BitUtils.IsBitSet(windAlarm3Status, 0) && BitUtils.IsBitSet(windAlarm3Status, 4))
                WindAlarm3 = Status.ForceOn;
            else
                WindAlarm3 = Status.Off;

            // Byte 3 drives RainAlarm with the same rule.
            byte rainAlarmStatus = data[3];

            if (BitUtils.IsBitSet(rainAlarmStatus, 0))
                RainAlarm = Status.On;
            else if (!BitUtils.IsBitSet(rainAlarmStatus, 0) && BitUtils.IsBitSet(rainAlarmStatus, 4))
                RainAlarm = Status.ForceOn;
            else
                RainAlarm = Status.Off;

            // Byte 4 drives FrostAlarm with the same rule; this is the last index Update reads.
            byte frostAlarmStatus = data[4];
            if (BitUtils.IsBitSet(frostAlarmStatus, 0))
                FrostAlarm = Status.On;
            else if (!BitUtils.IsBitSet(frostAlarmStatus, 0) && BitUtils.IsBitSet(frostAlarmStatus, 4))
                FrostAlarm = Status.ForceOn;
            else
                FrostAlarm = Status.Off;
        }

        /// <summary>
        /// The only visibility value this class reads itself, and it decides whether Update decodes
        /// anything.
        /// </summary>
        public Visibility WeatherSafetyAlarmsVisibility
        {
            get => _weatherSafetyAlarmsVisibility;
            set
            {
                _weatherSafetyAlarmsVisibility = value;
                OnPropertyChanged("WeatherSafetyAlarmsVisibility");
            }
        }

        /// <summary>
        /// Because every setter notifies unconditionally, each Update that gets past the visibility
        /// check raises five change notifications even when nothing changed.
        /// </summary>
        public Status WindAlarm1
        {
            get => _windAlarm1;
            set
            {
                _windAlarm1 = value;
                OnPropertyChanged("WindAlarm1");
            }
        }

        public Status WindAlarm2
        {
            get => _windAlarm2;
            set
            {
                _windAlarm2 = value;
                OnPropertyChanged("WindAlarm2");
            }
        }

        public Status WindAlarm3
        {
            get => _windAlarm3;
            set
            {
                _windAlarm3 = value;
                OnPropertyChanged("WindAlarm3");
            }
        }

        public Status RainAlarm
        {
            get => _rainAlarm;
            set
            {
                _rainAlarm = value;
                OnPropertyChanged("RainAlarm");
            }
        }

        public Status FrostAlarm
        {
            get => _frostAlarm;
            set
            {
                _frostAlarm = value;
                OnPropertyChanged("FrostAlarm");
            }
        }

        /// <summary>
        /// SetReadWriteMode and SetForcedAndBlockStatus read this value to gate the
        /// forced-operation commands. Assigning it from outside does not re-evaluate the command
        /// flags on its own.
        /// </summary>
        public Status ForcedOperation
        {
            get => _forcedOperation;
            set
            {
                _forcedOperation = value;
                OnPropertyChanged("ForcedOperation");
            }
        }

        /// <summary>
        /// Gates the block commands in the same way; setting it alone leaves their flags as they
        /// were.
        /// </summary>
        public Status Lock
        {
            get => _lock;
            set
            {
                _lock = value;
                OnPropertyChanged("Lock");
            }
        }

        /// <summary>
        /// A bindable flag that follows the same store-then-notify pattern; no method in this class
        /// reads it.
        /// </summary>
        public bool PositiveControlEnabled
        {
            get => _positiveControlEnabled;
            set
            {
                _positiveControlEnabled = value;
                OnPropertyChanged("PositiveControlEnabled");
            }
        }

        /// <summary>
        /// This and the following visibility properties are only stored and announced; no logic in
        /// this class branches on them.
        /// </summary>
        public Visibility BlockOperationVisibility
        {
            get => _blockOperationVisibility;
            set
            {
                _blockOperationVisibility = value;
                OnPropertyChanged("BlockOperationVisibility");
            }
        }

        public Visibility WindAlarm1Visibility
        {
            get => _windAlarm1Visibility;
            set
            {
                _windAlarm1Visibility = value;
                OnPropertyChanged("WindAlarm1Visibility");
            }
        }

        public Visibility WindAlarm2Visibility
        {
            get => _windAlarm2Visibility;
            set
            {
                _windAlarm2Visibility = value;
                OnPropertyChanged("WindAlarm2Visibility");
            }
        }

        public Visibility WindAlarm3Visibility
        {
            get => _windAlarm3Visibility;
            set
            {
                _windAlarm3Visibility = value;
                OnPropertyChanged("WindAlarm3Visibility");
            }
        }

        public Visibility RainAlarmVisibility
        {
            get => _rainAlarmVisibility;
            set
            {
                _rainAlarmVisibility = value;
                OnPropertyChanged("RainAlarmVisibility");
            }
        }

        public Visibility FrostAlarmVisibility
        {
            get => _frostAlarmVisibility;
            set
            {
                _frostAlarmVisibility = value;
                OnPropertyChanged("FrostAlarmVisibility");
            }
        }

        public Visibility ForcedOperationVisibility
        {
            get => _forcedOperationVisibility;
            set
            {
                _forcedOperationVisibility = value;
                OnPropertyChanged("ForcedOperationVisibility");
            }
        }

        public Visibility Activated1BitVisibility
        {
            get => _activated1BitVisibility;
            set
            {
                _activated1BitVisibility = value;
                OnPropertyChanged("Activated1BitVisibility");
            }
        }

        public Visibility Activated2BitVisibility
        {
            get => _activated2BitVisibility;
            set
            {
                _activated2BitVisibility = value;
                OnPropertyChanged("Activated2BitVisibility");
            }
        }
    }
}
