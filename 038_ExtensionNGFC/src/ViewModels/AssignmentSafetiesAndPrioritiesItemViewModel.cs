/*
 * Builds one display row of a safety-and-priority assignment list: a priority label, the assigned
 * safety type, a resolved safety name and an alarm status. One constructor serves shutter and
 * blind channels and the other serves switch channels. Each constructor reads the channel's
 * parameters from its service and fills SafetyName from either the channel's own settings or the
 * template, then calls AssignCentralSafetyNames to handle the eight central safety types. The
 * labels are set at construction, while UpdateStatus is called later with a status byte to switch
 * SafetyAlarmStatus between Alarm and Good. Every property setter raises a change notification for
 * bound views.
 */
using Extension.NGFC.Communication.Model;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Devices;
using Extension.NGFC.Localization;
using Extension.NGFC.Model;
using lanleLor.Base;
using lanleLor.Base.ViewModels;
using static Pellabex.Utils.BitUtils;

namespace Extension.NGFC.ViewModels
{
    /// <summary>
    /// Each instance describes a single priority slot, identified by _priorityNumber, of a single
    /// channel.
    /// </summary>
    public class AssignmentSafetiesAndPrioritiesItemViewModel : NotifyPropertyChanged
    {
        /// <summary>
        /// One-based slot number. UpdateStatus turns it into bit index _priorityNumber - 1, so slot
        /// 1 reads index 0 and a value of 0 would ask for index -1.
        /// </summary>
        private readonly int _priorityNumber;
        /// <summary>
        /// Supplies the template and safety channel indexes used when names are read from a
        /// template or from the central safety channel rather than from _channel.
        /// </summary>
        private readonly NgfcDevice _ngfcDevice;
        /// <summary>
        /// Index of the output channel whose own parameters and names are read when no template is
        /// in use; the switch constructor stores its channelIndex here.
        /// </summary>
        private readonly ushort _channel;
        /// <summary>
        /// Used by both constructors through AssignCentralSafetyNames to check the safety channel
        /// and to read the central safety names.
        /// </summary>
        private readonly INgfcSafetyService _ngfcSafetyService;
        /// <summary>
        /// The blind and shutter services are set only by the first constructor, so in switch rows
        /// these four fields stay null.
        /// </summary>
        private readonly INgfcBlindService _ngfcBlindService;
        private readonly INgfcBlindTemplateService _ngfcBlindTemplateService;
        private readonly INgfcShutterService _ngfcShutterService;
        private readonly INgfcShutterTemplateService _ngfcShutterTemplateService;
        /// <summary>
        /// Set only by the switch constructor and null in shutter and blind rows.
        /// </summary>
        private readonly INgfcSwitchService _ngfcSwitchService;
        /// <summary>
        /// True selects the shutter services and parameters and false selects the blind ones; only
        /// the first constructor reads it.
        /// </summary>
        private readonly bool _isShutter;

