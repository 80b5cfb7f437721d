/*
 * Presents one output of an NgfcDevice as a ventilation-flap switch tab. It reads the channel's
 * switch parameters, flap state and safety-alarm state through INgfcSwitchService, and writes flap
 * and 2-bit forced-operation commands back. The constructor maps the output index to a switch
 * channel index, which every later service call uses, and it builds the caption and the commands.
 * OnEnter loads the data each time the tab is shown, and the flap and safety statuses arrive
 * through callbacks that set bound properties. A SwitchToReadWriteEvent toggles IsEnabled and the
 * commands' CanExecuteFlag, and any write that the service reports as not enabled shows an
 * information message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Extension.NGFC.Communication.Model;
using Extension.NGFC.Communication.Model.Handle;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Devices;
using Extension.NGFC.Localization;
using Extension.NGFC.Model;
using lanleLor.Base;
using lanleLor.Base.Events;
using lanleLor.Base.Interfaces;
using lanleLor.Utils;
using Microsoft.Practices.Prism.Events;

namespace Extension.NGFC.ViewModels
{
	public class SwitchOutputTab : OutputTabBase
	{
		#region Fields

		private readonly NgfcDevice                    _device;
		private readonly INgfcParameterServices        _parameterServices;
		private readonly INgfcSwitchService            _ngfcSwitchService;
		private readonly INgfcSafetyService            _ngfcSafetyService;
		private readonly IEventAggregator              _eventAggregator;
		private readonly IMessageBoxService            _messageBoxService;
		/// <summary>
		/// Switch channel number, derived once from the output index in the constructor; every
		/// service call in this class addresses the channel through it.
		/// </summary>
		private          ushort                        _channelIndex;
		private          Status                        _weatherSafetyStatus;
		private          Status                        _invertedSwitch;
		private          string                        _GeneralInternalLogicThreshold;
		private          string                        _automaticSwitchOffTime;
		private          Status                        _automaticSwitchOffStatus;
		private          int                           _switchStatus;
		private          Visibility                    _isFunctionSafetyVisible;
		private          Status                        _safety1Status;
		private          Status                        _safety2Status;
		private          Visibility                    _safety1Visiblity;
		private          Visibility                    _safety2Visiblity;
		private          Status                        _forcedOperationStatus;
		public           int                           _numberOfSafetyItems;
		private          Visibility                    _anySafetyVisible;
		private          Status                        _ventilationFlapStatus;
		private          string                        _ventilationFlapTextOn;
		private          string                        _ventilationFlapTextOff;
		private          string                        _operatingMode;
		private          Visibility                    _safetyItemsVisibility;
		private          Visibility                    _assignmentSafetiesAndPrioritiesVisible;
		private          bool                          _isNotReadOnlyMode;
		#endregion Fields

		public IEnumerable<SafetyPriorityItemViewModel>                    SafetyItems                     { get; private set; }
		/// <summary>
		/// Set by InitializeSafety to eight items for priorities 1 to 8 in order. The setter raises
		/// no change notification, so InitializeSafety announces the new list itself.
		/// </summary>
		public IEnumerable<AssignmentSafetiesAndPrioritiesItemViewModel>   AssignmentSafetiesAndPrioritiesItems    { get; private set; }

		public ICommand VentilationFlapOnCommand          { get; }
		public ICommand VentilationFlapOffCommand         { get; }
		public ICommand ActivateOn2BitForceOperationCommand { get; }
		public ICommand ActivateOff2BitForceOperationCommand { get; }
		public ICommand Deactivate2BitForceOperationCommand { get; }

		#region Constructor

		public SwitchOutputTab(NgfcDevice            device,
		                       byte                   outputIndex,
		                       OutputConfiguration    outputConfignration,
		                       INgfcParameterServices parameterServices,
		                       IEventAggregator       eventAggregator,
		                       IMessageBoxService     messageBoxService
		                      ) : base(device, outputIndex, outputConfignration)
		{
			_device                 = device;
			_ngfcSwitchService      = parameterServices.GetService<INgfcSwitchService>();
			_ngfcSafetyService      = parameterServices.GetService<INgfcSafetyService>();
			_parameterServices      = parameterServices;
			_eventAggregator = eventAggregator;
			_messageBoxService = messageBoxService;

			// Routes read/write mode changes published through the event aggregator to
			// OnSwitchToReadWriteEvent.
			_eventAggregator.GetEvent<SwitchToReadWriteEvent>().Subscribe(OnSwitchToReadWriteEvent);

			// The output index and the channel index are separate numbers; the device maps one to
			// the other, and only the channel index is used afterwards.
			_channelIndex = device.GetBlindSwitchChannelIndex(outputIndex);
			Caption = $"{'A'.Offset(outputIndex)} - ";
			var channelName = _ngfcSwitchService.GetChannelName(_channelIndex, NgfcSwitchParameterHandle.PID_JASSWITCH_DESCRIPTION.ToString());
			// When the device returns a null or empty channel name, the localized ventilation-flap
			// label is used after the dash instead.
			if(string.IsNullOrEmpty(channelName))
			{
				Caption += LocalizableStrings.Messages["NgfcSwitchVentilationFlap"]?.ToString();
			}
			else
			{
				Caption += channelName;
			}

			// Each command wraps one of the private write methods; their CanExecuteFlag is managed
			// by OnSwitchToReadWriteEvent, not here.
			VentilationFlapOnCommand = new DelegateBasedCommand(VentilationFlapOn);
			VentilationFlapOffCommand = new DelegateBasedCommand(VentilationFlapOff);
			ActivateOn2BitForceOperationCommand = new DelegateBasedCommand(ActivateOn2BitForceOperation);
			ActivateOff2BitForceOperationCommand = new DelegateBasedCommand(ActivateOff2BitForceOperation);
			Deactivate2BitForceOperationCommand = new DelegateBasedCommand(Deactivate2BitForceOperation);
		}

		#endregion Constructor


		#region Event Handling

		/// <summary>
		/// The event value is inverted: true disables the tab and its commands, and false enables
		/// them.
		/// </summary>
		private void OnSwitchToReadWriteEvent(bool e)
		{
			IsEnabled = !e;
			((DelegateBasedCommand)VentilationFlapOnCommand).CanExecuteFlag = IsEnabled;
			((DelegateBasedCommand)VentilationFlapOffCommand).CanExecuteFlag  = IsEnabled;
			IsNotReadOnlyMode                                                 = IsEnabled;
			// While forced operation is active, the three forced-operation commands stay disabled
			// even when the tab is enabled; otherwise they follow IsEnabled like the flap
			// commands.
			if(ForcedOperationStatus == Status.Active)
			{
				((DelegateBasedCommand)ActivateOn2BitForceOperationCommand).CanExecuteFlag = false;
				((DelegateBasedCommand)ActivateOff2BitForceOperationCommand).CanExecuteFlag = false;
				((DelegateBasedCommand)Deactivate2BitForceOperationCommand).CanExecuteFlag = false;
			}
			else
			{
				((DelegateBasedCommand)ActivateOn2BitForceOperationCommand).CanExecuteFlag = IsEnabled;
				((DelegateBasedCommand)ActivateOff2BitForceOperationCommand).CanExecuteFlag = IsEnabled;
				((DelegateBasedCommand)Deactivate2BitForceOperationCommand).CanExecuteFlag = IsEnabled;
			}
		}
		#endregion Event Handling

		#region Methods

		public override void OnEnter()
		{
			base.OnEnter();
			// Clears cyclical telegrams before the reads below are issued; OnLeave clears them
			// again when the tab is left.
			Device.ClearCyclicalTelegrams();

			InitializeGeneral();
			InitializeVentilationFlapStatus();
			InitializeSafety();
			// Passing !IsEnabled makes the handler compute IsEnabled = !!IsEnabled, which leaves
			// it unchanged. The call therefore only reapplies the command flags and
			// IsNotReadOnlyMode for the current state. For example, if IsEnabled is false it stays
			// false, and all five commands get CanExecuteFlag false.
			OnSwitchToReadWriteEvent(!IsEnabled);

			Device.DisplayHelp(HelpPage.General);
		}

		public override void OnLeave()
		{
			base.OnLeave();
			Device.ClearCyclicalTelegrams();
		}

		/// <summary>
		/// Reads the channel's switch parameters once and maps them to display values, turning
		/// booleans into Status.On or Status.Off.
		/// </summary>
		private void InitializeGeneral()
		{
			var switchParameters           = _ngfcSwitchService.GetNgfcSwitchParameters(_channelIndex);
			// The operating mode is fixed to the ventilation-flap label here rather than taken
			// from the parameters.
			OperatingMode                  = LocalizableStrings.Messages["NgfcSwitchVentilationFlap"].ToString();
			InvertedSwitch                 = switchParameters.OutputInverted       ? Status.On : Status.Off;
			AutomaticSwitchOffStatus       = switchParameters.AutomaticSwitchOff   ? Status.On : Status.Off;
			// A threshold of 0 shows the no-threshold text; any other value, for example 5, is
			// inserted into the NgfcThresholdX format string.
			GeneralInternalLogicThreshold  = switchParameters.InternalLogicThreshold == 0 ? LocalizableStrings.Messages["NgfcNoThreshold"].ToString() : string.Format(LocalizableStrings.Messages["NgfcThresholdX"].ToString(), switchParameters.InternalLogicThreshold);
		}

		private void InitializeVentilationFlapStatus()
		{
			VentilationFlapTextOn  = LocalizableStrings.Messages["NgfcOn1"].ToString();
			VentilationFlapTextOff = LocalizableStrings.Messages["NgfcOff0"].ToString();
			// The status arrives through the callback, and only the last element of the returned
			// data counts. Data ending in 1 gives On; any other last value, such as 0 or 2, gives
			// Off.
			_ngfcSwitchService.GetVentilationFlapStatus(_channelIndex, data => VentilationFlapStatus = data.Last() == 1 ? Status.On : Status.Off);
		}

		/// <summary>
		/// Builds one assignment item per priority 1 to 8, labels each with NgfcPriority formatted
		/// with its number, and preselects the matching SelectedSafetyAlarmNType from the switch
		/// parameters. It then requests the alarm status.
		/// </summary>
		private void InitializeSafety()
		{
			var safetyAssignments = new List<AssignmentSafetiesAndPrioritiesItemViewModel>();
			var switchParameters           = _ngfcSwitchService.GetNgfcSwitchParameters(_channelIndex);
			safetyAssignments.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _ngfcSafetyService, _ngfcSwitchService, 1, string.Format(LocalizableStrings.Messages["NgfcPriority"].ToString(), 1), switchParameters.SelectedSafetyAlarm1Type));
			safetyAssignments.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _ngfcSafetyService, _ngfcSwitchService, 2, string.Format(LocalizableStrings.Messages["NgfcPriority"].ToString(), 2), switchParameters.SelectedSafetyAlarm2Type));
			safetyAssignments.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _ngfcSafetyService, _ngfcSwitchService, 3, string.Format(LocalizableStrings.Messages["NgfcPriority"].ToString(), 3), switchParameters.SelectedSafetyAlarm3Type));
			safetyAssignments.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _ngfcSafetyService, _ngfcSwitchService, 4, string.Format(LocalizableStrings.Messages["NgfcPriority"].ToString(), 4), switchParameters.SelectedSafetyAlarm4Type));
			safetyAssignments.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _ngfcSafetyService, _ngfcSwitchService, 5, string.Format(LocalizableStrings.Messages["NgfcPriority"].ToString(), 5), switchParameters.SelectedSafetyAlarm5Type));
			safetyAssignments.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _ngfcSafetyService, _ngfcSwitchService, 6, string.Format(LocalizableStrings.Messages["NgfcPriority"].ToString(), 6), switchParameters.SelectedSafetyAlarm6Type));
			safetyAssignments.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _ngfcSafetyService, _ngfcSwitchService, 7, string.Format(LocalizableStrings.Messages["NgfcPriority"].ToString(), 7), switchParameters.SelectedSafetyAlarm7Type));
			safetyAssignments.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _ngfcSafetyService, _ngfcSwitchService, 8,string.Format(LocalizableStrings.Messages["NgfcPriority"].ToString(), 8), switchParameters.SelectedSafetyAlarm8Type));

			_ngfcSwitchService.GetSafetyAlarmsStatus(_channelIndex, data =>
			                                                        {
				                                                        // Element 4 of the status data is read as the
				                                                        // general safety status, so the data must hold at
				                                                        // least five elements. The same value is passed to
				                                                        // every item, and 0 maps to Off while any nonzero
				                                                        // value maps to Active.
				                                                        var safetyGeneralStatus = data[4];
				                                                        foreach(AssignmentSafetiesAndPrioritiesItemViewModel switchViewModel in AssignmentSafetiesAndPrioritiesItems)
				                                                        {
					                                                        switchViewModel.UpdateStatus(data[4]);
				                                                        }

				                                                        WeatherSafetyStatus  = (safetyGeneralStatus == 0 ? Status.Off : Status.Active);

			                                                        });

			// The property's setter raises no notification, so the view learns of the new list
			// only through the explicit OnPropertyChanged below.
			AssignmentSafetiesAndPrioritiesItems = safetyAssignments;
			AssignmentSafetiesAndPrioritiesVisible = Visibility.Visible;
			OnPropertyChanged(nameof(AssignmentSafetiesAndPrioritiesItems));
		}

		/// <summary>
		/// Writes the flap state. The service returns false when the write is not enabled, and
		/// ShowMessageBox turns that into a message.
		/// </summary>
		private void VentilationFlapOn()
		{
			var isWriteEnabled = _ngfcSwitchService.SetVentilationFlap(_channelIndex, true);
			ShowMessageBox(isWriteEnabled);
		}

		private void VentilationFlapOff()
		{
			var isWriteEnabled = _ngfcSwitchService.SetVentilationFlap(_channelIndex, false);
			ShowMessageBox(isWriteEnabled);
		}

		/// <summary>
		/// Set2BitForcedOperation takes the channel, whether forced operation is active, and its
		/// value. Activate-on passes true/true, activate-off passes true/false, and deactivate
		/// passes false/false.
		/// </summary>
		private void ActivateOn2BitForceOperation()
		{
			var isWriteEnabled = _ngfcSwitchService.Set2BitForcedOperation(_channelIndex, true, true);
			ShowMessageBox(isWriteEnabled);
		}

		private void ActivateOff2BitForceOperation()
		{
			var isWriteEnabled = _ngfcSwitchService.Set2BitForcedOperation(_channelIndex, true, false);
			ShowMessageBox(isWriteEnabled);
		}

		private void Deactivate2BitForceOperation()
		{
			var isWriteEnabled = _ngfcSwitchService.Set2BitForcedOperation(_channelIndex, false, false);
			ShowMessageBox(isWriteEnabled);
		}

		/// <summary>
		/// Shows the NotEnabledInEts information message only when isEnabled is false; a successful
		/// write shows nothing.
		/// </summary>
		private void ShowMessageBox(bool isEnabled)
		{
			if(!isEnabled)
			{
				_messageBoxService.ShowInformation(LocalizableStrings.Messages["NotEnabledInEts"].ToString(), string.Empty, true);
			}
		}


		#endregion Methods
		#region Properties

		/// <summary>
		/// Each setter below stores the value and raises PropertyChanged without comparing it to
		/// the old value, so assigning the same value still notifies the view.
		/// </summary>
		public Status     WeatherSafetyStatus         { get => _weatherSafetyStatus; set { _weatherSafetyStatus = value; OnPropertyChanged(nameof(WeatherSafetyStatus)); } }
		public Status     InvertedSwitch              { get => _invertedSwitch; set { _invertedSwitch = value; OnPropertyChanged(nameof(InvertedSwitch)); } }
		public string     GeneralInternalLogicThreshold { get => _GeneralInternalLogicThreshold; private set { _GeneralInternalLogicThreshold = value; OnPropertyChanged(nameof(GeneralInternalLogicThreshold)); } }
		public string     AutomaticSwitchOffTime      { get => _automaticSwitchOffTime; private set { _automaticSwitchOffTime = value; OnPropertyChanged(nameof(AutomaticSwitchOffTime)); } }
		public Status     AutomaticSwitchOffStatus    { get => _automaticSwitchOffStatus; set { _automaticSwitchOffStatus = value; OnPropertyChanged(nameof(AutomaticSwitchOffStatus)); } }
		public int        SwitchStatus                { get => _switchStatus; set { _switchStatus = value; OnPropertyChanged(nameof(SwitchStatus)); } }
		public Visibility IsFunctionSafetyVisible     { get => _isFunctionSafetyVisible; set { _isFunctionSafetyVisible = value; OnPropertyChanged(nameof(IsFunctionSafetyVisible)); } }
		public Status     Safety1Status               { get => _safety1Status; set { _safety1Status = value; OnPropertyChanged(nameof(Safety1Status)); } }
		public Status     Safety2Status               { get => _safety2Status; set { _safety2Status = value; OnPropertyChanged(nameof(Safety2Status)); } }
		public Visibility Safety1Visiblity            { get => _safety1Visiblity; set { _safety1Visiblity = value; OnPropertyChanged(nameof(Safety1Visiblity)); } }
		public Visibility Safety2Visiblity            { get => _safety2Visiblity; set { _safety2Visiblity = value; OnPropertyChanged(nameof(Safety2Visiblity)); } }
		/// <summary>
		/// Its setter leaves the command flags alone; OnSwitchToReadWriteEvent reads this value the
		/// next time it runs, on the event or in OnEnter.
		/// </summary>
		public Status     ForcedOperationStatus       { get => _forcedOperationStatus; set { _forcedOperationStatus = value; OnPropertyChanged(nameof(ForcedOperationStatus)); } }
		public int        NumberOfSafetyItems         { get => _numberOfSafetyItems; set { _numberOfSafetyItems = value; OnPropertyChanged(nameof(NumberOfSafetyItems)); } }
		public Visibility AnySafetyVisible            { get => _anySafetyVisible; set { _anySafetyVisible = value; OnPropertyChanged(nameof(AnySafetyVisible)); } }
		public Status     VentilationFlapStatus       { get => _ventilationFlapStatus; set { _ventilationFlapStatus = value; OnPropertyChanged(nameof(VentilationFlapStatus)); } }
		public string     VentilationFlapTextOn       { get => _ventilationFlapTextOn; set { _ventilationFlapTextOn = value; OnPropertyChanged(nameof(VentilationFlapTextOn)); } }
		public string     VentilationFlapTextOff      { get => _ventilationFlapTextOff; set { _ventilationFlapTextOff = value; OnPropertyChanged(nameof(VentilationFlapTextOff)); } }
		public string     OperatingMode               { get => _operatingMode; set { _operatingMode = value; OnPropertyChanged(nameof(OperatingMode)); } }
		public Visibility SafetyItemsVisibility       { get => _safetyItemsVisibility; private set { _safetyItemsVisibility = value; OnPropertyChanged(nameof(SafetyItemsVisibility)); } }
		public Visibility AssignmentSafetiesAndPrioritiesVisible { get => _assignmentSafetiesAndPrioritiesVisible; private set { _assignmentSafetiesAndPrioritiesVisible = value; OnPropertyChanged(nameof(AssignmentSafetiesAndPrioritiesVisible)); } }
		/// <summary>
		/// Mirrors IsEnabled and is set only by OnSwitchToReadWriteEvent in this class.
		/// </summary>
		public          bool IsNotReadOnlyMode      { get => _isNotReadOnlyMode;  set { _isNotReadOnlyMode = value; OnPropertyChanged(nameof(IsNotReadOnlyMode)); }}
		#endregion Properties
	}
}
