/*
 * Represents one safety alarm row. Its label is built from a localized format filled with the
 * alarm's integer value, and an optional name suffix is read from the safety service using the
 * parameter handle that belongs to that alarm. Update turns one bit of the first status byte into
 * a Danger or Ok status, using the bit that corresponds to the alarm. Changes are raised through
 * property notifications for the view.
 */
using Pellabex.Utils;
using Extension.NGFC.Communication.Model;
using Extension.NGFC.Communication.Model.Handle;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Devices;
using Extension.NGFC.Localization;
using Extension.NGFC.Model;
using lanleLor.Base;
using lanleLor.Base.ViewModels;

namespace Extension.NGFC.ViewModels
{
    /// <summary>
    /// Each instance is bound to a single alarm type for its lifetime and reads only that alarm's
    /// bit and name.
    /// </summary>
    public class SafetyPriorityItemViewModel : NotifyPropertyChanged
    {

        public string SafetyAlarmLabel { get; }
        /// <summary>
        /// Remains null unless renderNames is true; when set, it is either empty or starts with " -
        /// " so it can be appended to the label.
        /// </summary>
        public string SafetyAlarmName { get; }

        #region _fields
        private readonly NgfcDevice _ngfcDevice;
        private readonly SafetyAlarmType _safetyAlarmType;
        private readonly INgfcSafetyService _securityService;

        /// <summary>
        /// Holds the default Status until the first Update with the channel enabled.
        /// </summary>
        private Status _safetyAlarmStatus;
        #endregion

        public SafetyPriorityItemViewModel(NgfcDevice ngfcDevice, SafetyAlarmType safetyAlarmType, INgfcSafetyService ngfcSafetyService, bool renderNames = false)
        {
            _ngfcDevice = ngfcDevice;
            _safetyAlarmType = safetyAlarmType;
            _securityService = ngfcSafetyService;
            SafetyAlarmLabel = RenderSafetyAlarm(safetyAlarmType);

            if (renderNames)
            {
                SafetyAlarmName = RenderSafetyAlarmName(safetyAlarmType);
            }
        }

        /// <summary>
        /// The enum value is cast to int and inserted into the localized format. If the lookup or
        /// formatting throws, the fallback text is built directly; for example, an alarm whose
        /// integer value is 3 yields "Safety alarm 3".
        /// </summary>
        private string RenderSafetyAlarm(SafetyAlarmType safetyAlarmType)
        {
            try
            {
                var remainder = (int)safetyAlarmType;
                return string.Format(LocalizableStrings.Messages["NgfcSafetyAlarm"].ToString(),
                    remainder);
            }
            catch
            {
                return $"Safety alarm {(int)safetyAlarmType}";
            }
        }

        /// <summary>
        /// Chooses the name parameter handle matching the alarm and asks the service for that
        /// channel entry. A null or whitespace entry gives an empty suffix. On an exception, the
        /// whole fallback label is returned rather than a suffix.
        /// </summary>
        private string RenderSafetyAlarmName(SafetyAlarmType safetyAlarmType)
        {
            try
            {
                if (safetyAlarmType == SafetyAlarmType.Alarm1)
                {
                    var entry = _securityService.GetChannelName(_ngfcDevice.GetSafetyChannelIndex(), NgfcSafetyParameterHandle.PID_JASSAFETY_SAFETY_NAME_1.ToString());
                    return !string.IsNullOrWhiteSpace(entry) ? " - " + entry : "";
                }

                if (safetyAlarmType == SafetyAlarmType.Alarm2)
                {
                    var entry = _securityService.GetChannelName(_ngfcDevice.GetSafetyChannelIndex(), NgfcSafetyParameterHandle.PID_JASSAFETY_SAFETY_NAME_2.ToString());
                    return !string.IsNullOrWhiteSpace(entry) ? " - " + entry : "";
                }

                if (safetyAlarmType == SafetyAlarmType.Alarm3)
                {
                    var entry = _securityService.GetChannelName(_ngfcDevice.GetSafetyChannelIndex(), NgfcSafetyParameterHandle.PID_JASSAFETY_SAFETY_NAME_3.ToString());
                    return !string.IsNullOrWhiteSpace(entry) ? " - " + entry : "";
                }

                if (safetyAlarmType == SafetyAlarmType.Alarm4)
                {
                    var entry = _securityService.GetChannelName(_ngfcDevice.GetSafetyChannelIndex(), NgfcSafetyParameterHandle.PID_JASSAFETY_SAFETY_NAME_4.ToString());
                    return !string.IsNullOrWhiteSpace(entry) ? " - " + entry : "";
                }

                if (safetyAlarmType == SafetyAlarmType.Alarm5)
                {
                    var entry = _securityService.GetChannelName(_ngfcDevice.GetSafetyChannelIndex(), NgfcSafetyParameterHandle.PID_JASSAFETY_SAFETY_NAME_5.ToString());
                    return !string.IsNullOrWhiteSpace(entry) ? " - " + entry : "";
                }

                if (safetyAlarmType == SafetyAlarmType.Alarm6)
                {
                    var entry = _securityService.GetChannelName(_ngfcDevice.GetSafetyChannelIndex(), NgfcSafetyParameterHandle.PID_JASSAFETY_SAFETY_NAME_6.ToString());
                    return !string.IsNullOrWhiteSpace(entry) ? " - " + entry : "";
                }

                //7.
                if (safetyAlarmType == SafetyAlarmType.Alarm7)
                {
                    var entry = _securityService.GetChannelName(_ngfcDevice.GetSafetyChannelIndex(), NgfcSafetyParameterHandle.PID_JASSAFETY_SAFETY_NAME_7.ToString());
                    return !string.IsNullOrWhiteSpace(entry) ? " - " + entry : "";
                }

                //8.
                var name = _securityService.GetChannelName(_ngfcDevice.GetSafetyChannelIndex(), NgfcSafetyParameterHandle.PID_JASSAFETY_SAFETY_NAME_8.ToString());
                // Reached by Alarm8 and by any value not matched above, so all such values read
                // the eighth name parameter.
                return !string.IsNullOrWhiteSpace(name) ? " - " + name : "";
            }
            catch
            {
                return $"Safety alarm {(int)safetyAlarmType}";
            }
        }

