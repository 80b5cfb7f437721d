/*
 * Backs a control panel for one shading output channel and sends each command to either the
 * shutter service or the blind service, depending on the isShutter flag fixed at construction. The
 * constructor first runs SetControl. SetControl starts a 100 ms stopwatch display timer, reads
 * channel parameters from the basic and template services, and registers callbacks that turn raw
 * byte replies into position, validity, limit and travel-time properties. Only after that are the
 * commands built; MoveUp and MoveDown restart the shared stopwatch and Stop halts it. Each service
 * call returns a bool, and a false result shows an information message. SetReadWriteMode gates all
 * commands at once, and Clear stops the timer and stopwatch.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using Pellabex.Utils;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Devices;
using Extension.NGFC.Localization;
using Extension.NGFC.Model.Shutter;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;

namespace Extension.NGFC.ViewModels.Shutter;

public class ControlViewModel : ViewModelBase
{
    #region Fields
    /// <summary>
    /// Blind-side service; every command and SetControl use it when _isShutter is false.
    /// </summary>
    private readonly INgfcBlindService _blindService;
    private readonly INgfcBlindTemplateService _blindTemplateService;
    /// <summary>
    /// Shutter-side service; used instead of the blind service when _isShutter is true.
    /// </summary>
    private readonly INgfcShutterService _shutterService;
    private readonly INgfcShutterTemplateService _shutterTemplateService;
    private readonly IMessageBoxService _messageBoxService;
    /// <summary>
    /// Set once at construction and never changed; every command and SetControl branch on it, so
    /// one instance only ever talks to one of the two service pairs.
    /// </summary>
    private readonly bool _isShutter;

    private NgfcDevice _ngfcDevice;
    /// <summary>
    /// Supplies GeneralMotorInMotionStatus, read inside the device callbacks and the Stop command;
    /// it decides whether position statuses are reported and whether Stop is sent at all.
    /// </summary>
    private BlindShutterOutputTab _shadingOutputTab;
    /// <summary>
    /// Channel passed to the service calls in SetControl and RunTravelTimeDetection; the command
    /// lambdas use the constructor parameter of the same value instead.
    /// </summary>
    private ushort _channelIndex;
    /// <summary>
    /// Created in SetControl and ticking every 100 ms until Clear; each tick refreshes
    /// StopWatchValue from _stopwatch.
    /// </summary>
    private Timer _timer;
    /// <summary>
    /// Measures time since the last MoveUp or MoveDown; Stop halts it, so the displayed value then
    /// stays at the measured duration.
    /// </summary>
    private Stopwatch _stopwatch;

    private int _positionHeight;
    private int _positionSlat;
    private string _positionHeightRendered;
    private string _positionSlatRendered;
    private Status _positionValid;
    private Status _slatValid;
    private Status _limitedTravelRange;
    private Status _upperPosition;
    private Status _lowerPosition;
    private bool _isLimitedTravelRangeEnabled;
    private string _startCalibrationText;
    private string _toggleTravelRangeButtonText;
    private Visibility _slatsOperationsVisibility;
    private bool _slatsAvailable;
    private bool _isWorkingPositionEnabled;
    private ushort _slatTurnTime;
    private byte _slatSteps;
    private string _totalTravelTimeDown;
    private string _totalTravelTimeUp;
    private int _desiredPositionHeight;
    private int _desiredPositionSlat;
    private Visibility _calibrationVisibility;
    private bool _stopWatchEnabled;
    private string _stopWatchValue;
    private bool _isNotReadOnlyMode;
    #endregion

    #region Properties
    public ICommand MoveUp { get; }
    public ICommand MoveDown { get; }
    public ICommand StepUp { get; }
    public ICommand StepDown { get; }
    public ICommand Stop { get; }

    public ICommand MoveToHeightPosition { get; }
    public ICommand MoveToSlatPosition { get; }
    public ICommand WorkingPositionCommand { get; }

    public ICommand TriggerCalibrationOrReferenceTravel { get; }
    public ICommand ToggleLimitedTravelRange { get; }

    public int PositionHeight
    {
        get => _positionHeight;
        set
        {
            _positionHeight = value;
            OnPropertyChanged("PositionHeight");
        }
    }
    public int PositionSlat
    {
        get => _positionSlat;
        set
        {
            _positionSlat = value;
            OnPropertyChanged("PositionSlat");
        }
    }

    public string PositionHeightRendered
    {
        get => _positionHeightRendered;
        set
        {
            _positionHeightRendered = value;
            OnPropertyChanged("PositionHeightRendered");
        }
    }
    public string PositionSlatRendered
    {
        get => _positionSlatRendered;
        set
        {
            _positionSlatRendered = value;
            OnPropertyChanged("PositionSlatRendered");
        }
    }
    /// <summary>
    /// OK only when the device flags a valid position and the motor is not reported in motion; the
    /// position handlers use it to decide whether LowerPosition and UpperPosition get real
    /// statuses.
    /// </summary>
    public Status PositionValid
    {
        get => _positionValid;
        set
        {
            _positionValid = value;
            OnPropertyChanged("PositionValid");
        }
    }
    public Status SlatValid
    {
        get => _slatValid;
        set
        {
            _slatValid = value;
            OnPropertyChanged("SlatValid");
        }
    }
    public Status LimitedTravelRange
    {
        get => _limitedTravelRange;
        set
        {
            _limitedTravelRange = value;
            OnPropertyChanged("LimitedTravelRange");
        }
    }
    public Status UpperPosition
    {
        get => _upperPosition;
        set
        {
            _upperPosition = value;
            OnPropertyChanged("UpperPosition");
        }
    }
    public Status LowerPosition
    {
        get => _lowerPosition;
        set
        {
            _lowerPosition = value;
            OnPropertyChanged("LowerPosition");
        }
    }
    public bool IsLimitedTravelRangeEnabled
    {
        get => _isLimitedTravelRangeEnabled;
        set
        {
            _isLimitedTravelRangeEnabled = value;
            OnPropertyChanged("IsLimitedTravelRangeEnabled");
        }
    }
    /// <summary>
    /// Set in SetControl to the calibration text when travel times are detected and to the
    /// reference-movement text otherwise; the command itself chooses its travel type by device
    /// capability, not by this text.
    /// </summary>
    public string StartCalibrationOrReferenceMovementText
    {
        get => _startCalibrationText;
        set
        {
            _startCalibrationText = value;
            OnPropertyChanged("StartCalibrationOrReferenceMovementText");
        }
    }
    /// <summary>
    /// Filled by the internal-values handlers from the current LimitedTravelRange.
    /// </summary>
    public string ToggleTravelRangeButtonText
    {
        get => _toggleTravelRangeButtonText;
        set
        {
            _toggleTravelRangeButtonText = value;
            OnPropertyChanged("ToggleTravelRangeButtonText");
        }
    }
    public Visibility SlatsOperationsVisibility
    {
        get => _slatsOperationsVisibility;
        set
        {
            _slatsOperationsVisibility = value;
            OnPropertyChanged("SlatsOperationsVisibility");
        }
    }
    public bool SlatsAvailable
    {
        get => _slatsAvailable;
        set
        {
            _slatsAvailable = value;
            OnPropertyChanged("SlatsAvailable");
        }
    }

    public bool IsWorkingPositionEnabled
    {
        get => _isWorkingPositionEnabled;
        set
        {
            _isWorkingPositionEnabled = value;
            OnPropertyChanged("IsWorkingPositionEnabled");
        }
    }
    public ushort SlatTurnTime
    {
        get => _slatTurnTime;
        set
        {
            _slatTurnTime = value;
            OnPropertyChanged("SlatTurnTime");
        }
    }
    public byte SlatSteps
    {
        get => _slatSteps;
        set
        {
            _slatSteps = value;
            OnPropertyChanged("SlatSteps");
        }
    }

    /// <summary>
    /// Holds either a one-decimal number of seconds or the localized unknown text, which is why it
    /// is a string.
    /// </summary>
    public string TotalTravelTimeDown
    {
        get => _totalTravelTimeDown;
        set
        {
            _totalTravelTimeDown = value;
            OnPropertyChanged("TotalTravelTimeDown");
        }
    }
    public string TotalTravelTimeUp
    {
        get => _totalTravelTimeUp;
        set
        {
            _totalTravelTimeUp = value;
            OnPropertyChanged("TotalTravelTimeUp");
        }
    }
    /// <summary>
    /// Target height entered by the user; narrowed to byte when MoveToHeightPosition runs.
    /// </summary>
    public int DesiredPositionHeight
    {
        get => _desiredPositionHeight;
        set
        {
            _desiredPositionHeight = value;
            OnPropertyChanged("DesiredPositionHeight");
        }
    }
    public int DesiredPositionSlat
    {
        get => _desiredPositionSlat;
        set
        {
            _desiredPositionSlat = value;
            OnPropertyChanged("DesiredPositionSlat");
        }
    }
    public Visibility CalibrationVisibility
    {
        get => _calibrationVisibility;
        set
        {
            _calibrationVisibility = value;
            OnPropertyChanged("CalibrationVisibility");
        }
    }

    /// <summary>
    /// Turning this off resets StopWatchValue to a dash before the change is announced;
    /// Timer_Elapsed also writes the dash on every tick while it is off, so the value stays blank.
    /// </summary>
    public bool StopWatchEnabled
    {
        get => _stopWatchEnabled;
        set
        {
            _stopWatchEnabled = value;
            if (!_stopWatchEnabled) StopWatchValue = "-";
            OnPropertyChanged("StopWatchEnabled");
        }
    }

    public string StopWatchValue
    {
        get => _stopWatchValue;
        set
        {
            _stopWatchValue = value;
            OnPropertyChanged("StopWatchValue");
        }
    }

    /// <summary>
    /// Mirror of IsEnabled, kept in step by SetReadWriteMode and announced as a separate notifying
    /// property.
    /// </summary>
    public bool IsNotReadOnlyMode
    {
        get => _isNotReadOnlyMode;
        set
        {
            _isNotReadOnlyMode = value;
            OnPropertyChanged("IsNotReadOnlyMode");
        }
    }
    #endregion

    /// <summary>
    /// Stores the channel context and services, then calls SetControl before creating the commands.
    /// </summary>
    internal ControlViewModel(NgfcDevice ngfcDevice, BlindShutterOutputTab shadingOutputTab, ushort channelIndex, INgfcBlindService blindService, INgfcBlindTemplateService blindTemplateService, INgfcShutterService shutterService, INgfcShutterTemplateService shutterTemplateService, IMessageBoxService messageBoxService, bool isShutter)
    {
        _ngfcDevice = ngfcDevice;
        _shadingOutputTab = shadingOutputTab;
        _channelIndex = channelIndex;

        _blindService = blindService;
        _blindTemplateService = blindTemplateService;
        _shutterService = shutterService;
        _shutterTemplateService = shutterTemplateService;
        _messageBoxService = messageBoxService;
        _isShutter = isShutter;

        // Must run before any command executes, because it creates the stopwatch and timer that
        // the movement commands read, and it sets the initial property values and device
        // callbacks.
        SetControl();

        // Resets the stopwatch to zero and starts it, so the displayed time measures this upward
        // run only, then requests the move; a false result from the service shows the not-enabled
        // message.
        MoveUp = new DelegateBasedCommand(() =>
        {
            _stopwatch.Reset();
            _stopwatch.Start();

            if (_isShutter)
            {
                var state = _shutterService.MoveUp(channelIndex);
                ShowMessageBox(state);
            }
            else
            {
                var state = _blindService.MoveUp(channelIndex);
                ShowMessageBox(state);
            }
        });

        MoveDown = new DelegateBasedCommand(() =>
        {
            _stopwatch.Reset();
            _stopwatch.Start();

            if (_isShutter)
            {
                var state = _shutterService.MoveDown(channelIndex);
                ShowMessageBox(state);
            }
            else
            {
                var state = _blindService.MoveDown(channelIndex);
                ShowMessageBox(state);
            }
        });

        // The stopwatch is halted in every case, but the stop request is sent only while the
        // output tab reports the motor in motion (Status.OK); when the motor is idle nothing is
        // sent and no message appears.
        Stop = new DelegateBasedCommand(() =>
        {
            _stopwatch.Stop();

            if (shadingOutputTab.GeneralMotorInMotionStatus == Status.OK)
            {
                if (_isShutter)
                {
                    var state = _shutterService.Stop(channelIndex);
                    ShowMessageBox(state);
                }
                else
                {
                    var state = _blindService.Stop(channelIndex);
                    ShowMessageBox(state);
                }
            }
        });

        // Step commands leave the stopwatch untouched, so its display keeps whatever the last full
        // move produced.
        StepUp = new DelegateBasedCommand(() =>
        {
            if (_isShutter)
            {
                var state = _shutterService.StepUp(channelIndex);
                ShowMessageBox(state);
            }
            else
            {
                var state = _blindService.StepUp(channelIndex);
                ShowMessageBox(state);
            }
        });

        StepDown = new DelegateBasedCommand(() =>
        {
            if (_isShutter)
            {
                var state = _shutterService.StepDown(channelIndex);
                ShowMessageBox(state);
            }
            else
            {
                var state = _blindService.StepDown(channelIndex);
                ShowMessageBox(state);
            }
        });

        // Picks the travel type from the device capability: with HasTriggerCalibrationMovement a
        // shutter gets a calibration travel, otherwise a reference travel; a blind receives
        // TriggerReferenceTravel in both branches.
        TriggerCalibrationOrReferenceTravel = new DelegateBasedCommand(() =>
        {
            if (ngfcDevice.Capabilities.HasTriggerCalibrationMovement)
            {
                if (_isShutter)
                {
                    var state = _shutterService.TriggerCalibrationTravel(channelIndex);
                    ShowMessageBox(state);
                }
                else
                {
                    var state = _blindService.TriggerReferenceTravel(channelIndex);
                    ShowMessageBox(state);
                }
            }
            else
            {
                if (_isShutter)
                {
                    var state = _shutterService.TriggerReferenceTravel(channelIndex);
                    ShowMessageBox(state);
                }
                else
                {
                    var state = _blindService.TriggerReferenceTravel(channelIndex);
                    ShowMessageBox(state);
                }
            }
        });

        // DesiredPositionHeight is an int narrowed to byte; in an unchecked context only the low
        // eight bits survive, so 300 becomes 44 and -1 becomes 255.
        MoveToHeightPosition = new DelegateBasedCommand(() =>
        {
            if (_isShutter)
            {
                var state = _shutterService.MoveToHeightPosition(channelIndex, (byte)DesiredPositionHeight);
                ShowMessageBox(state);
            }
            else
            {
                var state = _blindService.MoveToHeightPosition(channelIndex, (byte)DesiredPositionHeight);
                ShowMessageBox(state);
            }
        });

        // The same byte narrowing applies to DesiredPositionSlat; this command also exists for
        // shutters, though SetControl collapses SlatsOperationsVisibility for them.
        MoveToSlatPosition = new DelegateBasedCommand(() =>
        {
            if (_isShutter)
            {
                var state = _shutterService.MoveToSlatPosition(channelIndex, (byte)DesiredPositionSlat);
                ShowMessageBox(state);
            }
            else
            {
                var state = _blindService.MoveToSlatPosition(channelIndex, (byte)DesiredPositionSlat);
                ShowMessageBox(state);
            }
        });

        WorkingPositionCommand = new DelegateBasedCommand(() =>
        {
            if (_isShutter)
            {
                var state = _shutterService.SetWorkingPosition(channelIndex);
                ShowMessageBox(state);
            }
            else
            {
                var state = _blindService.SetWorkingPosition(channelIndex);
                ShowMessageBox(state);
            }
        });

        // Sends the opposite of the current state: when LimitedTravelRange is OK (limit active) it
        // passes false, otherwise true; LimitedTravelRange is written by the GetLimitIsActive
        // handler in SetControl.
        ToggleLimitedTravelRange = new DelegateBasedCommand(() =>
        {
            if (_isShutter)
            {
                var state = _shutterService.LimitTravelRange(channelIndex, LimitedTravelRange != Status.OK);
                ShowMessageBox(state);
            }
            else
            {
                var state = _blindService.LimitTravelRange(channelIndex, LimitedTravelRange != Status.OK);
                ShowMessageBox(state);
            }
        });
    }

    /// <summary>
    /// Switches between interactive and read-only mode: the base IsEnabled flag, the CanExecuteFlag
    /// of all ten commands and IsNotReadOnlyMode all receive the same value, so no command stays
    /// enabled while the panel is read-only.
    /// </summary>
    internal void SetReadWriteMode(bool isEnabled)
    {
        IsEnabled = isEnabled;
        ((DelegateBasedCommand)this.MoveUp).CanExecuteFlag = IsEnabled;
        ((DelegateBasedCommand)this.MoveDown).CanExecuteFlag = IsEnabled;
        ((DelegateBasedCommand)this.StepUp).CanExecuteFlag = IsEnabled;
        ((DelegateBasedCommand)this.StepDown).CanExecuteFlag = IsEnabled;
        ((DelegateBasedCommand)this.Stop).CanExecuteFlag = IsEnabled;
        ((DelegateBasedCommand)this.MoveToHeightPosition).CanExecuteFlag = IsEnabled;
        ((DelegateBasedCommand)this.MoveToSlatPosition).CanExecuteFlag = IsEnabled;
        ((DelegateBasedCommand)this.TriggerCalibrationOrReferenceTravel).CanExecuteFlag = IsEnabled;
        ((DelegateBasedCommand)this.ToggleLimitedTravelRange).CanExecuteFlag = IsEnabled;
        ((DelegateBasedCommand)this.WorkingPositionCommand).CanExecuteFlag = IsEnabled;

        IsNotReadOnlyMode = IsEnabled;
    }

    /// <summary>
    /// Stops the display timer first, because every tick reads _stopwatch, then stops the
    /// stopwatch; both fields are null afterwards and nothing recreates them.
    /// </summary>
    public void Clear()
    {
        _timer.Stop();
        _timer = null;
        _stopwatch.Stop();
        _stopwatch = null;
    }

    /// <summary>
    /// Runs on a timer thread every 100 ms. Elapsed milliseconds are converted to seconds as a
    /// decimal and rounded to one place, so 2345 ms gives 2.345 and then "2.3 [s]"; while the
    /// stopwatch is stopped, the same value repeats.
    /// </summary>
    private void Timer_Elapsed(object sender, ElapsedEventArgs e)
    {
        if (StopWatchEnabled) StopWatchValue = (Math.Round((decimal)_stopwatch.ElapsedMilliseconds / 1000, 1)).ToString() + " [s]";
        else StopWatchValue = "-";
    }

    /// <summary>
    /// Builds the initial state: starts the stopwatch display and then, per device kind, reads
    /// basic channel and template parameters, picks the travel-time source and button text, and
    /// registers callbacks that keep the status properties current.
    /// </summary>
    private void SetControl()
    {
        // The dash is set before enabling, so the display has a value before the first tick
        // arrives.
        StopWatchValue = "-";
        StopWatchEnabled = true;

        _stopwatch = new Stopwatch();
        // A 100 ms interval updates the stopwatch text ten times a second.
        _timer = new Timer(100);
        _timer.Elapsed += Timer_Elapsed;
        _timer.Start();

        if (_isShutter)
        {
            var basicShutterParameters = _shutterService.GetNgfcShutterParameters(_channelIndex);
            var shutterTemplateParameters = _shutterTemplateService.GetNgfcShutterTemplateParameters();

            // Shutters have no slats: slat features are disabled and hidden, the slat text is
            // rendered once in the without-slat mode at position 0, and no slat handler is
            // registered.
            SlatsAvailable = false;
            SlatsOperationsVisibility = Visibility.Collapsed;
            PositionSlatRendered = DataRenderers.RenderSlatPosition(OperatingMode.BlindShutterWithoutSlatAdjustment, 0);

            // Four cases decide where travel times come from. With the template in use, the
            // template's detection flag chooses between detected and fixed template times; without
            // it, the basic parameters' flag chooses between detected and fixed basic times.
            // Detection cases offer calibration, fixed cases a reference movement.
            if (basicShutterParameters.UseDriveHangingTemplate && shutterTemplateParameters.IsTravelTimeDetectionEnabled)
            {
                RunTravelTimeDetection(isShutter: true);

                StartCalibrationOrReferenceMovementText = LocalizableStrings.Messages["NgfcStartCalibration"].ToString();
            }
            else if (basicShutterParameters.UseDriveHangingTemplate && !shutterTemplateParameters.IsTravelTimeDetectionEnabled)
            {
                // Fixed times are formatted with one decimal, so 12.34 shows as 12.3, with the
                // separator taken from the current culture.
                TotalTravelTimeUp = shutterTemplateParameters.TravelTimeUp.ToString("N1");
                TotalTravelTimeDown = shutterTemplateParameters.TravelTimeDown.ToString("N1");

                StartCalibrationOrReferenceMovementText = LocalizableStrings.Messages["NgfcTriggerReferenceMovement"].ToString();
            }
            else if (basicShutterParameters.IsTravelTimeDetectionEnabled)
            {
                // Reached only when the template is not in use, since both template cases are
                // handled above.
                RunTravelTimeDetection(isShutter: true);

                StartCalibrationOrReferenceMovementText = LocalizableStrings.Messages["NgfcStartCalibration"].ToString();
            }
            else
            {
                TotalTravelTimeUp = basicShutterParameters.TravelTimeUp.ToString("N1");
                TotalTravelTimeDown = basicShutterParameters.TravelTimeDown.ToString("N1");

                StartCalibrationOrReferenceMovementText = LocalizableStrings.Messages["NgfcTriggerReferenceMovement"].ToString();
            }

            // Working position, slat turn time and slat steps follow the same template-or-basic
            // choice as the travel times.
            IsWorkingPositionEnabled = basicShutterParameters.UseDriveHangingTemplate ? shutterTemplateParameters.IsWorkingPositionEnabled : basicShutterParameters.IsWorkingPositionEnabled;
            SlatTurnTime = basicShutterParameters.UseDriveHangingTemplate ? shutterTemplateParameters.TotalSlatTurnTime : basicShutterParameters.TotalSlatTurnTime;
            SlatSteps = basicShutterParameters.UseDriveHangingTemplate ? shutterTemplateParameters.SlatTurns : basicShutterParameters.SlatTurns;

            // Registers a handler for internal values whose last byte carries flag bits.
            // PositionValid is OK only when bit 1 is set and the motor is not reported in motion;
            // for shutters SlatValid is always NA.
            _shutterService.GetExposedInternalValues(_channelIndex, data =>
            {
                SlatValid = Status.NA;
                PositionValid = BitUtils.IsBitSet(data.Last(), 1) && _shadingOutputTab.GeneralMotorInMotionStatus != Status.OK ? Status.OK : Status.NA;

                // Offers Activate while the limit reads NA and Deactivate otherwise, using
                // LimitedTravelRange as last written by the GetLimitIsActive handler below.
                ToggleTravelRangeButtonText = LimitedTravelRange == Status.NA
                    ? LocalizableStrings.Messages["NgfcActivate"].ToString()
                    : LocalizableStrings.Messages["NgfcDeactivate"].ToString();
            });

            _shutterService.GetLimitIsActive(_channelIndex, data =>
            {
                // Only a last byte of exactly 1 counts as active; 0 or any other value gives NA.
                LimitedTravelRange = data.Last() == 1 ? Status.OK : Status.NA;
            });

            _shutterService.GetShutterPosition(_channelIndex, data =>
            {
                // The last two bytes form the height, with the second-to-last passed first to
                // BigEndian.Create. The text is always updated; the lower and upper end statuses
                // are reported only when the motor is idle and PositionValid is OK, and are NA
                // otherwise.
                PositionHeightRendered = DataRenderers.RenderHeightPosition(BigEndian.Create(data[data.Count() - 2], data.Last()));
                // PositionValid comes from the internal-values handler, so these statuses rest on
                // the validity last received there.
                LowerPosition = _shadingOutputTab.GeneralMotorInMotionStatus != Status.OK && PositionValid == Status.OK
                    ? DataRenderers.ConvertToLowerPositionStatus(BigEndian.Create(data[data.Count() - 2], data.Last())) : Status.NA;
                UpperPosition = _shadingOutputTab.GeneralMotorInMotionStatus != Status.OK && PositionValid == Status.OK
                    ? DataRenderers.ConvertToUpperPositionStatus(BigEndian.Create(data[data.Count() - 2], data.Last())) : Status.NA;
            });
        }
        else
        {
            var basicBlindParameters = _blindService.GetNgfcBlindParameters(_channelIndex);
            var blindTemplateParameters = _blindTemplateService.GetNgfcBlindTemplateParameters();

            // Blinds have slats, so slat features are enabled and shown, and a slat position
            // handler is registered below.
            SlatsAvailable = true;

            SlatsOperationsVisibility = Visibility.Visible;
            StartCalibrationOrReferenceMovementText = LocalizableStrings.Messages["NgfcTriggerReferenceMovement"].ToString();
            // Same four-way choice as the shutter branch, using the blind's basic and template
            // parameters.
            if (basicBlindParameters.UseDriveHangingTemplate && blindTemplateParameters.IsTravelTimeDetectionEnabled)
            {
                RunTravelTimeDetection(isShutter: false);

                StartCalibrationOrReferenceMovementText = LocalizableStrings.Messages["NgfcStartCalibration"].ToString();
            }
            else if (basicBlindParameters.UseDriveHangingTemplate && !blindTemplateParameters.IsTravelTimeDetectionEnabled)
            {
                TotalTravelTimeUp = blindTemplateParameters.TravelTimeUp.ToString("N1");
                TotalTravelTimeDown = blindTemplateParameters.TravelTimeDown.ToString("N1");

                StartCalibrationOrReferenceMovementText = LocalizableStrings.Messages["NgfcTriggerReferenceMovement"].ToString();
            }
            else if (basicBlindParameters.IsTravelTimeDetectionEnabled)
            {
                RunTravelTimeDetection(isShutter: false);

                StartCalibrationOrReferenceMovementText = LocalizableStrings.Messages["NgfcStartCalibration"].ToString();
            }
            else
            {
                TotalTravelTimeUp = basicBlindParameters.TravelTimeUp.ToString("N1");
                TotalTravelTimeDown = basicBlindParameters.TravelTimeDown.ToString("N1");

                StartCalibrationOrReferenceMovementText = LocalizableStrings.Messages["NgfcTriggerReferenceMovement"].ToString();
            }
            IsWorkingPositionEnabled = basicBlindParameters.UseDriveHangingTemplate ? blindTemplateParameters.IsWorkingPositionEnabled : basicBlindParameters.IsWorkingPositionEnabled;
            SlatTurnTime = basicBlindParameters.UseDriveHangingTemplate ? blindTemplateParameters.TotalSlatTurnTime : basicBlindParameters.TotalSlatTurnTime;
            SlatSteps = basicBlindParameters.UseDriveHangingTemplate ? blindTemplateParameters.SlatTurns : basicBlindParameters.SlatTurns;

            _blindService.GetExposedInternalValues(_channelIndex, data =>
            {
                // Unlike shutters, blinds report slat validity through bit 0 of the last byte,
                // again only while the motor is not in motion.
                SlatValid = BitUtils.IsBitSet(data.Last(), 0) && _shadingOutputTab.GeneralMotorInMotionStatus != Status.OK ? Status.OK : Status.NA;
                PositionValid = BitUtils.IsBitSet(data.Last(), 1) && _shadingOutputTab.GeneralMotorInMotionStatus != Status.OK ? Status.OK : Status.NA;

                ToggleTravelRangeButtonText = LimitedTravelRange == Status.NA
                    ? LocalizableStrings.Messages["NgfcActivate"].ToString()
                    : LocalizableStrings.Messages["NgfcDeactivate"].ToString();
            });

            _blindService.GetLimitIsActive(_channelIndex, data =>
            {
                LimitedTravelRange = data.Last() == 1 ? Status.OK : Status.NA;
            });
            _blindService.GetSlatPosition(_channelIndex, data =>
            {
                // Slat position uses the same two-byte layout as height and is rendered in the
                // with-slat mode.
                PositionSlatRendered = DataRenderers.RenderSlatPosition(OperatingMode.BlindShutterWithSlatAdjustment, BigEndian.Create(data[data.Count() - 2], data.Last()));
            });
            _blindService.GetBlindPosition(_channelIndex, data =>
            {
                // Handled like the shutter position: the height text is always updated, the end
                // statuses only when idle with a valid position.
                PositionHeightRendered = DataRenderers.RenderHeightPosition(BigEndian.Create(data[data.Count() - 2], data.Last()));
                LowerPosition = _shadingOutputTab.GeneralMotorInMotionStatus != Status.OK && PositionValid == Status.OK
                    ? DataRenderers.ConvertToLowerPositionStatus(BigEndian.Create(data[data.Count() - 2], data.Last())) : Status.NA;
                UpperPosition = _shadingOutputTab.GeneralMotorInMotionStatus != Status.OK && PositionValid == Status.OK
                    ? DataRenderers.ConvertToUpperPositionStatus(BigEndian.Create(data[data.Count() - 2], data.Last())) : Status.NA;
            });
        }
    }

    /// <summary>
    /// Requests detected travel times for the current channel and fills TotalTravelTimeUp and
    /// TotalTravelTimeDown from the replies; each reply is handled on its own.
    /// </summary>
    private void RunTravelTimeDetection(bool isShutter)
    {
        if (isShutter)
        {
            _shutterService.GetTravelTimeUpViaDetection(_channelIndex, (data) =>
            {
                // The reply must hold at least four bytes; the last four, in order, form the time
                // in milliseconds.
                var travelTime = data.Skip(data.Count() - 4).ToList();
                var travelTimeToMs = BigEndian.Create(travelTime[0], travelTime[1], travelTime[2], travelTime[3]);
                // Milliseconds become seconds rounded to one place, so 12345 ms gives 12.345 and
                // then 12.3.
                var travelTimeToSec = Math.Round((float)travelTimeToMs / 1000, 1);

                TotalTravelTimeUp = travelTimeToSec.ToString("N1");

                // A reply of 4294967000 ms or more replaces the number just written with the
                // localized unknown text, so the property changes twice for such a reply.
                if (((float)travelTimeToMs / 1000) >= 4294967.000) TotalTravelTimeUp = LocalizableStrings.Messages["NgfcUnknown"].ToString();
            });

            _shutterService.GetTravelTimeDownViaDetection(_channelIndex, (data) =>
            {
                // Downward travel time is decoded the same way as the upward time above.
                var travelTime = data.Skip(data.Count() - 4).ToList();
                var travelTimeToMs = BigEndian.Create(travelTime[0], travelTime[1], travelTime[2], travelTime[3]);
                var travelTimeToSec = Math.Round((float)travelTimeToMs / 1000, 1);
                TotalTravelTimeDown = travelTimeToSec.ToString("N1");

                if (((float)travelTimeToMs / 1000) >= 4294967.000) TotalTravelTimeDown = LocalizableStrings.Messages["NgfcUnknown"].ToString();
            });
        }
        else
        {
            _blindService.GetTravelTimeUpViaDetection(_channelIndex, (data) =>
            {
                // Blind replies are decoded exactly like the shutter replies: the last four bytes
                // give milliseconds, shown in seconds with one decimal or as unknown above the
                // threshold.
                var travelTime = data.Skip(data.Count() - 4).ToList();
                var travelTimeToMs = BigEndian.Create(travelTime[0], travelTime[1], travelTime[2], travelTime[3]);
                var travelTimeToSec = Math.Round((float)travelTimeToMs / 1000, 1);

                TotalTravelTimeUp = travelTimeToSec.ToString("N1");

                if (((float)travelTimeToMs / 1000) >= 4294967.000) TotalTravelTimeUp = LocalizableStrings.Messages["NgfcUnknown"].ToString();
            });

            _blindService.GetTravelTimeDownViaDetection(_channelIndex, (data) =>
            {
                var travelTime = data.Skip(data.Count() - 4).ToList();
                var travelTimeToMs = BigEndian.Create(travelTime[0], travelTime[1], travelTime[2], travelTime[3]);
                var travelTimeToSec = Math.Round((float)travelTimeToMs / 1000, 1);
                TotalTravelTimeDown = travelTimeToSec.ToString("N1");

                if (((float)travelTimeToMs / 1000) >= 4294967.000) TotalTravelTimeDown = LocalizableStrings.Messages["NgfcUnknown"].ToString();
            });
        }
    }

    /// <summary>
    /// Takes a service call's bool result; false shows the localized not-enabled information with
    /// an empty caption, and true shows nothing.
    /// </summary>
    private void ShowMessageBox(bool isEnabled)
    {
        if (!isEnabled)
        {
            _messageBoxService.ShowInformation(LocalizableStrings.Messages["NgfcNotEnabledInEts"].ToString(), string.Empty, true);
        }
    }
}
