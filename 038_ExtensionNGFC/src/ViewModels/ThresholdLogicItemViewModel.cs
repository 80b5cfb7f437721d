/*
 * View model for one threshold-type logic item of an NgfcDevice channel. It turns a
 * Communication.Model.NgfcLogic into display strings, reads live status and thresholds from
 * INgfcLogicService, and sends new input and threshold values back. Initialize maps the model's
 * loaded flags and ThresholdType to the input label, unit, allowed range, outcome texts and which
 * up-down editor is visible; it runs from the first constructor, and on every NgfcLogicUpdated
 * event when the second constructor was used. InitializeStates(true) asks the service for the
 * logic status and both thresholds, and its callbacks decode the raw bytes per type and cache the
 * numeric thresholds. The three commands validate against Minimum, Maximum and those cached
 * thresholds, then scale the value for the type and call the numbered Change* service method.
 */
namespace Extension.NGFC.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using Autofac;
    using Communication.Services.Interfaces;
    using Devices;
    using Pellabex.Utils;
    using lanleLor.Base;
    using lanleLor.Base.Events;
    using lanleLor.Base.Interfaces;
    using lanleLor.Base.Logger;
    using Localization;
    using Model;
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Built with LogicType.Threshold and the given item number; Result and IsEnabled, used below,
    /// are inherited rather than declared here.
    /// </summary>
    public sealed class ThresholdLogicItemViewModel : LogicItemViewModel
    {
        private readonly INgfcParameterServices _parameterServices;
        private readonly INgfcLogicService _ngfcLogicService;
        private readonly IMessageBoxService _messageBoxService;
        /// <summary>
        /// Used for the parameter-completeness check, the forced background read and log text,
        /// while the service reads and writes use _ngfcLogic.ChannelIndex directly.
        /// </summary>
        private readonly ushort _channelIndex;
        private Communication.Model.NgfcLogic _ngfcLogic;
        /// <summary>
        /// Last value passed to InitializeStates; the update handler only fetches states while it
        /// is true.
        /// </summary>
        private bool _entered;
        /// <summary>
        /// Set once threshold reads have been requested and never reset, so the update handler
        /// requests them only while it is still false.
        /// </summary>
        private bool _allStatesInitialized;
        /// <summary>
        /// Numeric thresholds in display units, written only by the InitializeStates callbacks;
        /// they stay 0 until those callbacks run, and the change commands compare new values
        /// against them.
        /// </summary>
        private decimal _upperThresholdValue;
        private decimal _lowerThresholdValue;

        /// <summary>
        /// Backing fields of InputDpt and Unit; Unit is appended to every threshold display string.
        /// </summary>
        public string _inputDpt;
        public string _unit;

        /// <summary>
        /// Backing field of Maximum, the inclusive upper bound the three commands check before
        /// sending.
        /// </summary>
        public int _maximum;

        private string _upperThreshold;
        private string _lowerThreshold;
        private string _minimumExceedingTimeForUpperThreshold;
        private string _minimumExceedingTimeForLowerThreshold;
        private string _minimumDwellTime;
        private string _valueIfThresholdExceeded;
        /// <summary>
        /// Held as a Status, unlike the exceeded and undershot outcomes, which are localized text.
        /// </summary>
        private Status _valueIfBetweenThresholds;
        private string _valueIfThresholdUndershot;
        /// <summary>
        /// Values typed into the up-down editors; nothing reaches the device until one of the
        /// commands runs.
        /// </summary>
        private double _newInputValue;
        private double _newUpperThresholdValue;
        private double _newLowerThresholdValue;
        /// <summary>
        /// Inclusive lower bound for the commands; 0 for every type except temperature, which uses
        /// -100.
        /// </summary>
        private int _minimum;

        /// <summary>
        /// Backing field of OneZero, the "1" or "0" text that mirrors Result.
        /// </summary>
        public string _oneZero;
        private bool _isNotReadOnlyMode;
        /// <summary>
        /// Until Initialize sees a loaded threshold type, both visibilities hold
        /// default(Visibility), which is Visible; afterwards exactly one of them is Visible.
        /// </summary>
        private Visibility _integerUpDownVisibility;
        private Visibility _doubleUpDownVisibility;

        /// <summary>
        /// Both constructors create these as DelegateBasedCommand, and OnSwitchToReadWriteEvent
        /// relies on that when it casts them back to set CanExecuteFlag.
        /// </summary>
        public ICommand ChangeInputValueCommand { get; }
        public ICommand ChangeUpperThresholdValueCommand { get; }
        public ICommand ChangeLowerThresholdValueCommand { get; }

        /// <summary>
        /// Builds the item from a model that is already known: the channel comes from
        /// ngfcLogic.ChannelIndex, and Initialize fills the display at once. Unlike the other
        /// constructor, it does not subscribe to NgfcLogicUpdated.
        /// </summary>
        public ThresholdLogicItemViewModel(NgfcDevice device, INgfcParameterServices parameterServices, IEventAggregator eventAggregator, IMessageBoxService messageBoxService, Communication.Model.NgfcLogic ngfcLogic, byte logicItemNumber)
            : base(device, LogicType.Threshold, logicItemNumber)
        {
            this._ngfcLogicService = parameterServices.GetService<INgfcLogicService>();
            this._channelIndex = (ushort)ngfcLogic.ChannelIndex;

            eventAggregator.GetEvent<SwitchToReadWriteEvent>().Subscribe(this.OnSwitchToReadWriteEvent);

            // Initialize runs with the parameter before _ngfcLogic is assigned below, so it must
            // keep using its argument rather than the field.
            this.Initialize(ngfcLogic);
            this.ChangeInputValueCommand = new DelegateBasedCommand(this.ChangeInputValue);
            this.ChangeUpperThresholdValueCommand = new DelegateBasedCommand(this.ChangeUpperThresholdValue);
            this.ChangeLowerThresholdValueCommand = new DelegateBasedCommand(this.ChangeLowerThresholdValue);
            // InitializeStates and the commands use these fields, so they must be assigned before
            // either can run; nothing in the constructor calls them.
            this._parameterServices = parameterServices;
            this._messageBoxService = messageBoxService;
            this._ngfcLogic = ngfcLogic;
        }

        /// <summary>
        /// Builds the item with an explicit channel index and listens to the model's
        /// NgfcLogicUpdated event. Initialize is not called here, so display properties keep their
        /// defaults until the first update arrives.
        /// </summary>
        public ThresholdLogicItemViewModel(NgfcDevice device, Communication.Model.NgfcLogic ngfcLogic, ushort channelIndex, INgfcParameterServices parameterServices, IEventAggregator eventAggregator, IMessageBoxService messageBoxService, byte logicItemNumber)
            : base(device, LogicType.Threshold, logicItemNumber)
        {
            this._channelIndex = channelIndex;
            this._parameterServices = parameterServices;
            this._ngfcLogicService = parameterServices.GetService<INgfcLogicService>();
            this._ngfcLogic = ngfcLogic;
            // Every model update reruns Initialize and may trigger the first state read; see
            // SahLogic_SahLogicUpdated.
            this._ngfcLogic.NgfcLogicUpdated += this.SahLogic_SahLogicUpdated;

            // Both constructors subscribe to SwitchToReadWriteEvent through the injected
            // aggregator.
            eventAggregator.GetEvent<SwitchToReadWriteEvent>().Subscribe(this.OnSwitchToReadWriteEvent);

            this.ChangeInputValueCommand = new DelegateBasedCommand(this.ChangeInputValue);
            this.ChangeUpperThresholdValueCommand = new DelegateBasedCommand(this.ChangeUpperThresholdValue);
            this.ChangeLowerThresholdValueCommand = new DelegateBasedCommand(this.ChangeLowerThresholdValue);
            this._messageBoxService = messageBoxService;
        }

        /// <summary>
        /// Handles NgfcLogicUpdated and ignores its bool argument. It refreshes the display from
        /// the model and, the first time the threshold type is loaded while the item is entered,
        /// requests live status and thresholds. This lets an item that was entered before its
        /// parameters arrived fetch them once they do.
        /// </summary>
        private void SahLogic_SahLogicUpdated(object sender, bool e)
        {
            try
            {
                this.Initialize(this._ngfcLogic);
                // The threshold branch in InitializeStates needs the type, _entered limits reads
                // to an open item, and _allStatesInitialized stops repeat requests on later
                // updates.
                if (this._ngfcLogic.IsThresholdTypeLoaded && this._entered && !this._allStatesInitialized)
                {
                    this.InitializeStates(true);
                }
            }
            catch (Exception ex)
            {
                // On failure the display is refreshed again and a warning is logged; an exception
                // thrown by this second Initialize is not caught here.
                this.Initialize(this._ngfcLogic);
                Logger.GetLogger().LogWarning($"Error while initializing states for threshold channel {this._channelIndex}. {ex.Message}");
            }
        }

        /// <summary>
        /// The payload is inverted into IsEnabled, so true disables editing and false enables it.
        /// The three commands' CanExecuteFlag and IsNotReadOnlyMode take the same value, which
        /// keeps the buttons and editors in step.
        /// </summary>
        private void OnSwitchToReadWriteEvent(bool e)
        {
            this.IsEnabled = !e;
            ((DelegateBasedCommand)this.ChangeInputValueCommand).CanExecuteFlag = this.IsEnabled;
            ((DelegateBasedCommand)this.ChangeUpperThresholdValueCommand).CanExecuteFlag = this.IsEnabled;
            ((DelegateBasedCommand)this.ChangeLowerThresholdValueCommand).CanExecuteFlag = this.IsEnabled;
            this.IsNotReadOnlyMode = this.IsEnabled;
        }

        /// <summary>
        /// Records whether the item is entered and, if it is, starts reading its live state. It
        /// asks for a background read when the service lacks parameters for the channel, then
        /// requests the logic status and, once the threshold type is known, the upper and lower
        /// thresholds. The callbacks set Result, OneZero, the threshold strings and the cached
        /// numeric thresholds.
        /// </summary>
        public override void InitializeStates(bool entered)
        {
            this._entered = entered;

            // Passing false only clears _entered; values already shown and _allStatesInitialized
            // are kept.
            if (!entered)
            {
                return;
            }

            // The background read is only forced; the requests below are issued right away,
            // whether or not it has finished.
            if (!this._ngfcLogicService.HasAllParameters(this._channelIndex))
            {
                this._parameterServices.ForceBackgroundReadingForChannel(this._channelIndex);
            }

            // Result is On only when the last byte of the reply is 1; any other value gives Off.
            // An empty reply makes Last throw.
            this._ngfcLogicService.GetLogicStatusThreshold(this._ngfcLogic.ChannelIndex, data =>
            {
                this.Result = data.Last() == 1 ? Status.On : Status.Off;

                this.OneZero = this.Result == Status.On ? "1" : "0";
            });

            // Without a known ThresholdType the decoding cannot pick a scale, so thresholds are
            // not requested and _allStatesInitialized stays false, which lets the update handler
            // try again.
            if (this._ngfcLogic.IsThresholdTypeLoaded)
            {
                this._ngfcLogicService.GetUpperThreshold(this._ngfcLogic.ChannelIndex, data =>
                {
                    // Only the last four bytes hold the value. With fewer than four bytes, Skip of
                    // a non-positive count keeps them all and the indexing below throws.
                    List<byte> thresholdBytes = data.Skip(data.Count() - 4).ToList();

                    // BigEndian.Create combines the four bytes into one raw number, and each
                    // branch below scales it by type.
                    var threshold = BigEndian.Create(thresholdBytes[0], thresholdBytes[1], thresholdBytes[2], thresholdBytes[3]);

                    // A temperature reply whose first two bytes are both 255 is treated as
                    // negative. The last two bytes are inverted and 1 is added to get the
                    // magnitude, and the sign is restored after scaling. For bytes 255,255,255,56
                    // this computes Create(0,0,0,199) + 1.
                    if (this._ngfcLogic.ThresholdType == ThresholdType.TemperatureDpt9001
                        && thresholdBytes[0] == 255 && thresholdBytes[1] == 255)
                    {
                        threshold = BigEndian.Create(0, 0, (byte)(255 - thresholdBytes[2]), (byte)(255 - thresholdBytes[3])) + 1;
                    }

                    // A and W values are divided by 1000, so a raw 12500 shows as 12.5 followed by
                    // Unit. The return skips the generic path at the end.
                    if (this._ngfcLogic.ThresholdType == ThresholdType.ADpt14019 ||
                        this._ngfcLogic.ThresholdType == ThresholdType.WDpt14056)
                    {
                        var n = threshold / 1000.0f;
                        this.UpperThreshold = $"{n}{this.Unit}";
                        this._upperThresholdValue = (decimal)n;
                        return;
                    }

                    // These types are divided by 100, so a raw 2150 for temperature shows as
                    // 21.5°C.
                    if (this._ngfcLogic.ThresholdType == ThresholdType.KWDpt9024 || this._ngfcLogic.ThresholdType == ThresholdType.TemperatureDpt9001 || this._ngfcLogic.ThresholdType == ThresholdType.LuxDpt9004 || this._ngfcLogic.ThresholdType == ThresholdType.WindDpt9005 || this._ngfcLogic.ThresholdType == ThresholdType.MADpt9021)
                    {
                        var n = threshold / 100.0f;

                        // Restores the sign for the negative temperature case detected above, so a
                        // magnitude of 200 ends as -2.
                        if (this._ngfcLogic.ThresholdType == ThresholdType.TemperatureDpt9001 && thresholdBytes[0] == 255 && thresholdBytes[1] == 255)
                        {
                            n *= -1;
                        }

                        this.UpperThreshold = $"{n}{this.Unit}";
                        this._upperThresholdValue = (decimal)n;
                        return;
                    }

                    // Percent raw values span 0 to 255 and are mapped to 0 to 100 with rounding:
                    // 128 gives Math.Round(50.196) = 50.
                    if (this._ngfcLogic.ThresholdType == ThresholdType.PercentDpt5001)
                    {
                        threshold = (uint)Math.Round(100 * (double)threshold / 255);
                    }

                    // Meter pulses, Wh, kWh and the already mapped percent reach this point and
                    // show the integer as is.
                    this.UpperThreshold = $"{threshold}{this.Unit}";
                    this._upperThresholdValue = (decimal)threshold;
                });


                // Mirrors the upper-threshold callback but writes LowerThreshold and
                // _lowerThresholdValue; any change to the decoding has to be made in both.
                this._ngfcLogicService.GetLowerThreshold(this._ngfcLogic.ChannelIndex, data =>
                {
                    List<byte> thresholdBytes = data.Skip(data.Count() - 4).ToList();

                    var threshold = BigEndian.Create(thresholdBytes[0], thresholdBytes[1], thresholdBytes[2], thresholdBytes[3]);

                    if (this._ngfcLogic.ThresholdType == ThresholdType.TemperatureDpt9001
                        && thresholdBytes[0] == 255 && thresholdBytes[1] == 255)
                    {
                        threshold = BigEndian.Create(0, 0, (byte)(255 - thresholdBytes[2]), (byte)(255 - thresholdBytes[3])) + 1;
                    }

                    if (this._ngfcLogic.ThresholdType == ThresholdType.ADpt14019 ||
                        this._ngfcLogic.ThresholdType == ThresholdType.WDpt14056)
                    {
                        var n = threshold / 1000.0f;
                        this.LowerThreshold = $"{n}{this.Unit}";
                        this._lowerThresholdValue = (decimal)n;
                        return;
                    }

                    if (this._ngfcLogic.ThresholdType == ThresholdType.KWDpt9024 || this._ngfcLogic.ThresholdType == ThresholdType.TemperatureDpt9001 || this._ngfcLogic.ThresholdType == ThresholdType.LuxDpt9004 || this._ngfcLogic.ThresholdType == ThresholdType.WindDpt9005 || this._ngfcLogic.ThresholdType == ThresholdType.MADpt9021)
                    {
                        var n = threshold / 100.0f;

                        if (this._ngfcLogic.ThresholdType == ThresholdType.TemperatureDpt9001 && thresholdBytes[0] == 255 && thresholdBytes[1] == 255)
                        {
                            n *= -1;
                        }

                        this.LowerThreshold = $"{n}{this.Unit}";
                        this._lowerThresholdValue = (decimal)n;
                        return;
                    }

                    if (this._ngfcLogic.ThresholdType == ThresholdType.PercentDpt5001)
                    {
                        threshold = (uint)Math.Round(100 * (double)threshold / 255);
                    }

                    this.LowerThreshold = $"{threshold}{this.Unit}";
                    this._lowerThresholdValue = (decimal)threshold;
                });

                // Set as soon as both requests have been issued, whether or not their callbacks
                // have run yet.
                this._allStatesInitialized = true;
            }
        }

        /// <summary>
        /// Validates NewInputValue against Minimum and Maximum, converts it for the current
        /// ThresholdType and passes it to the matching ChangeThresholdNInputValue service call. The
        /// service's bool result decides the feedback: a false result, or a type that no branch
        /// matches, shows the not-enabled message.
        /// </summary>
        private void ChangeInputValue()
        {
            // Maximum is checked before Minimum, and both bounds are inclusive, so a value exactly
            // at Maximum is accepted.
            if (this.NewInputValue > this.Maximum)
            {
                this.ShowMessageBox(false, string.Format(LocalizableStrings.Messages["NgfcInputValueExceedMaxiumum"].ToString(), this.Maximum));
                return;
            }

            if (this.NewInputValue < this.Minimum)
            {
                this.ShowMessageBox(false, string.Format(LocalizableStrings.Messages["NgfcInputValueBelowMinimum"].ToString(), this.Minimum));
                return;
            }

            var sent = false;

            // Each type is tested in its own if, but at most one can match, so sent reflects a
            // single service call.
            if (this._ngfcLogic.ThresholdType == ThresholdType.PercentDpt5001)
            {
                // Percent is converted back to the 0 to 255 raw scale: 50 % gives
                // Math.Round(127.5), which rounds to the even value 128.
                sent = this._ngfcLogicService.ChangeThreshold1InputValue(this._ngfcLogic.ChannelIndex, (byte)Math.Round(this.NewInputValue * 255 / 100));
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.MeterPulsesDpt5010)
            {
                // The casts here and for 7.001 truncate any fraction; the range checks above keep
                // the value inside byte (0 to 255) and ushort (0 to 65535) for these two types.
                sent = this._ngfcLogicService.ChangeThreshold2InputValue(this._ngfcLogic.ChannelIndex, (byte)this.NewInputValue);
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.MeterPulsesDpt7001)
            {
                sent = this._ngfcLogicService.ChangeThreshold3InputValue(this._ngfcLogic.ChannelIndex, (ushort)this.NewInputValue);
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.TemperatureDpt9001)
            {
                // Temperature is multiplied by 100 and truncated to a long, so 21.5 becomes 2150;
                // it is then converted by ExponentValueUtils.ConvertIntToFloat16 and sent as two
                // bytes.
                var data = BigEndian.Get2BytesFromValue((int)ExponentValueUtils.ConvertIntToFloat16((long)(this.NewInputValue * 100)));
                sent = this._ngfcLogicService.ChangeThreshold4InputValue(this._ngfcLogic.ChannelIndex, data);
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.LuxDpt9004)
            {
                // Lux, wind, mA and kW are sent as hundredths truncated toward zero, so 12.345
                // becomes 1234.
                sent = this._ngfcLogicService.ChangeThreshold5InputValue(this._ngfcLogic.ChannelIndex, (int)(this.NewInputValue * 100));
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.WindDpt9005)
            {
                sent = this._ngfcLogicService.ChangeThreshold6InputValue(this._ngfcLogic.ChannelIndex, (int)(this.NewInputValue * 100));
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.MADpt9021)
            {
                sent = this._ngfcLogicService.ChangeThreshold7InputValue(this._ngfcLogic.ChannelIndex, (int)(this.NewInputValue * 100));
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.ADpt14019)
            {
                // A and W are sent as float with no scaling.
                sent = this._ngfcLogicService.ChangeThreshold8InputValue(this._ngfcLogic.ChannelIndex, (float)this.NewInputValue);
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.WDpt14056)
            {
                sent = this._ngfcLogicService.ChangeThreshold9InputValue(this._ngfcLogic.ChannelIndex, (float)this.NewInputValue);
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.KWDpt9024)
            {
                sent = this._ngfcLogicService.ChangeThreshold10InputValue(this._ngfcLogic.ChannelIndex, (int)(this.NewInputValue * 100));
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.WhDpt13010)
            {
                // Wh and kWh are truncated to uint; for both, the range is 0 to int.MaxValue, so
                // the cast stays in range.
                sent = this._ngfcLogicService.ChangeThreshold11InputValue(this._ngfcLogic.ChannelIndex, (uint)this.NewInputValue);
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.KWhDpt13013)
            {
                sent = this._ngfcLogicService.ChangeThreshold12InputValue(this._ngfcLogic.ChannelIndex, (uint)this.NewInputValue);
            }

            // ShowMessageBox shows only when its first argument is false, so a successful send
            // shows no message.
            this.ShowMessageBox(sent, LocalizableStrings.Messages["NgfcNotEnabledInEts"].ToString());
        }

        /// <summary>
        /// Validates NewUpperThresholdValue against the range and the cached lower threshold, then
        /// checks that threshold changes are allowed for this logic. It then sends the value,
        /// scaled per type, through the matching ChangeThresholdNUpperThreshold call. The service
        /// result is not checked, and no confirmation is shown.
        /// </summary>
        private void ChangeUpperThresholdValue()
        {
            if (this.NewUpperThresholdValue < this.Minimum)
            {
                this.ShowMessageBox(false, string.Format(LocalizableStrings.Messages["NgfcUpperThresholdValueBelowMinimum"].ToString(), this.Minimum));
                return;
            }

            if (this.NewUpperThresholdValue > this.Maximum)
            {
                this.ShowMessageBox(false, string.Format(LocalizableStrings.Messages["NgfcUpperThresholdValueExceedMaxiumum"].ToString(), this.Maximum));
                return;
            }

            // The range checks run first, so this decimal cast only sees values between Minimum
            // and Maximum. Equal thresholds pass. The cached lower value is 0 until the
            // GetLowerThreshold callback has run.
            if ((decimal)this.NewUpperThresholdValue < this._lowerThresholdValue)
            {
                this.ShowMessageBox(false, string.Format(LocalizableStrings.Messages["NgfcUpperThresholdLowerThanLowerThreshold"].ToString(), this.Maximum));
                return;
            }

            // Unlike ChangeInputValue, this path checks the model flag before any service call;
            // passing that false flag makes ShowMessageBox display the message.
            if (!this._ngfcLogic.IsChangeThresholdMireRenActive)
            {
                this.ShowMessageBox(this._ngfcLogic.IsChangeThresholdMireRenActive, LocalizableStrings.Messages["NgfcNotEnabledInEts"].ToString());
                return;
            }

            // Conversions match ChangeInputValue: percent goes to 0 to 255, the scaled decimal
            // types to hundredths, temperature through the float16 path, and counters and energy
            // through plain casts.
            if (this._ngfcLogic.ThresholdType == ThresholdType.PercentDpt5001)
            {
                this._ngfcLogicService.ChangeThreshold1UpperThreshold(this._ngfcLogic.ChannelIndex, (byte)Math.Round(this.NewUpperThresholdValue * 255 / 100));
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.MeterPulsesDpt5010)
            {
                this._ngfcLogicService.ChangeThreshold2UpperThreshold(this._ngfcLogic.ChannelIndex, (byte)this.NewUpperThresholdValue);
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.MeterPulsesDpt7001)
            {
                this._ngfcLogicService.ChangeThreshold3UpperThreshold(this._ngfcLogic.ChannelIndex, (ushort)this.NewUpperThresholdValue);
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.TemperatureDpt9001)
            {
                var data = BigEndian.Get2BytesFromValue((int)ExponentValueUtils.ConvertIntToFloat16((long)(this.NewUpperThresholdValue * 100)));
                this._ngfcLogicService.ChangeThreshold4UpperThreshold(this._ngfcLogic.ChannelIndex, data);
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.LuxDpt9004)
            {
                this._ngfcLogicService.ChangeThreshold5UpperThreshold(this._ngfcLogic.ChannelIndex, (int)(this.NewUpperThresholdValue * 100));
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.WindDpt9005)
            {
                this._ngfcLogicService.ChangeThreshold6UpperThreshold(this._ngfcLogic.ChannelIndex, (int)(this.NewUpperThresholdValue * 100));
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.MADpt9021)
            {
                this._ngfcLogicService.ChangeThreshold7UpperThreshold(this._ngfcLogic.ChannelIndex, (int)(this.NewUpperThresholdValue * 100));
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.ADpt14019)
            {
                this._ngfcLogicService.ChangeThreshold8UpperThreshold(this._ngfcLogic.ChannelIndex, (float)this.NewUpperThresholdValue);
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.WDpt14056)
            {
                this._ngfcLogicService.ChangeThreshold9UpperThreshold(this._ngfcLogic.ChannelIndex, (float)this.NewUpperThresholdValue);
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.KWDpt9024)
            {
                this._ngfcLogicService.ChangeThreshold10UpperThreshold(this._ngfcLogic.ChannelIndex, (int)(this.NewUpperThresholdValue * 100));
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.WhDpt13010)
            {
                this._ngfcLogicService.ChangeThreshold11UpperThreshold(this._ngfcLogic.ChannelIndex, (uint)this.NewUpperThresholdValue);
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.KWhDpt13013)
            {
                this._ngfcLogicService.ChangeThreshold12UpperThreshold(this._ngfcLogic.ChannelIndex, (uint)this.NewUpperThresholdValue);
            }
        }

        /// <summary>
        /// Follows the same steps as ChangeUpperThresholdValue with the comparison reversed: the
        /// new lower value may equal the cached upper threshold but not exceed it.
        /// </summary>
        private void ChangeLowerThresholdValue()
        {
            if (this.NewLowerThresholdValue < this.Minimum)
            {
                this.ShowMessageBox(false, string.Format(LocalizableStrings.Messages["NgfcLowerThresholdValueBelowMinimum"].ToString(), this.Minimum));
                return;
            }

            if (this.NewLowerThresholdValue > this.Maximum)
            {
                this.ShowMessageBox(false, string.Format(LocalizableStrings.Messages["NgfcLowerThresholdValueExceedMaxiumum"].ToString(), this.Maximum));
                return;
            }

            // While the cached upper threshold is still 0, before the GetUpperThreshold callback
            // has run, every positive lower value is rejected here.
            if ((decimal)this.NewLowerThresholdValue > this._upperThresholdValue)
            {
                this.ShowMessageBox(false, string.Format(LocalizableStrings.Messages["NgfcUpperThresholdLowerThanLowerThreshold"].ToString(), this.Maximum));
                return;
            }

            if (!this._ngfcLogic.IsChangeThresholdMireRenActive)
            {
                this.ShowMessageBox(this._ngfcLogic.IsChangeThresholdMireRenActive, LocalizableStrings.Messages["NgfcNotEnabledInEts"].ToString());
                return;
            }

            // Uses the same per-type conversions as the upper-threshold command; when adding a
            // type, keep all three command methods in step.
            if (this._ngfcLogic.ThresholdType == ThresholdType.PercentDpt5001)
            {
                this._ngfcLogicService.ChangeThreshold1LowerThreshold(this._ngfcLogic.ChannelIndex, (byte)Math.Round(this.NewLowerThresholdValue * 255 / 100));
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.MeterPulsesDpt5010)
            {
                this._ngfcLogicService.ChangeThreshold2LowerThreshold(this._ngfcLogic.ChannelIndex, (byte)this.NewLowerThresholdValue);
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.MeterPulsesDpt7001)
            {
                this._ngfcLogicService.ChangeThreshold3LowerThreshold(this._ngfcLogic.ChannelIndex, (ushort)this.NewLowerThresholdValue);
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.TemperatureDpt9001)
            {
                var data = BigEndian.Get2BytesFromValue((int)ExponentValueUtils.ConvertIntToFloat16((long)(this.NewLowerThresholdValue * 100)));
                this._ngfcLogicService.ChangeThreshold4LowerThreshold(this._ngfcLogic.ChannelIndex, data);
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.LuxDpt9004)
            {
                this._ngfcLogicService.ChangeThreshold5LowerThreshold(this._ngfcLogic.ChannelIndex, (int)(this.NewLowerThresholdValue * 100));
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.WindDpt9005)
            {
                this._ngfcLogicService.ChangeThreshold6LowerThreshold(this._ngfcLogic.ChannelIndex, (int)(this.NewLowerThresholdValue * 100));
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.MADpt9021)
            {
                this._ngfcLogicService.ChangeThreshold7LowerThreshold(this._ngfcLogic.ChannelIndex, (int)(this.NewLowerThresholdValue * 100));
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.ADpt14019)
            {
                this._ngfcLogicService.ChangeThreshold8LowerThreshold(this._ngfcLogic.ChannelIndex, (float)this.NewLowerThresholdValue);
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.WDpt14056)
            {
                this._ngfcLogicService.ChangeThreshold9LowerThreshold(this._ngfcLogic.ChannelIndex, (float)this.NewLowerThresholdValue);
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.KWDpt9024)
            {
                this._ngfcLogicService.ChangeThreshold10LowerThreshold(this._ngfcLogic.ChannelIndex, (int)(this.NewLowerThresholdValue * 100));
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.WhDpt13010)
            {
                this._ngfcLogicService.ChangeThreshold11LowerThreshold(this._ngfcLogic.ChannelIndex, (uint)this.NewLowerThresholdValue);
            }

            if (this._ngfcLogic.ThresholdType == ThresholdType.KWhDpt13013)
            {
                this._ngfcLogicService.ChangeThreshold12LowerThreshold(this._ngfcLogic.ChannelIndex, (uint)this.NewLowerThresholdValue);
            }
        }

        /// <summary>
        /// Shows an information box only when isEnabled is false. Callers pass false directly for
        /// validation errors, and otherwise a send result or permission flag. The empty title and
        /// the true flag go unchanged to IMessageBoxService.ShowInformation.
        /// </summary>
        private void ShowMessageBox(bool isEnabled, string message)
        {
            if (!isEnabled)
            {
                this._messageBoxService.ShowInformation(message, string.Empty, true);
            }
        }

        /// <summary>
        /// Copies what the model has loaded into display properties. Each part is guarded by its
        /// own Is...Loaded flag, so a partly loaded model fills only those parts and leaves the
        /// rest at their earlier values. Repeated calls from the update handler therefore only add
        /// or refresh parts.
        /// </summary>
        private void Initialize(Communication.Model.NgfcLogic ngfcLogic)
        {
            if (ngfcLogic.IsThresholdTypeLoaded)
            {
                // Reset to "-" first. If the threshold slot for the current type is not loaded
                // yet, no branch below runs, "-" stays, and Unit, Minimum and Maximum keep their
                // earlier values.
                this.InputDpt = "-";

                // The number passed to IsThresholdLoadeed and the suffix of UpperThresholdN and
                // LowerThresholdN pair each ThresholdType with its slot from 1 to 12. The
                // ChangeThresholdN service calls in the commands use the same numbering.
                if (ngfcLogic.ThresholdType == ThresholdType.PercentDpt5001 && ngfcLogic.IsThresholdLoadeed(1))
                {
                    this.InputDpt = "0 % ... 100 % | 5.001";
                    this.Unit = "%";
                    this.Minimum = 0;
                    this.Maximum = 100;
                    // These strings come from the model's stored values; the InitializeStates
                    // callbacks later overwrite UpperThreshold and LowerThreshold with values
                    // decoded from the device reply.
                    this.UpperThreshold = $"{ngfcLogic.UpperThreshold1}{this.Unit}";
                    this.LowerThreshold = $"{ngfcLogic.LowerThreshold1}{this.Unit}";
                }

                if (ngfcLogic.ThresholdType == ThresholdType.MeterPulsesDpt5010 && ngfcLogic.IsThresholdLoadeed(2))
                {
                    this.InputDpt = "Meter pulses | 5.010";
                    this.Unit = "";
                    this.Minimum = 0;
                    this.Maximum = 255;
                    this.UpperThreshold = $"{ngfcLogic.UpperThreshold2}{this.Unit}";
                    this.LowerThreshold = $"{ngfcLogic.LowerThreshold2}{this.Unit}";
                }

                if (ngfcLogic.ThresholdType == ThresholdType.MeterPulsesDpt7001 && ngfcLogic.IsThresholdLoadeed(3))
                {
                    this.InputDpt = "Meter pulses | 7.001";
                    this.Unit = "";
                    this.Minimum = 0;
                    this.Maximum = 65535;
                    this.UpperThreshold = $"{ngfcLogic.UpperThreshold3}{this.Unit}";
                    this.LowerThreshold = $"{ngfcLogic.LowerThreshold3}{this.Unit}";
                }

                if (ngfcLogic.ThresholdType == ThresholdType.TemperatureDpt9001 && ngfcLogic.IsThresholdLoadeed(4))
                {
                    this.InputDpt = "Temperature | 9.001";
                    this.Unit = "°C";
                    // Temperature is the only type with a negative Minimum.
                    this.Minimum = -100;
                    this.Maximum = 250;
                    this.UpperThreshold = $"{ngfcLogic.UpperThreshold4}{this.Unit}";
                    this.LowerThreshold = $"{ngfcLogic.LowerThreshold4}{this.Unit}";
                }

                if (ngfcLogic.ThresholdType == ThresholdType.LuxDpt9004 && ngfcLogic.IsThresholdLoadeed(5))
                {
                    this.InputDpt = "Lux | 9.004";
                    this.Unit = "Lux";
                    this.Minimum = 0;
                    this.Maximum = 100000;
                    this.UpperThreshold = $"{ngfcLogic.UpperThreshold5}{this.Unit}";
                    this.LowerThreshold = $"{ngfcLogic.LowerThreshold5}{this.Unit}";
                }

                if (ngfcLogic.ThresholdType == ThresholdType.WindDpt9005 && ngfcLogic.IsThresholdLoadeed(6))
                {
                    this.InputDpt = "Wind | 9.005";
                    this.Unit = "Wind";
                    this.Minimum = 0;
                    this.Maximum = 100;
                    this.UpperThreshold = $"{ngfcLogic.UpperThreshold6}{this.Unit}";
                    this.LowerThreshold = $"{ngfcLogic.LowerThreshold6}{this.Unit}";
                }

                if (ngfcLogic.ThresholdType == ThresholdType.MADpt9021 && ngfcLogic.IsThresholdLoadeed(7))
                {
                    this.InputDpt = "mA | 9.021";
                    this.Unit = "mA";
                    this.Minimum = 0;
                    this.Maximum = 240000;
                    this.UpperThreshold = $"{ngfcLogic.UpperThreshold7}{this.Unit}";
                    this.LowerThreshold = $"{ngfcLogic.LowerThreshold7}{this.Unit}";
                }

                if (ngfcLogic.ThresholdType == ThresholdType.ADpt14019 && ngfcLogic.IsThresholdLoadeed(8))
                {
                    this.InputDpt = "A | 14.019";
                    this.Unit = "A";
                    this.Minimum = 0;
                    this.Maximum = 24;
                    // For A, the stored values are divided by 100 before being shown.
                    this.UpperThreshold = $"{ngfcLogic.UpperThreshold8 / 100}{this.Unit}";
                    this.LowerThreshold = $"{ngfcLogic.LowerThreshold8 / 100}{this.Unit}";
                }

                if (ngfcLogic.ThresholdType == ThresholdType.WDpt14056 && ngfcLogic.IsThresholdLoadeed(9))
                {
                    this.InputDpt = "W | 14.056";
                    this.Unit = "W";
                    this.Minimum = 0;
                    this.Maximum = 10000;
                    this.UpperThreshold = $"{ngfcLogic.UpperThreshold9}{this.Unit}";
                    this.LowerThreshold = $"{ngfcLogic.LowerThreshold9}{this.Unit}";
                }

                if (ngfcLogic.ThresholdType == ThresholdType.KWDpt9024 && ngfcLogic.IsThresholdLoadeed(10))
                {
                    this.InputDpt = "kW | 9.024";
                    this.Unit = "kW";
                    this.Minimum = 0;
                    this.Maximum = 10;
                    this.UpperThreshold = $"{ngfcLogic.UpperThreshold10 / 100}{this.Unit}";
                    this.LowerThreshold = $"{ngfcLogic.LowerThreshold10 / 100}{this.Unit}";
                }

                if (ngfcLogic.ThresholdType == ThresholdType.WhDpt13010 && ngfcLogic.IsThresholdLoadeed(11))
                {
                    this.InputDpt = "Wh | 13.010";
                    this.Unit = "Wh";
                    this.Minimum = 0;
                    // Wh and kWh allow up to int.MaxValue, which keeps the uint casts in the
                    // commands in range.
                    this.Maximum = int.MaxValue;
                    this.UpperThreshold = $"{ngfcLogic.UpperThreshold11}{this.Unit}";
                    this.LowerThreshold = $"{ngfcLogic.LowerThreshold11}{this.Unit}";
                }

                if (ngfcLogic.ThresholdType == ThresholdType.KWhDpt13013 && ngfcLogic.IsThresholdLoadeed(12))
                {
                    this.InputDpt = "kWh | 13.013";
                    this.Unit = "kWh";
                    this.Minimum = 0;
                    this.Maximum = int.MaxValue;
                    this.UpperThreshold = $"{ngfcLogic.UpperThreshold12}{this.Unit}";
                    this.LowerThreshold = $"{ngfcLogic.LowerThreshold12}{this.Unit}";
                }

                // Both editors are collapsed first, then one is made visible: the double editor
                // for mA, A, W, kW and temperature, and the integer editor for every other type,
                // including lux and wind.
                this.DoubleUpDownVisibility = Visibility.Collapsed;
                this.IntegerUpDownVisibility = Visibility.Collapsed;

                if (ngfcLogic.ThresholdType == ThresholdType.MADpt9021 ||
                    ngfcLogic.ThresholdType == ThresholdType.ADpt14019 ||
                    ngfcLogic.ThresholdType == ThresholdType.WDpt14056 ||
                    ngfcLogic.ThresholdType == ThresholdType.KWDpt9024 ||
                    ngfcLogic.ThresholdType == ThresholdType.TemperatureDpt9001)
                {
                    this.DoubleUpDownVisibility = Visibility.Visible;
                }
                else
                {
                    this.IntegerUpDownVisibility = Visibility.Visible;
                }
            }

            // Each outcome is shown as localized text for no reaction, one or zero; a
            // ThresholdResult outside those three leaves the previous text.
            if (ngfcLogic.IsResultIfUpperThresholdIsExceededLoaded)
            {
                if (ngfcLogic.ResultIfUpperThresholdIsExceeded == ThresholdResult.NoReaction)
                {
                    this.ValueIfThresholdExceeded = LocalizableStrings.Messages["NgfcNoReaction"].ToString();
                }

                if (ngfcLogic.ResultIfUpperThresholdIsExceeded == ThresholdResult.On)
                {
                    this.ValueIfThresholdExceeded = LocalizableStrings.Messages["NgfcOne"].ToString();
                }

                if (ngfcLogic.ResultIfUpperThresholdIsExceeded == ThresholdResult.Off)
                {
                    this.ValueIfThresholdExceeded = LocalizableStrings.Messages["NgfcZero"].ToString();
                }
            }

            if (ngfcLogic.IsMinDurationOfOvershootLoaded)
            {
                // Seconds become an hh:mm:ss string, so 90 gives 00:01:30. The hh specifier shows
                // only the hours within a day, so 90000 seconds (1 day 1 hour) gives 01:00:00.
                this.MinimumExceedingTimeForUpperThreshold = TimeSpan.FromSeconds(ngfcLogic.MinDurationOfOvershoot).ToString(@"hh\:mm\:ss");
            }

            if (ngfcLogic.IsResultIfLowerThresholdIsDroppedBelowLoaded)
            {
                if (ngfcLogic.ResultIfLowerThresholdIsDroppedBelow == ThresholdResult.NoReaction)
                {
                    this.ValueIfThresholdUndershot = LocalizableStrings.Messages["NgfcNoReaction"].ToString();
                }

                if (ngfcLogic.ResultIfLowerThresholdIsDroppedBelow == ThresholdResult.On)
                {
                    this.ValueIfThresholdUndershot = LocalizableStrings.Messages["NgfcOne"].ToString();
                }

                if (ngfcLogic.ResultIfLowerThresholdIsDroppedBelow == ThresholdResult.Off)
                {
                    this.ValueIfThresholdUndershot = LocalizableStrings.Messages["NgfcZero"].ToString();
                }
            }

            if (ngfcLogic.IsMinDurationOfUndershootLoaded)
            {
                this.MinimumExceedingTimeForLowerThreshold = TimeSpan.FromSeconds(ngfcLogic.MinDurationOfUndershoot).ToString(@"hh\:mm\:ss");
            }

            // Monitoring of the range between the thresholds counts as On only when the flag
            // equals 1.
            if (ngfcLogic.IsMonitorRangeBetweenThresholdsActiveLoaded)
            {
                this.ValueIfBetweenThresholds = ngfcLogic.IsMonitorRangeBetweenThresholdsActive == 1 ? Status.On : Status.Off;

                // The dwell time is shown only while monitoring is on, and "-" replaces any
                // earlier value otherwise. Nothing changes until both flags are loaded.
                if (ngfcLogic.IsMinimumDwellTimeBetweenThresholdsLoaded)
                {
                    if (ngfcLogic.IsMonitorRangeBetweenThresholdsActive == 1)
                    {
                        this.MinimumDwellTime = TimeSpan.FromSeconds(ngfcLogic.MinimumDwellTimeBetweenThresholds).ToString(@"hh\:mm\:ss");
                    }
                    else
                    {
                        this.MinimumDwellTime = "-";
                    }
                }
            }
        }

        /// <summary>
        /// Label for the input data point type and its range, or "-" while the matching threshold
        /// slot is not loaded.
        /// </summary>
        public string InputDpt
        {
            get => this._inputDpt;
            private set
            {
                this._inputDpt = value;
                base.OnPropertyChanged("InputDpt");
            }
        }

        public string Unit
        {
            get => this._unit;
            private set
            {
                this._unit = value;
                base.OnPropertyChanged("Unit");
            }
        }

        /// <summary>
        /// Set only by Initialize through the private setter, whereas Minimum below has a public
        /// setter.
        /// </summary>
        public int Maximum
        {
            get => this._maximum;
            private set
            {
                this._maximum = value;
                base.OnPropertyChanged("Maximum");
            }
        }

        /// <summary>
        /// Threshold text with Unit appended, written both by Initialize from the model and by the
        /// InitializeStates callbacks from device reads.
        /// </summary>
        public string UpperThreshold
        {
            get => this._upperThreshold;
            private set
            {
                this._upperThreshold = value;
                base.OnPropertyChanged("UpperThreshold");
            }
        }

        public string LowerThreshold
        {
            get => this._lowerThreshold;
            private set
            {
                this._lowerThreshold = value;
                base.OnPropertyChanged("LowerThreshold");
            }
        }

        /// <summary>
        /// hh:mm:ss text built by Initialize from the model's overshoot duration.
        /// </summary>
        public string MinimumExceedingTimeForUpperThreshold
        {
            get => this._minimumExceedingTimeForUpperThreshold;
            private set
            {
                this._minimumExceedingTimeForUpperThreshold = value;
                base.OnPropertyChanged("MinimumExceedingTimeForUpperThreshold");
            }
        }

        public string MinimumExceedingTimeForLowerThreshold
        {
            get => this._minimumExceedingTimeForLowerThreshold;
            private set
            {
                this._minimumExceedingTimeForLowerThreshold = value;
                base.OnPropertyChanged("MinimumExceedingTimeForLowerThreshold");
            }
        }

        public string MinimumDwellTime
        {
            get => this._minimumDwellTime;
            private set
            {
                this._minimumDwellTime = value;
                base.OnPropertyChanged("MinimumDwellTime");
            }
        }

        public string ValueIfThresholdExceeded
        {
            get => this._valueIfThresholdExceeded;
            private set
            {
                this._valueIfThresholdExceeded = value;
                base.OnPropertyChanged("ValueIfThresholdExceeded");
            }
        }

        public Status ValueIfBetweenThresholds
        {
            get => this._valueIfBetweenThresholds;
            private set
            {
                this._valueIfBetweenThresholds = value;
                base.OnPropertyChanged("ValueIfBetweenThresholds");
            }
        }

        public string ValueIfThresholdUndershot
        {
            get => this._valueIfThresholdUndershot;
            private set
            {
                this._valueIfThresholdUndershot = value;
                base.OnPropertyChanged("ValueIfThresholdUndershot");
            }
        }

        /// <summary>
        /// Bound to the editors; the commands read these values, and setting them sends nothing to
        /// the device.
        /// </summary>
        public double NewInputValue
        {
            get => this._newInputValue;
            set
            {
                this._newInputValue = value;
                base.OnPropertyChanged("NewInputValue");
            }
        }

        public double NewUpperThresholdValue
        {
            get => this._newUpperThresholdValue;
            set
            {
                this._newUpperThresholdValue = value;
                base.OnPropertyChanged("NewUpperThresholdValue");
            }
        }

        public double NewLowerThresholdValue
        {
            get => this._newLowerThresholdValue;
            set
            {
                this._newLowerThresholdValue = value;
                base.OnPropertyChanged("NewLowerThresholdValue");
            }
        }

        public int Minimum
        {
            get => this._minimum;
            set
            {
                this._minimum = value;
                base.OnPropertyChanged("Minimum");
            }
        }

        /// <summary>
        /// "1" when Result is On and "0" otherwise; set only from the status callback.
        /// </summary>
        public string OneZero
        {
            get => this._oneZero;
            private set
            {
                this._oneZero = value;
                base.OnPropertyChanged("OneZero");
            }
        }

        /// <summary>
        /// Follows IsEnabled after each SwitchToReadWriteEvent and starts as false until the first
        /// event.
        /// </summary>
        public bool IsNotReadOnlyMode
        {
            get => this._isNotReadOnlyMode;
            set
            {
                this._isNotReadOnlyMode = value;
                base.OnPropertyChanged("IsNotReadOnlyMode");
            }
        }

        /// <summary>
        /// Initialize always sets this to the opposite of DoubleUpDownVisibility once a threshold
        /// type is loaded.
        /// </summary>
        public Visibility IntegerUpDownVisibility
        {
            get => this._integerUpDownVisibility;
            set
            {
                this._integerUpDownVisibility = value;
                base.OnPropertyChanged("IntegerUpDownVisibility");
            }
        }

        public Visibility DoubleUpDownVisibility
        {
            get => this._doubleUpDownVisibility;
            set
            {
                this._doubleUpDownVisibility = value;
                base.OnPropertyChanged("DoubleUpDownVisibility");
            }
        }
    }
}