        /// <summary>
        /// Resolves SafetyName in two steps: first the three output safety types (forced operation,
        /// safety 1 and safety 2), then the central safety types. Parameters are read once, here,
        /// so a later change on the device is not picked up by this constructor.
        /// </summary>
        public AssignmentSafetiesAndPrioritiesItemViewModel(NgfcDevice ngfcDevice, ushort channel,
            INgfcSafetyService ngfcSafetyService, INgfcBlindService ngfcBlindService, INgfcBlindTemplateService ngfcBlindTemplateService,
            INgfcShutterService ngfcShutterService, INgfcShutterTemplateService ngfcShutterTemplateService, bool isShutter, int priorityNumber, string safetyPriority,
            AssignedSafetyType assignedSafetyType)
        {
            _ngfcDevice = ngfcDevice;
            _channel = channel;
            _ngfcSafetyService = ngfcSafetyService;
            _ngfcBlindService = ngfcBlindService;
            _ngfcBlindTemplateService = ngfcBlindTemplateService;
            _ngfcShutterService = ngfcShutterService;
            _ngfcShutterTemplateService = ngfcShutterTemplateService;
            _isShutter = isShutter;
            _priorityNumber = priorityNumber;
            SafetyPriority = safetyPriority;
            // The stored value keeps its ': ' prefix in front of the converted name, just as
            // SafetyName keeps a ' - ' prefix.
            SafetyAssigned = ": " + assignedSafetyType.ConvertAssignedSafetyTypeToName();
            if (_isShutter)
            {
                // The per-channel shutter settings decide whether the channel's own enabled flags
                // or the template's flags govern the output safeties.
                NgfcShutter shutterParameters = _ngfcShutterService.GetNgfcShutterParameters(_channel);
                // With UseSafetyTemplate set, both the enabled flags and the names come from the
                // template, and the device's shutter template channel index replaces _channel in
                // the name lookups.
                if (shutterParameters.UseSafetyTemplate)
                {
                    NgfcShutterTemplate ngfcShutterTemplate = _ngfcShutterTemplateService.GetNgfcShutterTemplateParameters();
                    // Each safety type is tested by a pair of opposite conditions, so at most one
                    // of the six checks below matches. For central or other types none of them
                    // matches, and SafetyName stays null at this point.
                    if (assignedSafetyType == AssignedSafetyType.OutputForcedOperation2Bit &&
                        !ngfcShutterTemplate.IsForcedOperationEnabled)
                    {
                        // A disabled safety shows the localized not-enabled text instead of a
                        // channel name.
                        SafetyName = " - " + LocalizableStrings
                            .Messages[nameof(LocalizableStrings.NgfcNotEnabled)].ToString();
                    }

                    if (assignedSafetyType == AssignedSafetyType.OutputForcedOperation2Bit &&
                        ngfcShutterTemplate.IsForcedOperationEnabled)
                    {
                        // The name is looked up by the enum member's name, for example the string
                        // PID_JASSHUTTER_TEMPLATE_NAME_FORCED_2BIT, because ToString on an enum
                        // value returns the member name.
                        SafetyName = " - " + _ngfcShutterTemplateService.GetChannelName(_ngfcDevice.GetShutterTemplateChannelIndex(),
                            Communication.Model.Handle.NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_NAME_FORCED_2BIT.ToString());
                    }

                    if (assignedSafetyType == AssignedSafetyType.OutputSafety1 &&
                        !ngfcShutterTemplate.IsSafety1Enabled)
                    {
                        SafetyName = " - " + LocalizableStrings
                            .Messages[nameof(LocalizableStrings.NgfcNotEnabled)].ToString();
                    }

                    if (assignedSafetyType == AssignedSafetyType.OutputSafety1 &&
                        ngfcShutterTemplate.IsSafety1Enabled)
                    {
                        SafetyName = " - " + _ngfcShutterTemplateService.GetChannelName(_ngfcDevice.GetShutterTemplateChannelIndex(),
                            Communication.Model.Handle.NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_NAME_CHANNEL_ALARM_1.ToString());
                    }

                    if (assignedSafetyType == AssignedSafetyType.OutputSafety2 &&
                        !ngfcShutterTemplate.IsSafety2Enabled)
                    {
                        SafetyName = " - " + LocalizableStrings
                            .Messages[nameof(LocalizableStrings.NgfcNotEnabled)].ToString();
                    }

                    if (assignedSafetyType == AssignedSafetyType.OutputSafety2 &&
                        ngfcShutterTemplate.IsSafety2Enabled)
                    {
                        SafetyName = " - " + _ngfcShutterTemplateService.GetChannelName(_ngfcDevice.GetShutterTemplateChannelIndex(),
                            Communication.Model.Handle.NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_NAME_CHANNEL_ALARM_2.ToString());
                    }
                }
                else
                {
                    // Without a template, the flags come from this channel's own parameters and
                    // the names are read with _channel as the index.
                    if (assignedSafetyType == AssignedSafetyType.OutputForcedOperation2Bit &&
                        !shutterParameters.IsForcedOperationEnabled)
                    {
                        SafetyName = " - " + LocalizableStrings
                            .Messages[nameof(LocalizableStrings.NgfcNotEnabled)].ToString();
                    }

                    // The per-channel names use the NgfcShutterParameterHandle members
                    // (PID_JASSHUTTER_...), not the template handles
                    // (PID_JASSHUTTER_TEMPLATE_...).
                    if (assignedSafetyType == AssignedSafetyType.OutputForcedOperation2Bit &&
                        shutterParameters.IsForcedOperationEnabled)
                    {
                        SafetyName = " - " + _ngfcShutterService.GetChannelName(_channel,
                            Communication.Model.Handle.NgfcShutterParameterHandle.PID_JASSHUTTER_NAME_FORCED_2BIT.ToString());
                    }

                    if (assignedSafetyType == AssignedSafetyType.OutputSafety1 &&
                        !shutterParameters.IsSafety1Enabled)
                    {
                        SafetyName = " - " + LocalizableStrings
                            .Messages[nameof(LocalizableStrings.NgfcNotEnabled)].ToString();
                    }

                    if (assignedSafetyType == AssignedSafetyType.OutputSafety1 &&
                        shutterParameters.IsSafety1Enabled)
                    {
                        SafetyName = " - " + _ngfcShutterService.GetChannelName(_channel,
                            Communication.Model.Handle.NgfcShutterParameterHandle.PID_JASSHUTTER_NAME_CHANNEL_ALARM_1.ToString());
                    }

                    if (assignedSafetyType == AssignedSafetyType.OutputSafety2 &&
                        !shutterParameters.IsSafety2Enabled)
                    {
                        SafetyName = " - " + LocalizableStrings
                            .Messages[nameof(LocalizableStrings.NgfcNotEnabled)].ToString();
                    }

                    if (assignedSafetyType == AssignedSafetyType.OutputSafety2 &&
                        shutterParameters.IsSafety2Enabled)
                    {
                        SafetyName = " - " + _ngfcShutterService.GetChannelName(_channel,
                            Communication.Model.Handle.NgfcShutterParameterHandle.PID_JASSHUTTER_NAME_CHANNEL_ALARM_2.ToString());
                    }
                }
            }
            else
            {
                // Blind channels follow the same template-or-channel logic as shutters, using the
                // blind services and the blind parameter handles.
                NgfcBlind blindParameters = _ngfcBlindService.GetNgfcBlindParameters(_channel);
                if (blindParameters.UseSafetyTemplate)
                {
                    // Unlike the per-channel call above, the template parameters are fetched
                    // without a channel argument.
                    NgfcBlindTemplate ngfcBlindTemplate = _ngfcBlindTemplateService.GetNgfcBlindTemplateParameters();
                    if (assignedSafetyType == AssignedSafetyType.OutputForcedOperation2Bit &&
                        !ngfcBlindTemplate.IsForcedOperationEnabled)
                    {
                        SafetyName = " - " + LocalizableStrings
                            .Messages[nameof(LocalizableStrings.NgfcNotEnabled)].ToString();
                    }

                    if (assignedSafetyType == AssignedSafetyType.OutputForcedOperation2Bit &&
                        ngfcBlindTemplate.IsForcedOperationEnabled)
                    {
                        // The index passed here is the device's blind template channel index, not
                        // _channel.
                        SafetyName = " - " + _ngfcBlindTemplateService.GetChannelName(_ngfcDevice.GetBlindTemplateChannelIndex(),
                            Communication.Model.Handle.NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_NAME_FORCED_2BIT.ToString());
                    }

                    if (assignedSafetyType == AssignedSafetyType.OutputSafety1 &&
                        !ngfcBlindTemplate.IsSafety1Enabled)
                    {
                        SafetyName = " - " + LocalizableStrings
                            .Messages[nameof(LocalizableStrings.NgfcNotEnabled)].ToString();
                    }

                    if (assignedSafetyType == AssignedSafetyType.OutputSafety1 &&
                        ngfcBlindTemplate.IsSafety1Enabled)
                    {
                        SafetyName = " - " + _ngfcBlindTemplateService.GetChannelName(_ngfcDevice.GetBlindTemplateChannelIndex(),
                            Communication.Model.Handle.NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_NAME_CHANNEL_ALARM_1.ToString());
                    }

                    if (assignedSafetyType == AssignedSafetyType.OutputSafety2 &&
                        !ngfcBlindTemplate.IsSafety2Enabled)
                    {
                        SafetyName = " - " + LocalizableStrings
                            .Messages[nameof(LocalizableStrings.NgfcNotEnabled)].ToString();
                    }

                    if (assignedSafetyType == AssignedSafetyType.OutputSafety2 &&
                        ngfcBlindTemplate.IsSafety2Enabled)
                    {
                        SafetyName = " - " + _ngfcBlindTemplateService.GetChannelName(_ngfcDevice.GetBlindTemplateChannelIndex(),
                            Communication.Model.Handle.NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_NAME_CHANNEL_ALARM_2.ToString());
                    }
                }
                else
                {
                    if (assignedSafetyType == AssignedSafetyType.OutputForcedOperation2Bit &&
                        !blindParameters.IsForcedOperationEnabled)
                    {
                        SafetyName = " - " + LocalizableStrings
                            .Messages[nameof(LocalizableStrings.NgfcNotEnabled)].ToString();
                    }

                    if (assignedSafetyType == AssignedSafetyType.OutputForcedOperation2Bit &&
                        blindParameters.IsForcedOperationEnabled)
                    {
                        SafetyName = " - " + _ngfcBlindService.GetChannelName(_channel,
                            Communication.Model.Handle.NgfcBlindParameterHandle.PID_JASBLIND_NAME_FORCED_2BIT.ToString());
                    }

                    // Example: OutputSafety1 on a blind without a template and with
                    // IsSafety1Enabled false gives ' - ' plus the not-enabled text. With the flag
                    // true, the name is read for _channel under PID_JASBLIND_NAME_CHANNEL_ALARM_1.
                    if (assignedSafetyType == AssignedSafetyType.OutputSafety1 &&
                        !blindParameters.IsSafety1Enabled)
                    {
                        SafetyName = " - " + LocalizableStrings
                            .Messages[nameof(LocalizableStrings.NgfcNotEnabled)].ToString();
                    }

                    if (assignedSafetyType == AssignedSafetyType.OutputSafety1 &&
                        blindParameters.IsSafety1Enabled)
                    {
                        SafetyName = " - " + _ngfcBlindService.GetChannelName(_channel,
                            Communication.Model.Handle.NgfcBlindParameterHandle.PID_JASBLIND_NAME_CHANNEL_ALARM_1.ToString());
                    }

                    if (assignedSafetyType == AssignedSafetyType.OutputSafety2 &&
                        !blindParameters.IsSafety2Enabled)
                    {
                        SafetyName = " - " + LocalizableStrings
                            .Messages[nameof(LocalizableStrings.NgfcNotEnabled)].ToString();
                    }

                    if (assignedSafetyType == AssignedSafetyType.OutputSafety2 &&
                        blindParameters.IsSafety2Enabled)
                    {
                        SafetyName = " - " + _ngfcBlindService.GetChannelName(_channel,
                            Communication.Model.Handle.NgfcBlindParameterHandle.PID_JASBLIND_NAME_CHANNEL_ALARM_2.ToString());
                    }
                }
            }
            // Runs last and writes SafetyName only for central safety types, which none of the
            // checks above handle, so the output names set above are never overwritten.
            AssignCentralSafetyNames(assignedSafetyType);

        }

