/*
 * Shows the live state and configuration of one blind or roller-shutter output of a device. A flag
 * fixed at construction sends every read and write either to the shutter services or to the blind
 * services, always keyed by one channel index. Each time the tab is entered, OnEnter rebuilds
 * every section in a fixed order. Configuration comes synchronously from per-channel parameters,
 * or from the shared template when the channel is set to use it. Live statuses arrive through
 * callbacks handed to the services' status reads, which decode single bits of the last received
 * byte. The commands write the opposite of the displayed status, or a typed position, and show a
 * notice when the service reports failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Pellabex.Utils;
using Extension.NGFC.Communication.Model;
using Extension.NGFC.Communication.Model.Handle;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Devices;
using Extension.NGFC.Localization;
using Extension.NGFC.Model;
using Extension.NGFC.Model.Shutter;
using Extension.NGFC.ViewModels.Shutter;
using lanleLor.Base;
using lanleLor.Base.Events;
using lanleLor.Base.Interfaces;
using lanleLor.Utils;
using Microsoft.Practices.Prism.Events;
using BlindShutterScene = Extension.NGFC.Communication.Model.BlindShutterScene;
using ControlViewModel = Extension.NGFC.ViewModels.Shutter.ControlViewModel;
using Scene = Extension.NGFC.Model.Scene;
using BitUtils = Pellabex.Utils.BitUtils;

namespace Extension.NGFC.ViewModels
{
	/// <summary>
	/// One instance serves only a shutter or only a blind, because _isShutter is readonly. Several
	/// members, such as AssignmentSafetiesAndPrioritiesItems, ControlViewModel and the scene and
	/// position lists, are rebuilt on every OnEnter instead of once. Code that caches them must
	/// expect them to be replaced.
	/// </summary>
	public class BlindShutterOutputTab : OutputTabBase
	{
		/// <summary>
		/// The five parameter services are all fetched in the constructor whether or not the output
		/// is a shutter. The supplied INgfcParameterServices must therefore provide every one of
		/// them. Only the blind or the shutter pair is actually used for this channel's own reads
		/// and writes.
		/// </summary>
		private readonly INgfcSafetyService _safetyService;

		private readonly INgfcBlindService _blindService;

		private readonly INgfcBlindTemplateService _blindTemplateService;

		private readonly INgfcShutterService _shutterService;

		private readonly INgfcShutterTemplateService _shutterTemplateService;

		private readonly INgfcParameterServices _parameterServices;

		/// <summary>
		/// Used only in the constructor, to subscribe OnSwitchToReadWriteEvent to
		/// SwitchToReadWriteEvent.
		/// </summary>
		private readonly IEventAggregator _eventAggregator;

		/// <summary>
		/// The same message box service is handed to the scenes view model and to each new
		/// ControlViewModel. It is also used by ShowMessageBox in this class.
		/// </summary>
		private readonly IMessageBoxService _messageBoxService;

		/// <summary>
		/// Decides the branch in every initializer and command: true uses the shutter and
		/// shutter-template services, false uses the blind ones.
		/// </summary>
		private readonly bool _isShutter;

		/// <summary>
		/// Obtained once from the device for this output index and passed as the key to every
		/// service call and child view model. It is assigned only in the constructor.
		/// </summary>
		private ushort _channelIndex;

		/// <summary>
		/// The three toggle commands each ask the device for the opposite of the status currently
		/// shown. Their CanExecuteFlag follows read-write mode through OnSwitchToReadWriteEvent.
		/// </summary>
		public ICommand ToggleAutomaticControlCommand { get; }
		public ICommand ToggleDirectControlCommand { get; }
		public ICommand ToggleAutomaticBlockedCommand { get; }

		/// <summary>
		/// Write the value of CurrentHeightPosition or CurrentSlatPosition, cast to a byte, as the
		/// height or slat for sun.
		/// </summary>
		public ICommand WriteObjectValueHeightCommand { get; }
		public ICommand WriteObjectValueSlatCommand { get; }

		/// <summary>
		/// Replaced with a new instance by InitializeShutterSlatControl on every OnEnter and
		/// cleared, but not set to null, by OnLeave. It is null until the first OnEnter, which is
		/// why it is accessed with ?. elsewhere.
		/// </summary>
		public ControlViewModel ControlViewModel { get; set; }

		/// <summary>
		/// Created once in the constructor. Its Scenes collection is emptied and refilled by
		/// InitializeScenes on each entry.
		/// </summary>
		public ScenesViewModel BlindShutterScenesViewModel { get; }

		/// <summary>
		/// Created once. Its PredefinedPositions collection is emptied and refilled by
		/// InitializePredefiniedPositions on each entry.
		/// </summary>
		public PredefinedPositionsViewModel PredefinedPositionsViewModel { get; }

		/// <summary>
		/// Holds a new list of eight items after each InitializeSafety. The auto-property setter
		/// raises no change notification, so InitializeSafety raises it by name after assigning.
		/// </summary>
		public IEnumerable<AssignmentSafetiesAndPrioritiesItemViewModel> AssignmentSafetiesAndPrioritiesItems { get; private set; }

		public IEnumerable<SafetyPriorityItemViewModel> SafetyItems { get; private set; }

		/// <summary>
		/// Only gathers dependencies, builds commands and the caption, and creates the scenes and
		/// positions view models. No device status is read here; that waits for OnEnter.
		/// </summary>
		public BlindShutterOutputTab(NgfcDevice device, byte outputIndex, OutputConfiguration outputConfignration, INgfcParameterServices parameterServices, IEventAggregator eventAggregator, IMessageBoxService messageBoxService, bool isShutter)
			: base(device, outputIndex, outputConfignration)
		{
			_safetyService = parameterServices.GetService<INgfcSafetyService>();
			_blindService = parameterServices.GetService<INgfcBlindService>();
			_blindTemplateService = parameterServices.GetService<INgfcBlindTemplateService>();
			_shutterService = parameterServices.GetService<INgfcShutterService>();
			_shutterTemplateService = parameterServices.GetService<INgfcShutterTemplateService>();
			_parameterServices = parameterServices;
			_eventAggregator = eventAggregator;
			_messageBoxService = messageBoxService;
			_isShutter = isShutter;
			// After this subscription, every published SwitchToReadWriteEvent updates the enabled
			// state of this tab, its commands and its child view models.
			_eventAggregator.GetEvent<SwitchToReadWriteEvent>().Subscribe(OnSwitchToReadWriteEvent);
			// Computed once here, so the caption, the scenes view model and all later service
			// calls share the same index.
			_channelIndex = device.GetBlindSwitchChannelIndex(outputIndex);

			// Each command wraps a private method with no parameter. Whether it can run is
			// controlled only through CanExecuteFlag, which OnSwitchToReadWriteEvent assigns.
			ToggleAutomaticControlCommand = new DelegateBasedCommand(ToggleAutomaticControl);
			ToggleDirectControlCommand = new DelegateBasedCommand(ToggleDirectControl);
			// The method name ToogleAutomaticBlocked is used as it stands.
			ToggleAutomaticBlockedCommand = new DelegateBasedCommand(ToogleAutomaticBlocked);
			WriteObjectValueHeightCommand = new DelegateBasedCommand(WriteObjectValueHeight);
			WriteObjectValueSlatCommand = new DelegateBasedCommand(WriteObjectValueSlat);

			if (isShutter)
			{
				// The caption starts with the character derived from 'A' by Offset(outputIndex),
				// followed by " - ". The channel name or a localized default is then appended.
				Caption = $"{'A'.Offset(outputIndex)} - ";

				// The channel description is looked up with the handle's name as text. A null or
				// empty result falls back to the localized roller-shutter label, so the caption is
				// never left with only the prefix.
				var description = _shutterService.GetChannelName(_channelIndex, NgfcShutterParameterHandle.PID_JASSHUTTER_DESCRIPTION.ToString());
				if (string.IsNullOrEmpty(description))
				{
					Caption = Caption + LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcRollerShutter)];
				}
				else
				{
					Caption = Caption + description;
				}
			}
			else
			{
				Caption = $"{'A'.Offset(outputIndex)} - ";

				// Same fallback as the shutter branch, using the blind description handle and the
				// localized venetian-blind label.
				var description = _blindService.GetChannelName(_channelIndex, NgfcBlindParameterHandle.PID_JASBLIND_DESCRIPTION.ToString());
				if (string.IsNullOrEmpty(description))
				{
					Caption = Caption + LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcVenetianBlind)];
				}
				else
				{
					Caption = Caption + description;
				}
			}

			// The scenes view model receives the same channel index, services and shutter flag.
			// This keeps its writes on the same channel as this tab.
			BlindShutterScenesViewModel = new ScenesViewModel(_channelIndex, parameterServices, messageBoxService, isShutter);
			PredefinedPositionsViewModel = new PredefinedPositionsViewModel();
		}

		/// <summary>
		/// The argument is inverted: true disables the tab and false enables it. IsEnabled then
		/// drives every command's CanExecuteFlag, both child view models and IsNotReadOnlyMode, so
		/// these always agree after a call.
		/// </summary>
		private void OnSwitchToReadWriteEvent(bool e)
		{
			IsEnabled = !e;

			((DelegateBasedCommand) ToggleAutomaticControlCommand).CanExecuteFlag = IsEnabled;
			((DelegateBasedCommand) ToggleDirectControlCommand).CanExecuteFlag = IsEnabled;
			((DelegateBasedCommand) ToggleAutomaticBlockedCommand).CanExecuteFlag = IsEnabled;
			((DelegateBasedCommand) WriteObjectValueHeightCommand).CanExecuteFlag = IsEnabled;
			((DelegateBasedCommand) WriteObjectValueSlatCommand).CanExecuteFlag = IsEnabled;

			// The null check covers the period before the first OnEnter, when no ControlViewModel
			// exists yet.
			ControlViewModel?.SetReadWriteMode(IsEnabled);
			BlindShutterScenesViewModel?.SetReadWriteMode(IsEnabled);

			// Mirrors IsEnabled into a separately bindable property. Views that bind to it see the
			// same state as the commands.
			IsNotReadOnlyMode = IsEnabled;
		}

		/// <summary>
		/// The initializers each query the services anew, so the display reflects the parameters as
		/// they are at entry. The order matters: ControlViewModel must exist before
		/// OnSwitchToReadWriteEvent runs, or the new instance would miss the read-write mode.
		/// </summary>
		public override void OnEnter()
		{
			base.OnEnter();

			// Clears the device's cyclical telegrams before any of the status reads below are
			// issued. OnLeave clears them again.
			Device.ClearCyclicalTelegrams();
			// The scenes view model is initialized before InitializeScenes empties and refills its
			// Scenes list and calls UpdateScenePositions.
			BlindShutterScenesViewModel.Initialize();

			InitializeGeneral();
			InitializeSafety();
			InitializeAutomaticShadingControl();
			InitializeShutterSlatControl();
			InitializeScenes();
			InitializePredefiniedPositions();

			// Passing !IsEnabled leaves IsEnabled unchanged, because the handler stores the
			// inverse of its argument. For example, IsEnabled true gives an argument of false,
			// which stores true again. The call only re-pushes the current state to the new
			// ControlViewModel and the commands.
			OnSwitchToReadWriteEvent(!IsEnabled);

			Device.DisplayHelp(HelpPage.ShutterBlindActuator);
		}

		/// <summary>
		/// ControlViewModel is cleared but its reference is kept until the next OnEnter replaces
		/// it.
		/// </summary>
		public override void OnLeave()
		{
			base.OnLeave();

			ControlViewModel?.Clear();

			Device.ClearCyclicalTelegrams();
		}

		#region General

		/// <summary>
		/// Set from a localized label chosen only by the shutter flag, not from any device value.
		/// </summary>
		public string GeneralOperatingMode
		{
			get { return _generalOperatingMode; }
			private set
			{
				_generalOperatingMode = value;
				OnPropertyChanged();
			}
		}
		private string _generalOperatingMode;

		/// <summary>
		/// Written only by the safety-status callbacks in InitializeSafety, not by
		/// InitializeGeneral. It is Off when the safety activation byte is zero and Yellow
		/// otherwise.
		/// </summary>
		public Status GeneralSafetyActiveStatus
		{
			get { return _generalSafetyAcitveStatus; }
			private set
			{
				_generalSafetyAcitveStatus = value;
				OnPropertyChanged();
			}
		}
		private Status _generalSafetyAcitveStatus;

		/// <summary>
		/// On only when sun protection is enabled in the per-channel parameters and bit 3 of the
		/// last status byte is set.
		/// </summary>
		public Status GeneralAutomaticSunProtectionStatus
		{
			get { return _GeneralAutomaticSunProtectionStatus; }
			private set
			{
				_GeneralAutomaticSunProtectionStatus = value;
				OnPropertyChanged();
			}
		}
		private Status _GeneralAutomaticSunProtectionStatus;

		/// <summary>
		/// On when bit 0 or bit 1 of the last status byte is set.
		/// </summary>
		public Status GeneralMotorInMotionStatus
		{
			get { return _generalMotorInMotionStatus; }
			private set
			{
				_generalMotorInMotionStatus = value;
				OnPropertyChanged();
			}
		}
		private Status _generalMotorInMotionStatus;

		public string GeneralInternalLogicThreshold
		{
			get { return _GeneralInternalLogicThreshold; }
			private set
			{
				_GeneralInternalLogicThreshold = value;
				OnPropertyChanged();
			}
		}
		private string _GeneralInternalLogicThreshold;

		/// <summary>
		/// Reads only the per-channel parameters and never the template, even when the channel uses
		/// one for other sections. The motor and sun-protection statuses are filled later, when the
		/// service invokes the callback.
		/// </summary>
		private void InitializeGeneral()
		{
			if (_isShutter)
			{
				var parameters = _shutterService.GetNgfcShutterParameters(_channelIndex);

				GeneralOperatingMode = LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcShutter)].ToString();
				// A threshold of 0 selects the no-threshold text. Any other value is inserted into
				// the NgfcThresholdX pattern; a value of 40, for example, is formatted into that
				// pattern as 40.
				GeneralInternalLogicThreshold = parameters.InternalLogicThreshold == 0
					? LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcNoThreshold)].ToString()
					: string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcThresholdX)].ToString(), parameters.InternalLogicThreshold);

				// The callback decodes only the last byte of data, so an empty data would make
				// Last throw. For example, a last byte of 0x09 sets bits 0 and 3. With sun
				// protection enabled, this shows both sun protection and motor as On. A byte of
				// 0x08 with sun protection disabled shows both as Off.
				_shutterService.GetStatusOfOperation(_channelIndex,
					data =>
					{
						// The IsFunctionSunProtectionEnabled flag comes from the parameters
						// captured before the call, not from the device reply.
						GeneralAutomaticSunProtectionStatus = parameters.IsFunctionSunProtectionEnabled && BitUtils.IsBitSet(data.Last(), 3)
							? Status.On
							: Status.Off;

						GeneralMotorInMotionStatus = BitUtils.IsBitSet(data.Last(), 0) || BitUtils.IsBitSet(data.Last(), 1)
							? Status.On
							: Status.Off;
					});
			}
			else
			{
				// Blind counterpart of the shutter branch. It uses the same bit positions and the
				// same threshold rule, applied to the blind parameters.
				var parameters = _blindService.GetNgfcBlindParameters(_channelIndex);

				GeneralOperatingMode = LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcBlind)].ToString();
				GeneralInternalLogicThreshold = parameters.InternalLogicThreshold == 0
					? LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcNoThreshold)].ToString()
					: string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcThresholdX)].ToString(), parameters.InternalLogicThreshold);

				_blindService.GetStatusOfOperation(_channelIndex,
					data =>
					{
						GeneralAutomaticSunProtectionStatus = parameters.IsFunctionSunProtectionEnabled && BitUtils.IsBitSet(data.Last(), 3)
							? Status.On
							: Status.Off;

						GeneralMotorInMotionStatus = BitUtils.IsBitSet(data.Last(), 0) || BitUtils.IsBitSet(data.Last(), 1)
							? Status.On
							: Status.Off;
					});
			}
		}

		#endregion

		#region Safety

		/// <summary>
		/// Depends only on _safetyService.IsChannelEnabled. The eight items are still built when it
		/// is Collapsed.
		/// </summary>
		public Visibility AssignmentSafetiesAndPrioritiesVisible
		{
			get { return _assignmentSafetiesAndPrioritiesVisible; }
			private set
			{
				_assignmentSafetiesAndPrioritiesVisible = value;
				OnPropertyChanged();
			}
		}
		private Visibility _assignmentSafetiesAndPrioritiesVisible;

		/// <summary>
		/// Always builds exactly eight items, for priorities 1 to 8. Item n is labelled with
		/// NgfcPriority formatted with n and is given SelectedSafetyAlarmnType. The alarm types
		/// come from the template when UseSafetyTemplate is set and from the channel's own
		/// parameters otherwise.
		/// </summary>
		private void InitializeSafety()
		{
			var itemsAssignment = new List<AssignmentSafetiesAndPrioritiesItemViewModel>();

			if (_isShutter)
			{
				var parameters = _shutterService.GetNgfcShutterParameters(_channelIndex);
				// Only the alarm types switch source with UseSafetyTemplate. Each item still
				// receives this channel's index and all the services.
				if (parameters.UseSafetyTemplate)
				{
					var parametersTemplate = _shutterTemplateService.GetNgfcShutterTemplateParameters();
					// Each item gets every blind and shutter service plus the flag, so the item
					// itself can reach whichever set matches the output.
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 1, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 1), parametersTemplate.SelectedSafetyAlarm1Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 2, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 2), parametersTemplate.SelectedSafetyAlarm2Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 3, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 3), parametersTemplate.SelectedSafetyAlarm3Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 4, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 4), parametersTemplate.SelectedSafetyAlarm4Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 5, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 5), parametersTemplate.SelectedSafetyAlarm5Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 6, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 6), parametersTemplate.SelectedSafetyAlarm6Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 7, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 7), parametersTemplate.SelectedSafetyAlarm7Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 8, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 8), parametersTemplate.SelectedSafetyAlarm8Type));
				}
				else
				{
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 1, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 1), parameters.SelectedSafetyAlarm1Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 2, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 2), parameters.SelectedSafetyAlarm2Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 3, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 3), parameters.SelectedSafetyAlarm3Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 4, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 4), parameters.SelectedSafetyAlarm4Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 5, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 5), parameters.SelectedSafetyAlarm5Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 6, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 6), parameters.SelectedSafetyAlarm6Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 7, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 7), parameters.SelectedSafetyAlarm7Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 8, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 8), parameters.SelectedSafetyAlarm8Type));
				}

				// The callback iterates whatever AssignmentSafetiesAndPrioritiesItems holds when
				// it runs, not the local list being built. That property is replaced only at the
				// end of this method.
				_shutterService.GetSafetyAlarmsStatus(_channelIndex, data =>
				{
					// The safety activation status is the byte at index 4, so data must hold at
					// least five bytes. The whole byte is handed to every item's UpdateStatus.
					var safetyActivationStatus = data[4];

					foreach (var item in AssignmentSafetiesAndPrioritiesItems)
					{
						item.UpdateStatus(safetyActivationStatus);
					}

					// Any non-zero activation byte, for example 0x04, gives Yellow. Only 0 gives
					// Off.
					GeneralSafetyActiveStatus = safetyActivationStatus == 0 ? Status.Off : Status.Yellow;
				});
			}
			else
			{

				// Blind counterpart of the shutter branch. It switches between the blind template
				// and the per-channel blind parameters on UseSafetyTemplate, and reads status byte
				// 4 in the same way.
				var parameters = _blindService.GetNgfcBlindParameters(_channelIndex);
				if (parameters.UseSafetyTemplate)
				{
					var parametersTemplate = _blindTemplateService.GetNgfcBlindTemplateParameters();
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 1, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 1), parametersTemplate.SelectedSafetyAlarm1Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 2, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 2), parametersTemplate.SelectedSafetyAlarm2Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 3, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 3), parametersTemplate.SelectedSafetyAlarm3Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 4, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 4), parametersTemplate.SelectedSafetyAlarm4Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 5, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 5), parametersTemplate.SelectedSafetyAlarm5Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 6, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 6), parametersTemplate.SelectedSafetyAlarm6Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 7, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 7), parametersTemplate.SelectedSafetyAlarm7Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 8, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 8), parametersTemplate.SelectedSafetyAlarm8Type));
				}
				else
				{
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 1, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 1), parameters.SelectedSafetyAlarm1Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 2, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 2), parameters.SelectedSafetyAlarm2Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 3, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 3), parameters.SelectedSafetyAlarm3Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 4, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 4), parameters.SelectedSafetyAlarm4Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 5, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 5), parameters.SelectedSafetyAlarm5Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 6, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 6), parameters.SelectedSafetyAlarm6Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 7, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 7), parameters.SelectedSafetyAlarm7Type));
					itemsAssignment.Add(new AssignmentSafetiesAndPrioritiesItemViewModel(Device, _channelIndex, _safetyService, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _isShutter, 8, 
						string.Format(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcPriority)].ToString(), 8), parameters.SelectedSafetyAlarm8Type));
				}

				_blindService.GetSafetyAlarmsStatus(_channelIndex, data =>
				{
					var safetyActivationStatus = data[4];

					foreach (var item in AssignmentSafetiesAndPrioritiesItems)
					{
						item.UpdateStatus(safetyActivationStatus);
					}

					GeneralSafetyActiveStatus = safetyActivationStatus == 0 ? Status.Off : Status.Yellow;
				});
			}

			// Assigning the property before raising the change by name is required. The
			// auto-property does not notify bindings on its own.
			AssignmentSafetiesAndPrioritiesItems = itemsAssignment;
			AssignmentSafetiesAndPrioritiesVisible = _safetyService.IsChannelEnabled ? Visibility.Visible : Visibility.Collapsed;
			OnPropertyChanged("AssignmentSafetiesAndPrioritiesItems");
		}

		#endregion

		#region Automatic Shading Control

		/// <summary>
		/// Reset to Collapsed at the start of InitializeAutomaticShadingControl and made Visible
		/// only when glare (sun) protection is enabled in the chosen parameter source.
		/// </summary>
		public Visibility AutomaticSunProtectionVisibility
		{
			get { return _automaticSunProtectionVisibility; }
			private set
			{
				_automaticSunProtectionVisibility = value;
				OnPropertyChanged();
			}
		}
		private Visibility _automaticSunProtectionVisibility;

		/// <summary>
		/// First set from the enabled functions during initialization, then overwritten by
		/// SetAutomaticShadingMode whenever the status-bytes callback runs.
		/// </summary>
		public string CurrentAutomaticShadingMode
		{
			get { return _currentAutomaticShadingMode; }
			private set
			{
				_currentAutomaticShadingMode = value;
				OnPropertyChanged();
			}
		}
		private string _currentAutomaticShadingMode;

		/// <summary>
		/// Shows the action the toggle would take: Activate while AutomaticControlStatus is Off and
		/// Deactivate while it is On.
		/// </summary>
		public string AutomaticControlText
		{
			get { return _automaticControlText; }
			set
			{
				_automaticControlText = value;
				OnPropertyChanged();
			}
		}
		private string _automaticControlText;

		/// <summary>
		/// Decoded from bit 0 of the last byte of GetSunProtectionStatusesBytes.
		/// ToggleAutomaticControl reads it to decide which value to send.
		/// </summary>
		public Status AutomaticControlStatus
		{
			get { return _automaticControlStatus; }
			private set
			{
				_automaticControlStatus = value;
				OnPropertyChanged();
			}
		}
		private Status _automaticControlStatus;

		public string DirectControlText
		{
			get { return _directControlText; }
			set
			{
				_directControlText = value;
				OnPropertyChanged();
			}
		}
		private string _directControlText;

		/// <summary>
		/// Decoded from bit 2 of the last byte of GetSunProtectionStatuses. ToggleDirectControl
		/// inverts it.
		/// </summary>
		public Status DirectControlStatus
		{
			get { return _directControlStatus; }
			private set
			{
				_directControlStatus = value;
				OnPropertyChanged();
			}
		}
		private Status _directControlStatus;

		public string AutomaticBlockedText
		{
			get { return _automaticBlockedText; }
			set
			{
				_automaticBlockedText = value;
				OnPropertyChanged();
			}
		}
		private string _automaticBlockedText;

		/// <summary>
		/// Decoded from bit 1 of the last byte of GetSunProtectionStatuses. ToogleAutomaticBlocked
		/// inverts it.
		/// </summary>
		public Status AutomaticBlockedStatus
		{
			get { return _automaticBlockedStatus; }
			private set
			{
				_automaticBlockedStatus = value;
				OnPropertyChanged();
			}
		}
		private Status _automaticBlockedStatus;

		public string SunText
		{
			get { return _sunText; }
			set
			{
				_sunText = value;
				OnPropertyChanged();
			}
		}
		private string _sunText;

		/// <summary>
		/// Decoded from bit 3 of the last byte of GetSunProtectionStatuses.
		/// </summary>
		public Status SunStatus
		{
			get { return _sunStatus; }
			private set
			{
				_sunStatus = value;
				OnPropertyChanged();
			}
		}
		private Status _sunStatus;

		public string PresenceText
		{
			get { return _presenceText; }
			set
			{
				_presenceText = value;
				OnPropertyChanged();
			}
		}
		private string _presenceText;

		/// <summary>
		/// Decoded from bit 5 of the last byte of GetSunProtectionStatuses.
		/// </summary>
		public Status PresenceStatus
		{
			get { return _presenceStatus; }
			private set
			{
				_presenceStatus = value;
				OnPropertyChanged();
			}
		}
		private Status _presenceStatus;

		/// <summary>
		/// Built from the last two bytes of the room temperature reply, divided by 100 and suffixed
		/// with " °C".
		/// </summary>
		public string RoomTemperature
		{
			get { return _roomTemperature; }
			set
			{
				_roomTemperature = value;
				OnPropertyChanged();
			}
		}
		private string _roomTemperature;

		/// <summary>
		/// Glare-protection reactions and delays are filled whether or not glare protection is
		/// enabled. The visibility properties decide whether they are shown.
		/// </summary>
		public string GlareProtectionSunEq1
		{
			get { return _glareProtectionSunEq1; }
			set
			{
				_glareProtectionSunEq1 = value;
				OnPropertyChanged();
			}
		}
		private string _glareProtectionSunEq1;

		public string GlareProtectionDelaySunEq1
		{
			get { return _glareProtectionDelaySunEq1; }
			set
			{
				_glareProtectionDelaySunEq1 = value;
				OnPropertyChanged();
			}
		}
		private string _glareProtectionDelaySunEq1;

		public string GlareProtectionSunEq0
		{
			get { return _glareProtectionSunEq0; }
			set
			{
				_glareProtectionSunEq0 = value;
				OnPropertyChanged();
			}
		}
		private string _glareProtectionSunEq0;

		public string GlareProtectionDelaySunEq0
		{
			get { return _glareProtectionDelaySunEq0; }
			set
			{
				_glareProtectionDelaySunEq0 = value;
				OnPropertyChanged();
			}
		}
		private string _glareProtectionDelaySunEq0;

		/// <summary>
		/// Reset to Collapsed on each entry and made Visible only when heating/cooling automatic is
		/// enabled in the chosen source.
		/// </summary>
		public Visibility HeatingCoolingAutomaticVisibility
		{
			get { return _heatingCoolingAutomaticVisibility; }
			private set
			{
				_heatingCoolingAutomaticVisibility = value;
				OnPropertyChanged();
			}
		}
		private Visibility _heatingCoolingAutomaticVisibility;

		public string DelayAtPresenceEq1
		{
			get { return _delayAtPresenceEq1; }
			set
			{
				_delayAtPresenceEq1 = value;
				OnPropertyChanged();
			}
		}
		private string _delayAtPresenceEq1;

		public string DelayAtPresenceEq0
		{
			get { return _delayAtPresenceEq0; }
			set
			{
				_delayAtPresenceEq0 = value;
				OnPropertyChanged();
			}
		}
		private string _delayAtPresenceEq0;

		public string HeatingSunEq1
		{
			get { return _heatingSunEq1; }
			set
			{
				_heatingSunEq1 = value;
				OnPropertyChanged();
			}
		}
		private string _heatingSunEq1;

		public string CoolingSunEq1
		{
			get { return _coolingSunEq1; }
			set
			{
				_coolingSunEq1 = value;
				OnPropertyChanged();
			}
		}
		private string _coolingSunEq1;

		public string HeatingCoolingAutomaticDelaySunEq1
		{
			get { return _heatingCoolingAutomaticDelaySunEq1; }
			set
			{
				_heatingCoolingAutomaticDelaySunEq1 = value;
				OnPropertyChanged();
			}
		}
		private string _heatingCoolingAutomaticDelaySunEq1;

		public string HeatingSunEq0
		{
			get { return _heatingSunEq0; }
			set
			{
				_heatingSunEq0 = value;
				OnPropertyChanged();
			}
		}
		private string _heatingSunEq0;

		public string CoolingSunEq0
		{
			get { return _coolingSunEq0; }
			set
			{
				_coolingSunEq0 = value;
				OnPropertyChanged();
			}
		}
		private string _coolingSunEq0;

		public string HeatingCoolingAutomaticDelaySunEq0
		{
			get { return _heatingCoolingAutomaticDelaySunEq0; }
			set
			{
				_heatingCoolingAutomaticDelaySunEq0 = value;
				OnPropertyChanged();
			}
		}
		private string _heatingCoolingAutomaticDelaySunEq0;

		/// <summary>
		/// Reset to Collapsed on each entry and made Visible only when overheat protection is
		/// enabled in the chosen source.
		/// </summary>
		public Visibility OverHeatingProtectionVisibility
		{
			get { return _overHeatingProtectionVisibility; }
			private set
			{
				_overHeatingProtectionVisibility = value;
				OnPropertyChanged();
			}
		}
		private Visibility _overHeatingProtectionVisibility;

		/// <summary>
		/// The threshold byte followed by " °C"; a value of 26 becomes "26 °C".
		/// </summary>
		public string ActiveAtSunEq1AndRoomTemperatureAbove
		{
			get { return _activeAtSunEq1AndRoomTemperatureAbove; }
			set
			{
				_activeAtSunEq1AndRoomTemperatureAbove = value;
				OnPropertyChanged();
			}
		}
		private string _activeAtSunEq1AndRoomTemperatureAbove;

		public string PositionAtOverHeatingProtection
		{
			get { return _positionAtOverHeatingProtection; }
			set
			{
				_positionAtOverHeatingProtection = value;
				OnPropertyChanged();
			}
		}
		private string _positionAtOverHeatingProtection;

		/// <summary>
		/// The three visibilities are collapsed first, so a function disabled since the last visit
		/// no longer shows. UseAutomaticSunProtectionTemplate decides whether every value comes
		/// from the template or from the channel parameters. The live statuses are read from the
		/// device in both cases.
		/// </summary>
		private void InitializeAutomaticShadingControl()
		{
			OverHeatingProtectionVisibility = Visibility.Collapsed;
			HeatingCoolingAutomaticVisibility = Visibility.Collapsed;
			AutomaticSunProtectionVisibility = Visibility.Collapsed;

			if (_isShutter)
			{
				var parameters = _shutterService.GetNgfcShutterParameters(_channelIndex);
				if (parameters.UseAutomaticSunProtectionTemplate)
				{
					var parametersTemplate = _shutterTemplateService.GetNgfcShutterTemplateParameters();
					// The three checks run in order, and each enabled function overwrites
					// CurrentAutomaticShadingMode. With glare protection and heating/cooling both
					// enabled, the label reads heating/cooling automatic while both groups are
					// visible. If none is enabled, the label keeps its previous value.
					if (parametersTemplate.IsFunctionSunProtectionEnabled)
					{
						CurrentAutomaticShadingMode = LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcGlareProtection)].ToString();
						AutomaticSunProtectionVisibility = Visibility.Visible;
					}
					if (parametersTemplate.IsFunctionHeatingCoolingEnabled)
					{
						CurrentAutomaticShadingMode = LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcHeatingCoolingAutomatic)].ToString();
						HeatingCoolingAutomaticVisibility = Visibility.Visible;
					}
					if (parametersTemplate.IsFunctionOverheatProtectionEnabled)
					{
						CurrentAutomaticShadingMode = LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcOverHeatingProtection)].ToString();
						OverHeatingProtectionVisibility = Visibility.Visible;
					}

					GlareProtectionSunEq1 = parametersTemplate.GlareProtectionSun1Type.ConvertReactionTypeToName();
					GlareProtectionSunEq0 = parametersTemplate.GlareProtectionSun0Type.ConvertReactionTypeToName();
					// Delays are seconds turned into a TimeSpan. The custom format prints only the
					// Hours component, 0 to 23, so whole days are not shown. For example, 90
					// seconds gives "00:01:30".
					TimeSpan t = TimeSpan.FromSeconds(parametersTemplate.GlareProtectionSun1Delay);
					GlareProtectionDelaySunEq1 = t.ToString(@"hh\:mm\:ss");
					t = TimeSpan.FromSeconds(parametersTemplate.GlareProtectionSun0Delay);
					GlareProtectionDelaySunEq0 = t.ToString(@"hh\:mm\:ss");

					t = TimeSpan.FromSeconds(parametersTemplate.DelayAtPresence1);
					DelayAtPresenceEq1 = t.ToString(@"hh\:mm\:ss");
					t = TimeSpan.FromSeconds(parametersTemplate.DelayAtPresence0);
					DelayAtPresenceEq0 = t.ToString(@"hh\:mm\:ss");

					HeatingSunEq1 = parametersTemplate.HeatingSun1Type.ConvertReactionTypeToName();
					CoolingSunEq1 = parametersTemplate.CoolingSun1Type.ConvertReactionTypeToName();
					t = TimeSpan.FromSeconds(parametersTemplate.HeatingCoolingSun1Delay);
					HeatingCoolingAutomaticDelaySunEq1 = t.ToString(@"hh\:mm\:ss");

					HeatingSunEq0 = parametersTemplate.HeatingSun0Type.ConvertReactionTypeToName();
					CoolingSunEq0 = parametersTemplate.CoolingSun0Type.ConvertReactionTypeToName();
					t = TimeSpan.FromSeconds(parametersTemplate.HeatingCoolingSun0Delay);
					HeatingCoolingAutomaticDelaySunEq0 = t.ToString(@"hh\:mm\:ss");

					// In this branch the type comes from the template property; the non-template
					// branch declares it as byte. Either way, string concatenation turns the
					// number into text.
					var value = parametersTemplate.ActiveAtSun1AndRoomTemperatureAbove;
					ActiveAtSunEq1AndRoomTemperatureAbove = value + " °C";

					PositionAtOverHeatingProtection = parametersTemplate.PositionAtOverHeatingProtectionType.ConvertReactionTypeToName();
				}
				else
				{
					if (parameters.IsFunctionSunProtectionEnabled)
					{
						CurrentAutomaticShadingMode = LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcGlareProtection)].ToString();
						AutomaticSunProtectionVisibility = Visibility.Visible;
					}
					if (parameters.IsFunctionHeatingCoolingEnabled)
					{
						CurrentAutomaticShadingMode = LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcHeatingCoolingAutomatic)].ToString();
						HeatingCoolingAutomaticVisibility = Visibility.Visible;
					}
					if (parameters.IsFunctionOverheatProtectionEnabled)
					{
						CurrentAutomaticShadingMode = LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcOverHeatingProtection)].ToString();
						OverHeatingProtectionVisibility = Visibility.Visible;
					}

					GlareProtectionSunEq1 = parameters.GlareProtectionSun1Type.ConvertReactionTypeToName();
					GlareProtectionSunEq0 = parameters.GlareProtectionSun0Type.ConvertReactionTypeToName();
					TimeSpan t = TimeSpan.FromSeconds(parameters.GlareProtectionSun1Delay);
					GlareProtectionDelaySunEq1 = t.ToString(@"hh\:mm\:ss");
					t = TimeSpan.FromSeconds(parameters.GlareProtectionSun0Delay);
					GlareProtectionDelaySunEq0 = t.ToString(@"hh\:mm\:ss");

					t = TimeSpan.FromSeconds(parameters.DelayAtPresence1);
					DelayAtPresenceEq1 = t.ToString(@"hh\:mm\:ss");
					t = TimeSpan.FromSeconds(parameters.DelayAtPresence0);
					DelayAtPresenceEq0 = t.ToString(@"hh\:mm\:ss");

					HeatingSunEq1 = parameters.HeatingSun1Type.ConvertReactionTypeToName();
					CoolingSunEq1 = parameters.CoolingSun1Type.ConvertReactionTypeToName();
					t = TimeSpan.FromSeconds(parameters.HeatingCoolingSun1Delay);
					HeatingCoolingAutomaticDelaySunEq1 = t.ToString(@"hh\:mm\:ss");

					HeatingSunEq0 = parameters.HeatingSun0Type.ConvertReactionTypeToName();
					CoolingSunEq0 = parameters.CoolingSun0Type.ConvertReactionTypeToName();
					t = TimeSpan.FromSeconds(parameters.HeatingCoolingSun0Delay);
					HeatingCoolingAutomaticDelaySunEq0 = t.ToString(@"hh\:mm\:ss");

					byte value = parameters.ActiveAtSun1AndRoomTemperatureAbove;
					ActiveAtSunEq1AndRoomTemperatureAbove = value + " °C";

					PositionAtOverHeatingProtection = parameters.PositionAtOverHeatingProtectionType.ConvertReactionTypeToName();
				}

				// Reads four flags from the last reply byte: bit 1 blocked, bit 2 direct control,
				// bit 3 sun, bit 5 presence. For example, 0x0C sets direct control and sun to On
				// and leaves blocked and presence Off. That gives DirectControlText Deactivate and
				// AutomaticBlockedText Activate.
				_shutterService.GetSunProtectionStatuses(_channelIndex, data =>
				{
					AutomaticBlockedStatus = BitUtils.IsBitSet(data.Last(), 1) ? Status.On : Status.Off;
					DirectControlStatus = BitUtils.IsBitSet(data.Last(), 2) ? Status.On : Status.Off;
					SunStatus = BitUtils.IsBitSet(data.Last(), 3) ? Status.On : Status.Off;
					PresenceStatus = BitUtils.IsBitSet(data.Last(), 5) ? Status.On : Status.Off;
					// The labels are derived after the statuses are assigned, so they always match
					// the status written just above.
					DirectControlText = DirectControlStatus == Status.Off ? LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcActivate)].ToString() : LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcDeactivate)].ToString();
					AutomaticBlockedText = AutomaticBlockedStatus == Status.Off ? LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcActivate)].ToString() : LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcDeactivate)].ToString();
				});

				// The same last byte feeds bit 0 of AutomaticControlStatus and the full mode
				// decoding in SetAutomaticShadingMode. That decoding replaces the label chosen
				// from the configured functions.
				_shutterService.GetSunProtectionStatusesBytes(_channelIndex,
					data =>
					{
						AutomaticControlStatus = BitUtils.IsBitSet(data.Last(), 0) ? Status.On : Status.Off;
						AutomaticControlText = AutomaticControlStatus == Status.Off ? LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcActivate)].ToString() : LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcDeactivate)].ToString();

						SetAutomaticShadingMode(data.Last());
					});

				_shutterService.GetRoomTemperature(_channelIndex,
					data =>
					{
						// Needs at least two bytes. The second-to-last and last bytes are combined
						// through BigEndian.Create and divided by 100 as a float. A combined value
						// of 2330 reads as 23.3 °C, written with the current culture's decimal
						// separator.
						RoomTemperature = BigEndian.Create(data[data.Count() - 2], data.Last()) / 100f + " °C";
					});
			}
			else
			{
				// Blind counterpart of the shutter branch, with the same template switch, the same
				// bit meanings and the same temperature scaling, using the blind services.
				var parameters = _blindService.GetNgfcBlindParameters(_channelIndex);
				if (parameters.UseAutomaticSunProtectionTemplate)
				{
					var parametersTemplate = _blindTemplateService.GetNgfcBlindTemplateParameters();
					if (parametersTemplate.IsFunctionSunProtectionEnabled)
					{
						CurrentAutomaticShadingMode = LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcGlareProtection)].ToString();
						AutomaticSunProtectionVisibility = Visibility.Visible;
					}
					if (parametersTemplate.IsFunctionHeatingCoolingEnabled)
					{
						CurrentAutomaticShadingMode = LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcHeatingCoolingAutomatic)].ToString();
						HeatingCoolingAutomaticVisibility = Visibility.Visible;
					}
					if (parametersTemplate.IsFunctionOverheatProtectionEnabled)
					{
						CurrentAutomaticShadingMode = LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcOverHeatingProtection)].ToString();
						OverHeatingProtectionVisibility = Visibility.Visible;
					}

					GlareProtectionSunEq1 = parametersTemplate.GlareProtectionSun1Type.ConvertReactionTypeToName();
					GlareProtectionSunEq0 = parametersTemplate.GlareProtectionSun0Type.ConvertReactionTypeToName();
					TimeSpan t = TimeSpan.FromSeconds(parametersTemplate.GlareProtectionSun1Delay);
					GlareProtectionDelaySunEq1 = t.ToString(@"hh\:mm\:ss");
					t = TimeSpan.FromSeconds(parametersTemplate.GlareProtectionSun0Delay);
					GlareProtectionDelaySunEq0 = t.ToString(@"hh\:mm\:ss");

					t = TimeSpan.FromSeconds(parametersTemplate.DelayAtPresence1);
					DelayAtPresenceEq1 = t.ToString(@"hh\:mm\:ss");
					t = TimeSpan.FromSeconds(parametersTemplate.DelayAtPresence0);
					DelayAtPresenceEq0 = t.ToString(@"hh\:mm\:ss");

					HeatingSunEq1 = parametersTemplate.HeatingSun1Type.ConvertReactionTypeToName();
					CoolingSunEq1 = parametersTemplate.CoolingSun1Type.ConvertReactionTypeToName();
					t = TimeSpan.FromSeconds(parametersTemplate.HeatingCoolingSun1Delay);
					HeatingCoolingAutomaticDelaySunEq1 = t.ToString(@"hh\:mm\:ss");

					HeatingSunEq0 = parametersTemplate.HeatingSun0Type.ConvertReactionTypeToName();
					CoolingSunEq0 = parametersTemplate.CoolingSun0Type.ConvertReactionTypeToName();
					t = TimeSpan.FromSeconds(parametersTemplate.HeatingCoolingSun0Delay);
					HeatingCoolingAutomaticDelaySunEq0 = t.ToString(@"hh\:mm\:ss");

					var value = parametersTemplate.ActiveAtSun1AndRoomTemperatureAbove;
					ActiveAtSunEq1AndRoomTemperatureAbove = value + " °C";

					PositionAtOverHeatingProtection = parametersTemplate.PositionAtOverHeatingProtectionType.ConvertReactionTypeToName();
				}
				else
				{
					if (parameters.IsFunctionSunProtectionEnabled)
					{
						CurrentAutomaticShadingMode = LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcGlareProtection)].ToString();
						AutomaticSunProtectionVisibility = Visibility.Visible;
					}
					if (parameters.IsFunctionHeatingCoolingEnabled)
					{
						CurrentAutomaticShadingMode = LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcHeatingCoolingAutomatic)].ToString();
						HeatingCoolingAutomaticVisibility = Visibility.Visible;
					}
					if (parameters.IsFunctionOverheatProtectionEnabled)
					{
						CurrentAutomaticShadingMode = LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcOverHeatingProtection)].ToString();
						OverHeatingProtectionVisibility = Visibility.Visible;
					}

					GlareProtectionSunEq1 = parameters.GlareProtectionSun1Type.ConvertReactionTypeToName();
					GlareProtectionSunEq0 = parameters.GlareProtectionSun0Type.ConvertReactionTypeToName();
					TimeSpan t = TimeSpan.FromSeconds(parameters.GlareProtectionSun1Delay);
					GlareProtectionDelaySunEq1 = t.ToString(@"hh\:mm\:ss");
					t = TimeSpan.FromSeconds(parameters.GlareProtectionSun0Delay);
					GlareProtectionDelaySunEq0 = t.ToString(@"hh\:mm\:ss");

					t = TimeSpan.FromSeconds(parameters.DelayAtPresence1);
					DelayAtPresenceEq1 = t.ToString(@"hh\:mm\:ss");
					t = TimeSpan.FromSeconds(parameters.DelayAtPresence0);
					DelayAtPresenceEq0 = t.ToString(@"hh\:mm\:ss");

					HeatingSunEq1 = parameters.HeatingSun1Type.ConvertReactionTypeToName();
					CoolingSunEq1 = parameters.CoolingSun1Type.ConvertReactionTypeToName();
					t = TimeSpan.FromSeconds(parameters.HeatingCoolingSun1Delay);
					HeatingCoolingAutomaticDelaySunEq1 = t.ToString(@"hh\:mm\:ss");

					HeatingSunEq0 = parameters.HeatingSun0Type.ConvertReactionTypeToName();
					CoolingSunEq0 = parameters.CoolingSun0Type.ConvertReactionTypeToName();
					t = TimeSpan.FromSeconds(parameters.HeatingCoolingSun0Delay);
					HeatingCoolingAutomaticDelaySunEq0 = t.ToString(@"hh\:mm\:ss");

					byte value = parameters.ActiveAtSun1AndRoomTemperatureAbove;
					ActiveAtSunEq1AndRoomTemperatureAbove = value + " °C";

					PositionAtOverHeatingProtection = parameters.PositionAtOverHeatingProtectionType.ConvertReactionTypeToName();
				}

				_blindService.GetSunProtectionStatuses(_channelIndex, data =>
				{
					AutomaticBlockedStatus = BitUtils.IsBitSet(data.Last(), 1) ? Status.On : Status.Off;
					DirectControlStatus = BitUtils.IsBitSet(data.Last(), 2) ? Status.On : Status.Off;
					SunStatus = BitUtils.IsBitSet(data.Last(), 3) ? Status.On : Status.Off;
					PresenceStatus = BitUtils.IsBitSet(data.Last(), 5) ? Status.On : Status.Off;
					DirectControlText = DirectControlStatus == Status.Off ? LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcActivate)].ToString() : LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcDeactivate)].ToString();
					AutomaticBlockedText = AutomaticBlockedStatus == Status.Off ? LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcActivate)].ToString() : LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcDeactivate)].ToString();
				});

				_blindService.GetSunProtectionStatusesBytes(_channelIndex,
					data =>
					{
						AutomaticControlStatus = BitUtils.IsBitSet(data.Last(), 0) ? Status.On : Status.Off;
						AutomaticControlText = AutomaticControlStatus == Status.Off ? LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcActivate)].ToString() : LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcDeactivate)].ToString();

						SetAutomaticShadingMode(data.Last());
					});

				_blindService.GetRoomTemperature(_channelIndex,
					data =>
					{
						RoomTemperature = BigEndian.Create(data[data.Count() - 2], data.Last()) / 100f + " °C";
					});
			}
		}

		/// <summary>
		/// Bits 4 to 7 are consulted only when bit 0 is set, and later checks overwrite earlier
		/// ones, so bit 7 wins over bits 4 to 6. Bit 1 then overrides them with standby, and bit 2
		/// overrides everything. For example, 0x31 gives cooling and 0x05 gives
		/// overridden-by-priority.
		/// </summary>
		private void SetAutomaticShadingMode(byte mode)
		{
			if (BitUtils.IsBitSet(mode, 0))
			{
				if (BitUtils.IsBitSet(mode, 4))
				{
					CurrentAutomaticShadingMode = LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcGlareProtection)].ToString();
				}
				if (BitUtils.IsBitSet(mode, 5))
				{
					CurrentAutomaticShadingMode = LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcCooling)].ToString();
				}
				if (BitUtils.IsBitSet(mode, 6))
				{
					CurrentAutomaticShadingMode = LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcHeating)].ToString();
				}
				if (BitUtils.IsBitSet(mode, 7))
				{
					CurrentAutomaticShadingMode = LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcOverHeatingProtection)].ToString();
				}
			}
			if (BitUtils.IsBitSet(mode, 1))
			{
				CurrentAutomaticShadingMode = LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcInStandby)].ToString();
			}
			if (BitUtils.IsBitSet(mode, 2))
			{
				CurrentAutomaticShadingMode = LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcOverriddenByPriority)].ToString();
			}
			// With none of bits 0, 1 and 2 set, for example 0x00 or 0xF0, the mode reads not
			// active. A byte of 0x01 alone matches no branch and leaves the earlier label in
			// place.
			if (!BitUtils.IsBitSet(mode, 0) && !BitUtils.IsBitSet(mode, 1) && !BitUtils.IsBitSet(mode, 2))
			{
				CurrentAutomaticShadingMode = LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcNotActive)].ToString();
			}
		}

		#endregion

		#region Shutter/blind control

		public Status StatusManualOperation
		{
			get { return _statusManualOperation; }
			private set { _statusManualOperation = value;
				OnPropertyChanged();
			}
		}
		private Status _statusManualOperation;

		/// <summary>
		/// A new ControlViewModel is built on each entry with a reference to this tab and all the
		/// blind and shutter services. The previous instance was cleared in OnLeave.
		/// </summary>
		private void InitializeShutterSlatControl()
		{
			ControlViewModel = new ControlViewModel(Device, this, _channelIndex, _blindService, _blindTemplateService, _shutterService, _shutterTemplateService, _messageBoxService, _isShutter);
		}

		#endregion

		#region Scenes

		/// <summary>
		/// Scenes is emptied first, so disabling the scenes function leaves an empty list. In that
		/// case the method returns before UpdateScenePositions. UseScenesTemplate picks the
		/// template's scene list or the channel's own list.
		/// </summary>
		private void InitializeScenes()
		{
			BlindShutterScenesViewModel.Scenes.Clear();
			if (_isShutter)
			{
				var shutter = _shutterService.GetNgfcShutterParameters(_channelIndex);
				if (!shutter.IsFunctionScenesEnabled)
				{
					return;
				}

				if (shutter.UseScenesTemplate)
				{
					var shutterTemplate = _shutterTemplateService.GetNgfcShutterTemplateParameters();
					AddShutterScenes(shutterTemplate.Scenes);
				}
				else
				{
					AddShutterScenes(shutter.Scenes);
				}
			}
			else
			{
				var blind = _blindService.GetNgfcBlindParameters(_channelIndex);
				if (!blind.IsFunctionScenesEnabled)
				{
					return;
				}

				if (blind.UseScenesTemplate)
				{
					var blindTemplate = _blindTemplateService.GetNgfcBlindTemplateParameters();
					// Blind scenes use the same BlindShutterScene list type, so AddShutterScenes
					// serves both kinds of output.
					AddShutterScenes(blindTemplate.Scenes);
				}
				else
				{
					AddShutterScenes(blind.Scenes);
				}
			}
			BlindShutterScenesViewModel.UpdateScenePositions();
		}

		/// <summary>
		/// Scenes are numbered from 1 in list order. Only UseScene equal to 1 counts as true; every
		/// other value gives false. SceneDelay is taken as seconds. For example, a third entry with
		/// UseScene 1 and SceneDelay 30 becomes Scene(3, its AssignScene, 00:00:30, true,
		/// _isShutter).
		/// </summary>
		private void AddShutterScenes(List<BlindShutterScene> shutterScenes)
		{
			var number = 1;
			foreach (var shutterScene in shutterScenes)
			{
				var scene = shutterScene.AssignScene;
				var moveBuilding = shutterScene.UseScene == 1;

				var value = TimeSpan.FromSeconds(shutterScene.SceneDelay);
				BlindShutterScenesViewModel.Scenes.Add(new Scene(number, scene, value, moveBuilding, _isShutter));
				number++;
			}
		}

		#endregion

		#region Predefined Positions

		/// <summary>
		/// The list is emptied and refilled. A shutter gets one height row, and a blind gets a
		/// height row followed by a slat row. UseBasicSettingsTemplate chooses between template
		/// values and per-channel values for every position in the row.
		/// </summary>
		private void InitializePredefiniedPositions()
		{
			PredefinedPositionsViewModel.PredefinedPositions.Clear();
			if (_isShutter)
			{
				var parameters = _shutterService.GetNgfcShutterParameters(_channelIndex);
				if (parameters.UseBasicSettingsTemplate)
				{
					var parametersTemplate = _shutterTemplateService.GetNgfcShutterTemplateParameters();

					var one = parametersTemplate.PredefinedHeightPosition1.RenderHeightPredefinedPositionScaled();
					var two = parametersTemplate.PredefinedHeightPosition2.RenderHeightPredefinedPositionScaled();
					var three = parametersTemplate.PredefinedHeightPosition3.RenderHeightPredefinedPositionScaled();
					var four = parametersTemplate.PredefinedHeightPosition4.RenderHeightPredefinedPositionScaled();
					var working = parametersTemplate.PredefinedHeightWorkingPosition.RenderHeightPredefinedPositionScaled();
					PredefinedPositionsViewModel.PredefinedPositions.Add(new PredefinedPosition(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcHeight)].ToString(),
						one, two, three, four, working));
				}
				else
				{
					var one = parameters.PredefinedHeightPosition1.RenderHeightPredefinedPositionScaled();
					var two = parameters.PredefinedHeightPosition2.RenderHeightPredefinedPositionScaled();
					var three = parameters.PredefinedHeightPosition3.RenderHeightPredefinedPositionScaled();
					var four = parameters.PredefinedHeightPosition4.RenderHeightPredefinedPositionScaled();
					var working = parameters.PredefinedHeightWorkingPosition.RenderHeightPredefinedPositionScaled();
					PredefinedPositionsViewModel.PredefinedPositions.Add(new PredefinedPosition(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcHeight)].ToString(),
						one, two, three, four, working));
				}
			}
			else
			{
				var parameters = _blindService.GetNgfcBlindParameters(_channelIndex);
				if (parameters.UseBasicSettingsTemplate)
				{
					var parametersTemplate = _blindTemplateService.GetNgfcBlindTemplateParameters();

					var one = parametersTemplate.PredefinedHeightPosition1.RenderHeightPredefinedPositionScaled();
					var two = parametersTemplate.PredefinedHeightPosition2.RenderHeightPredefinedPositionScaled();
					var three = parametersTemplate.PredefinedHeightPosition3.RenderHeightPredefinedPositionScaled();
					var four = parametersTemplate.PredefinedHeightPosition4.RenderHeightPredefinedPositionScaled();
					var working = parametersTemplate.PredefinedHeightWorkingPosition.RenderHeightPredefinedPositionScaled();
					PredefinedPositionsViewModel.PredefinedPositions.Add(new PredefinedPosition(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcHeight)].ToString(),
						one, two, three, four, working));

					// Slat positions are always rendered with
					// OperatingMode.BlindShutterWithSlatAdjustment, regardless of any operating
					// mode in the parameters.
					one = DataRenderers.RenderSlatPredefinedPositionScaled(OperatingMode.BlindShutterWithSlatAdjustment, parametersTemplate.PredefinedSlatPosition1);
					two = DataRenderers.RenderSlatPredefinedPositionScaled(OperatingMode.BlindShutterWithSlatAdjustment, parametersTemplate.PredefinedSlatPosition2);
					three = DataRenderers.RenderSlatPredefinedPositionScaled(OperatingMode.BlindShutterWithSlatAdjustment, parametersTemplate.PredefinedSlatPosition3);
					four = DataRenderers.RenderSlatPredefinedPositionScaled(OperatingMode.BlindShutterWithSlatAdjustment, parametersTemplate.PredefinedSlatPosition4);
					working = DataRenderers.RenderSlatPredefinedPositionScaled(OperatingMode.BlindShutterWithSlatAdjustment, parametersTemplate.PredefinedSlatWorkingPosition);
					PredefinedPositionsViewModel.PredefinedPositions.Add(new PredefinedPosition(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcSlat)].ToString(),
						one, two, three, four, working));
				}
				else
				{
					var one = parameters.PredefinedHeightPosition1.RenderHeightPredefinedPositionScaled();
					var two = parameters.PredefinedHeightPosition2.RenderHeightPredefinedPositionScaled();
					var three = parameters.PredefinedHeightPosition3.RenderHeightPredefinedPositionScaled();
					var four = parameters.PredefinedHeightPosition4.RenderHeightPredefinedPositionScaled();
					var working = parameters.PredefinedHeightWorkingPosition.RenderHeightPredefinedPositionScaled();
					PredefinedPositionsViewModel.PredefinedPositions.Add(new PredefinedPosition(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcHeight)].ToString(),
						one, two, three, four, working));

					one = DataRenderers.RenderSlatPredefinedPositionScaled(OperatingMode.BlindShutterWithSlatAdjustment, parameters.PredefinedSlatPosition1);
					two = DataRenderers.RenderSlatPredefinedPositionScaled(OperatingMode.BlindShutterWithSlatAdjustment, parameters.PredefinedSlatPosition2);
					three = DataRenderers.RenderSlatPredefinedPositionScaled(OperatingMode.BlindShutterWithSlatAdjustment, parameters.PredefinedSlatPosition3);
					four = DataRenderers.RenderSlatPredefinedPositionScaled(OperatingMode.BlindShutterWithSlatAdjustment, parameters.PredefinedSlatPosition4);
					working = DataRenderers.RenderSlatPredefinedPositionScaled(OperatingMode.BlindShutterWithSlatAdjustment, parameters.PredefinedSlatWorkingPosition);
					PredefinedPositionsViewModel.PredefinedPositions.Add(new PredefinedPosition(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcSlat)].ToString(),
						one, two, three, four, working));
				}
			}
		}

		#endregion

		#region Write Object Value

		public string ObjectValueHeightForSunEq1
		{
			get { return _objectValueHeightForSunEq1; }
			private set
			{
				_objectValueHeightForSunEq1 = value;
				OnPropertyChanged();
			}
		}
		private string _objectValueHeightForSunEq1;

		public string ObjectValueHeightForSunEq0
		{
			get { return _objectValueHeightForSunEq0; }
			private set
			{
				_objectValueHeightForSunEq0 = value;
				OnPropertyChanged();
			}
		}
		private string _objectValueHeightForSunEq0;

		public string ObjectValueSlatForSunEq1
		{
			get { return _objectValueSlatForSunEq1; }
			private set
			{
				_objectValueSlatForSunEq1 = value;
				OnPropertyChanged();
			}
		}
		private string _objectValueSlatForSunEq1;

		public string ObjectValueSlatForSunEq0
		{
			get { return _objectValueSlatForSunEq0; }
			private set
			{
				_objectValueSlatForSunEq0 = value;
				OnPropertyChanged();
			}
		}
		private string _objectValueSlatForSunEq0;

		public Visibility ChangeSunProtectionHeightVisibility
		{
			get { return _changeSunProtectionHeightVisibility; }
			private set
			{
				_changeSunProtectionHeightVisibility = value;
				OnPropertyChanged();
			}
		}
		private Visibility _changeSunProtectionHeightVisibility;

		public Visibility ReceiveSun1And0HeightViaGroupObjectVisibility
		{
			get { return _receiveSun1And0HeightViaGroupObjectVisibility; }
			private set
			{
				_receiveSun1And0HeightViaGroupObjectVisibility = value;
				OnPropertyChanged();
			}
		}
		private Visibility _receiveSun1And0HeightViaGroupObjectVisibility;

		public Visibility ReceiveSun1HeightViaGroupObjectVisibility
		{
			get { return _receiveSun1HeightViaGroupObjectVisibility; }
			private set
			{
				_receiveSun1HeightViaGroupObjectVisibility = value;
				OnPropertyChanged();
			}
		}
		private Visibility _receiveSun1HeightViaGroupObjectVisibility;

		public Visibility ReceiveSun0HeightViaGroupObjectVisibility
		{
			get { return _receiveSun0HeightViaGroupObjectVisibility; }
			private set
			{
				_receiveSun0HeightViaGroupObjectVisibility = value;
				OnPropertyChanged();
			}
		}
		private Visibility _receiveSun0HeightViaGroupObjectVisibility;

		public Visibility ChangeSunProtectionSlatVisibility
		{
			get { return _changeSunProtectionSlatVisibility; }
			private set
			{
				_changeSunProtectionSlatVisibility = value;
				OnPropertyChanged();
			}
		}
		private Visibility _changeSunProtectionSlatVisibility;

		public Visibility ReceiveSun1And0SlatViaGroupObjectVisibility
		{
			get { return _receiveSun1And0SlatViaGroupObjectVisibility; }
			private set
			{
				_receiveSun1And0SlatViaGroupObjectVisibility = value;
				OnPropertyChanged();
			}
		}
		private Visibility _receiveSun1And0SlatViaGroupObjectVisibility;

		public Visibility ReceiveSun1SlatViaGroupObjectVisibility
		{
			get { return _receiveSun1SlatViaGroupObjectVisibility; }
			private set
			{
				_receiveSun1SlatViaGroupObjectVisibility = value;
				OnPropertyChanged();
			}
		}
		private Visibility _receiveSun1SlatViaGroupObjectVisibility;

		public Visibility ReceiveSun0SlatViaGroupObjectVisibility
		{
			get { return _receiveSun0SlatViaGroupObjectVisibility; }
			private set
			{
				_receiveSun0SlatViaGroupObjectVisibility = value;
				OnPropertyChanged();
			}
		}
		private Visibility _receiveSun0SlatViaGroupObjectVisibility;

		public Visibility NormalReactionOnSun1HeightVisibility
		{
			get { return _normalReactionOnSun1HeightVisibility; }
			private set
			{
				_normalReactionOnSun1HeightVisibility = value;
				OnPropertyChanged();
			}
		}
		private Visibility _normalReactionOnSun1HeightVisibility;

		public Visibility NormalReactionOnSun0HeightVisibility
		{
			get { return _normalReactionOnSun0HeightVisibility; }
			private set
			{
				_normalReactionOnSun0HeightVisibility = value;
				OnPropertyChanged();
			}
		}
		private Visibility _normalReactionOnSun0HeightVisibility;

		public Visibility NormalReactionOnSun1SlatVisibility
		{
			get { return _normalReactionOnSun1SlatVisibility; }
			private set
			{
				_normalReactionOnSun1SlatVisibility = value;
				OnPropertyChanged();
			}
		}
		private Visibility _normalReactionOnSun1SlatVisibility;

		public Visibility NormalReactionOnSun0SlatVisibility
		{
			get { return _normalReactionOnSun0SlatVisibility; }
			private set
			{
				_normalReactionOnSun0SlatVisibility = value;
				OnPropertyChanged();
			}
		}
		private Visibility _normalReactionOnSun0SlatVisibility;

		public Visibility ObjectValueHeightTextVisibility
		{
			get { return _objectValueHeightTextVisibility; }
			private set
			{
				_objectValueHeightTextVisibility = value;
				OnPropertyChanged();
			}
		}
		private Visibility _objectValueHeightTextVisibility;

		public Visibility ObjectValueSlatTextVisibility
		{
			get { return _objectValueSlatTextVisibility; }
			private set
			{
				_objectValueSlatTextVisibility = value;
				OnPropertyChanged();
			}
		}
		private Visibility _objectValueSlatTextVisibility;

		public Visibility BothReactionOnSun1HeightAndSlatVisibility
		{
			get { return _bothReactionOnSun1HeightAndSlatVisibility; }
			private set
			{
				_bothReactionOnSun1HeightAndSlatVisibility = value;
				OnPropertyChanged();
			}
		}
		private Visibility _bothReactionOnSun1HeightAndSlatVisibility;

		public Visibility BothReactionOnSun0HeightAndSlatVisibility
		{
			get { return _bothReactionOnSun0HeightAndSlatVisibility; }
			private set
			{
				_bothReactionOnSun0HeightAndSlatVisibility = value;
				OnPropertyChanged();
			}
		}
		private Visibility _bothReactionOnSun0HeightAndSlatVisibility;

		/// <summary>
		/// Set from the view. WriteObjectValueHeight casts it to a byte in the default unchecked
		/// context, so values outside 0 to 255 wrap; 300 would be sent as 44.
		/// </summary>
		public int CurrentHeightPosition
		{
			get { return _currentHeightPosition; }
			set
			{
				_currentHeightPosition = value;
				OnPropertyChanged();
			}
		}
		private int _currentHeightPosition;

		/// <summary>
		/// Same byte cast as the height value when WriteObjectValueSlat sends it.
		/// </summary>
		public int CurrentSlatPosition
		{
			get { return _currentSlatPosition; }
			set
			{
				_currentSlatPosition = value;
				OnPropertyChanged();
			}
		}
		private int _currentSlatPosition;

		/// <summary>
		/// Sends true when the displayed status is Off and false when it is On. The result is only
		/// as current as the last status callback. The status itself is not changed here; it
		/// changes only when a later status read reports it.
		/// </summary>
		private void ToggleAutomaticControl()
		{
			if (_isShutter)
			{
				var success = _shutterService.SetAutomaticControl(_channelIndex, AutomaticControlStatus == Status.Off);
				ShowMessageBox(success);
			}
			else
			{
				var success = _blindService.SetAutomaticControl(_channelIndex, AutomaticControlStatus == Status.Off);
				ShowMessageBox(success);
			}
		}

		/// <summary>
		/// Same inversion rule as ToggleAutomaticControl, applied to DirectControlStatus.
		/// </summary>
		private void ToggleDirectControl()
		{
			if (_isShutter)
			{
				var success = _shutterService.SetDirectControl(_channelIndex, DirectControlStatus == Status.Off);
				ShowMessageBox(success);
			}
			else
			{
				var success = _blindService.SetDirectControl(_channelIndex, DirectControlStatus == Status.Off);
				ShowMessageBox(success);
			}
		}

		/// <summary>
		/// Same inversion rule, applied to AutomaticBlockedStatus.
		/// </summary>
		private void ToogleAutomaticBlocked()
		{
			if (_isShutter)
			{
				var success = _shutterService.SetAutomaticBlocked(_channelIndex, AutomaticBlockedStatus == Status.Off);
				ShowMessageBox(success);
			}
			else
			{
				var success = _blindService.SetAutomaticBlocked(_channelIndex, AutomaticBlockedStatus == Status.Off);
				ShowMessageBox(success);
			}
		}

		/// <summary>
		/// The service's boolean result is passed straight to ShowMessageBox, so a false return
		/// shows the notice.
		/// </summary>
		private void WriteObjectValueHeight()
		{
			if (_isShutter)
			{
				var success = _shutterService.SetHeightForSun(_channelIndex, (byte) CurrentHeightPosition);
				ShowMessageBox(success);
			}
			else
			{
				var success = _blindService.SetHeightForSun(_channelIndex, (byte) CurrentHeightPosition);
				ShowMessageBox(success);
			}
		}

		private void WriteObjectValueSlat()
		{
			if (_isShutter)
			{
				var success = _shutterService.SetSlatForSun(_channelIndex, (byte) CurrentSlatPosition);
				ShowMessageBox(success);
			}
			else
			{
				var success = _blindService.SetSlatForSun(_channelIndex, (byte) CurrentSlatPosition);
				ShowMessageBox(success);
			}
		}

		/// <summary>
		/// The parameter receives the services' success results. Nothing is shown when it is true;
		/// when it is false, the localized not-enabled notice is shown with an empty caption.
		/// </summary>
		private void ShowMessageBox(bool isEnabled)
		{
			if (!isEnabled)
			{
				_messageBoxService.ShowInformation(LocalizableStrings.Messages[nameof(LocalizableStrings.NgfcNotEnabledInEts)].ToString(), string.Empty, true);
			}
		}

		#endregion

		private bool _isNotReadOnlyMode;
		/// <summary>
		/// Kept equal to IsEnabled by OnSwitchToReadWriteEvent. Its public setter also raises the
		/// change notification when set from outside.
		/// </summary>
		public bool IsNotReadOnlyMode
		{
			get { return _isNotReadOnlyMode; }
			set
			{
				_isNotReadOnlyMode = value;
				OnPropertyChanged();
			}
		}
	}
}