        /// <summary>
        /// Only data[0] is read, so an empty array throws IndexOutOfRangeException. Alarm1 through
        /// Alarm8 test bit indexes 0 through 7; for Alarm3, for example, the check is bit index 2.
        /// A set bit gives Danger and a clear bit gives Ok.
        /// </summary>
        public void Update(byte[] data)
        {
            // While the channel is disabled, the previous status is kept unchanged.
            if (!_securityService.IsChannelEnabled)
                return;

            if (_safetyAlarmType == SafetyAlarmType.Alarm1)
            {
                if (BitUtils.IsBitSet(data[0], 0))
                    SafetyAlarmStatus = Status.Danger;
                else
                    SafetyAlarmStatus = Status.Ok;
            }

            if (_safetyAlarmType == SafetyAlarmType.Alarm2)
            {
                if (BitUtils.IsBitSet(data[0], 1))
                    SafetyAlarmStatus = Status.Danger;
                else
                    SafetyAlarmStatus = Status.Ok;
            }

            if (_safetyAlarmType == SafetyAlarmType.Alarm3)
            {
                if (BitUtils.IsBitSet(data[0], 2))
                    SafetyAlarmStatus = Status.Danger;
                else
                    SafetyAlarmStatus = Status.Ok;
            }

            if (_safetyAlarmType == SafetyAlarmType.Alarm4)
            {
                if (BitUtils.IsBitSet(data[0], 3))
                    SafetyAlarmStatus = Status.Danger;
                else
                    SafetyAlarmStatus = Status.Ok;
            }

            if (_safetyAlarmType == SafetyAlarmType.Alarm5)
            {
                if (BitUtils.IsBitSet(data[0], 4))
                    SafetyAlarmStatus = Status.Danger;
                else
                    SafetyAlarmStatus = Status.Ok;
            }

            if (_safetyAlarmType == SafetyAlarmType.Alarm6)
            {
                if (BitUtils.IsBitSet(data[0], 5))
                    SafetyAlarmStatus = Status.Danger;
                else
                    SafetyAlarmStatus = Status.Ok;
            }

            if (_safetyAlarmType == SafetyAlarmType.Alarm7)
            {
                if (BitUtils.IsBitSet(data[0], 6))
                    SafetyAlarmStatus = Status.Danger;
                else
                    SafetyAlarmStatus = Status.Ok;
            }

            if (_safetyAlarmType == SafetyAlarmType.Alarm8)
            {
                if (BitUtils.IsBitSet(data[0], 7))
                    SafetyAlarmStatus = Status.Danger;
                else
                    SafetyAlarmStatus = Status.Ok;
            }
        }

        /// <summary>
        /// Every assignment raises a change notification, even when the value is unchanged.
        /// </summary>
        public Status SafetyAlarmStatus
        {
            get { return _safetyAlarmStatus; }
            set
            {
                _safetyAlarmStatus = value;
                OnPropertyChanged("SafetyAlarmStatus");
            }
        }
    }
}