        /// <summary>
        /// Handles CentralSafety1 through CentralSafety8. When the safety channel is disabled or
        /// the type is not central, it does nothing and SafetyName stays as the constructor left
        /// it, which is null for central types. An activated safety takes its name from the key
        /// PID_JASSAFETY_SAFETY_NAME_ plus its number; for example, CentralSafety3 reads
        /// PID_JASSAFETY_SAFETY_NAME_3. A safety that is not activated gets the not-enabled text.
        /// </summary>
        private void AssignCentralSafetyNames(AssignedSafetyType assignedSafetyType)
        {
            if (_ngfcSafetyService.IsChannelEnabled)
            {
                // Keeps rows of non-central types from reading the safety parameters at all.
                if (assignedSafetyType == AssignedSafetyType.CentralSafety1
                    || assignedSafetyType == AssignedSafetyType.CentralSafety2
                    || assignedSafetyType == AssignedSafetyType.CentralSafety3
                    || assignedSafetyType == AssignedSafetyType.CentralSafety4
                    || assignedSafetyType == AssignedSafetyType.CentralSafety5
                    || assignedSafetyType == AssignedSafetyType.CentralSafety6
                    || assignedSafetyType == AssignedSafetyType.CentralSafety7
                    || assignedSafetyType == AssignedSafetyType.CentralSafety8)
                {

                    // Each central type is paired with its own SafetyActivatedN flag. Because the
                    // outer check already limits the type to the eight central values, the final
                    // else is reached only when the matching flag is false.
                    NgfcSafety ngfcSafetyParameters = _ngfcSafetyService.GetNgfcSafetyParameters();
                    if (assignedSafetyType == AssignedSafetyType.CentralSafety1
                        && ngfcSafetyParameters.SafetyActivated1)
                    {
                        // GetSafetyChannelIndex points the lookup at the central safety channel,
                        // not at this row's output channel.
                        string safetyName = _ngfcSafetyService.GetChannelName(_ngfcDevice.GetSafetyChannelIndex(), "PID_JASSAFETY_SAFETY_NAME_" + (1).ToString());
                        // A null, empty or whitespace name leaves SafetyName as it was, which is
                        // null in both constructors, instead of showing a bare ' - '.
                        if (safetyName != null && (!string.IsNullOrWhiteSpace(safetyName)))
                        {
                            SafetyName = " - " + safetyName;
                        }
                    }
                    else if (assignedSafetyType == AssignedSafetyType.CentralSafety2
                        && ngfcSafetyParameters.SafetyActivated2)
                    {
                        string safetyName = _ngfcSafetyService.GetChannelName(_ngfcDevice.GetSafetyChannelIndex(), "PID_JASSAFETY_SAFETY_NAME_" + (2).ToString());
                        if (safetyName != null && (!string.IsNullOrWhiteSpace(safetyName)))
                        {
                            SafetyName = " - " + safetyName;
                        }
                    }
                    else if (assignedSafetyType == AssignedSafetyType.CentralSafety3
                        && ngfcSafetyParameters.SafetyActivated3)
                    {
                        string safetyName = _ngfcSafetyService.GetChannelName(_ngfcDevice.GetSafetyChannelIndex(), "PID_JASSAFETY_SAFETY_NAME_" + (3).ToString());
                        if (safetyName != null && (!string.IsNullOrWhiteSpace(safetyName)))
                        {
                            SafetyName = " - " + safetyName;
                        }
                    }
                    else if (assignedSafetyType == AssignedSafetyType.CentralSafety4
                        && ngfcSafetyParameters.SafetyActivated4)
                    {
                        string safetyName = _ngfcSafetyService.GetChannelName(_ngfcDevice.GetSafetyChannelIndex(), "PID_JASSAFETY_SAFETY_NAME_" + (4).ToString());
                        if (safetyName != null && (!string.IsNullOrWhiteSpace(safetyName)))
                        {
                            SafetyName = " - " + safetyName;
                        }
                    }
                    else if (assignedSafetyType == AssignedSafetyType.CentralSafety5
                        && ngfcSafetyParameters.SafetyActivated5)
                    {
                        string safetyName = _ngfcSafetyService.GetChannelName(_ngfcDevice.GetSafetyChannelIndex(), "PID_JASSAFETY_SAFETY_NAME_" + (5).ToString());
                        if (safetyName != null && (!string.IsNullOrWhiteSpace(safetyName)))
                        {
                            SafetyName = " - " + safetyName;
                        }
                    }
                    else if (assignedSafetyType == AssignedSafetyType.CentralSafety6
                        && ngfcSafetyParameters.SafetyActivated6)
                    {
                        string safetyName = _ngfcSafetyService.GetChannelName(_ngfcDevice.GetSafetyChannelIndex(), "PID_JASSAFETY_SAFETY_NAME_" + (6).ToString());
                        if (safetyName != null && (!string.IsNullOrWhiteSpace(safetyName)))
                        {
                            SafetyName = " - " + safetyName;
                        }
                    }
                    else if (assignedSafetyType == AssignedSafetyType.CentralSafety7
                        && ngfcSafetyParameters.SafetyActivated7)
                    {
                        string safetyName = _ngfcSafetyService.GetChannelName(_ngfcDevice.GetSafetyChannelIndex(), "PID_JASSAFETY_SAFETY_NAME_" + (7).ToString());
                        if (safetyName != null && (!string.IsNullOrWhiteSpace(safetyName)))
                        {
                            SafetyName = " - " + safetyName;
                        }
                    }
                    else if (assignedSafetyType == AssignedSafetyType.CentralSafety8
                        && ngfcSafetyParameters.SafetyActivated8)
                    {
                        string safetyName = _ngfcSafetyService.GetChannelName(_ngfcDevice.GetSafetyChannelIndex(), "PID_JASSAFETY_SAFETY_NAME_" + (8).ToString());
                        if (safetyName != null && (!string.IsNullOrWhiteSpace(safetyName)))
                        {
                            SafetyName = " - " + safetyName;
                        }
                    }
                    else
                    {
                        // Reached when the selected central safety is not activated, for example
                        // CentralSafety5 with SafetyActivated5 false.
                        SafetyName = " - " + LocalizableStrings
                            .Messages[nameof(LocalizableStrings.NgfcNotEnabled)].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Switch rows have no template option: the flags and names always come from the switch
        /// channel's own parameters at channelIndex. The central safety names are then resolved as
        /// for shutters and blinds. _isShutter and the blind and shutter services keep their
        /// default values.
        /// </summary>
        public AssignmentSafetiesAndPrioritiesItemViewModel(NgfcDevice ngfcDevice, ushort channelIndex,
            INgfcSafetyService ngfcSafetyService, INgfcSwitchService ngfcSwitchService, int priorityNumber, string safetyPriority, AssignedSafetyType assignedSafetyType)
        {
            _channel = channelIndex;
            _ngfcDevice = ngfcDevice;
            _ngfcSafetyService = ngfcSafetyService;
            _ngfcSwitchService = ngfcSwitchService;
            _priorityNumber = priorityNumber;
            SafetyPriority = safetyPriority;
            SafetyAssigned = ": " + assignedSafetyType.ConvertAssignedSafetyTypeToName();
            // Read once. The condition pairs below mirror the shutter and blind logic, so at most
            // one of them sets SafetyName.
            NgfcSwitch switchParameters = _ngfcSwitchService.GetNgfcSwitchParameters(channelIndex);
            if (assignedSafetyType == AssignedSafetyType.OutputForcedOperation2Bit &&
                !switchParameters.IsForcedOperationEnabled)
            {
                SafetyName = " - " + LocalizableStrings
                    .Messages[nameof(LocalizableStrings.NgfcNotEnabled)].ToString();
            }

            if (assignedSafetyType == AssignedSafetyType.OutputForcedOperation2Bit &&
                switchParameters.IsForcedOperationEnabled)
            {
                SafetyName = " - " + _ngfcSwitchService.GetChannelName(_channel,
                    Communication.Model.Handle.NgfcSwitchParameterHandle.PID_JASSWITCH_NAME_FORCED_2BIT.ToString());
            }

            if (assignedSafetyType == AssignedSafetyType.OutputSafety1 &&
                !switchParameters.IsSafety1Enabled)
            {
                SafetyName = " - " + LocalizableStrings
                    .Messages[nameof(LocalizableStrings.NgfcNotEnabled)].ToString();
            }

            if (assignedSafetyType == AssignedSafetyType.OutputSafety1 &&
                switchParameters.IsSafety1Enabled)
            {
                SafetyName = " - " + _ngfcSwitchService.GetChannelName(_channel,
                    Communication.Model.Handle.NgfcSwitchParameterHandle.PID_JASSWITCH_NAME_CHANNEL_ALARM_1.ToString());
            }

            if (assignedSafetyType == AssignedSafetyType.OutputSafety2 &&
                !switchParameters.IsSafety2Enabled)
            {
                SafetyName = " - " + LocalizableStrings
                    .Messages[nameof(LocalizableStrings.NgfcNotEnabled)].ToString();
            }

            if (assignedSafetyType == AssignedSafetyType.OutputSafety2 &&
                switchParameters.IsSafety2Enabled)
            {
                SafetyName = " - " + _ngfcSwitchService.GetChannelName(_channel,
                    Communication.Model.Handle.NgfcSwitchParameterHandle.PID_JASSWITCH_NAME_CHANNEL_ALARM_2.ToString());
            }

            // Resolves the names for central safety types, which the switch checks above leave
            // unset.
            AssignCentralSafetyNames(assignedSafetyType);
        }

        /// <summary>
        /// The statuses byte is read as one flag per priority slot, indexed from 0, and this row
        /// tests only its own flag. Example: priority 3 tests index 2, so a set bit gives Alarm and
        /// a clear bit gives Good. The property is assigned on every call, so a notification is
        /// raised even when the status is unchanged.
        /// </summary>
        public void UpdateStatus(byte statuses)
        {
            SafetyAlarmStatus = IsBitSet(statuses, _priorityNumber - 1) ? Status.Alarm : Status.Good;
        }

        /// <summary>
        /// Priority label supplied by the caller and stored unchanged.
        /// </summary>
        public string SafetyPriority
        {
            get => _safetyPriority;
            set
            {
                _safetyPriority = value;
                OnPropertyChanged();
            }
        }

        public string SafetyAssigned
        {
            get => _safetyAssigned;
            set
            {
                _safetyAssigned = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Holds ' - ' plus either a channel name or the not-enabled text, and stays null when no
        /// rule in the constructors matched.
        /// </summary>
        public string SafetyName
        {
            get => _safetyName;
            set
            {
                _safetyName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Only UpdateStatus changes it within this class; until the first update it holds
        /// default(Status).
        /// </summary>
        public Status SafetyAlarmStatus
        {
            get => _safetyAlarmStatus;

            set
            {
                _safetyAlarmStatus = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The backing fields are written only through the property setters, including from the
        /// constructors, so every change raises a notification.
        /// </summary>
        private string _safetyPriority;
        private string _safetyAssigned;
        private string _safetyName;
        private Status _safetyAlarmStatus;
    }
}
