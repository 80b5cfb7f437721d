/*
 * Presents the weather station's general status (clock, time zone, GPS fix and external-sensor
 * communication) as bindable properties that raise change notification on every set. The
 * constructor subscribes to three device events, fills every text field with "-" and renders the
 * stored date/time configuration once. Later values arrive only through the event handlers, after
 * OnEnter asks the device for a general refresh. The handlers turn device error codes into On/Off
 * statuses and derive the enabled and visibility flags from them. Dispose detaches the handlers
 * that the constructor attached.
 */
using System;
using System.Windows;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.Model;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;
using lanleLor.Utils;
using lanleLor.Calbevio.Localization;
using lanleLor.Calbevio.Model;

namespace lanleLor.Calbevio.ViewModels
{
    public class CalbevioGeneralViewModel : CalbevioViewModelBase
    {
        #region Constants

        /// <summary>
        /// Prefix of the rendered time zone text, for example the "UTC" in "UTC+02:00".
        /// </summary>
        private const string UtcPreffix = "UTC";

        #endregion

        #region Private Fields

        private readonly IHelpDisplayer _helpDisplayer;
        /// <summary>
        /// Starts hidden; the geo-position handler shows the height only for a differential GPS
        /// fix.
        /// </summary>
        private Visibility _heightInformationVisible = Visibility.Hidden;
        private bool _timeInformationEnabled;

        private Status _timeSignalAvailable;

        private Status _timeSynchronizationStatus;
        private Status _timeInformationIsValidStatus;
        private Status _daylightSavingTimeChanges;
        private Status _dcfGpsSignalAvailable;
        private Status _sensorCommunicationStatus;

        private bool _dcfGpsInformationEnabled;

        private string _sensorType;
        private string _date;
        private string _time;
        private string _timeZone;
        private string _longitude;
        private string _latitude;
        private string _heightAboveSeaLevel;
        private string _gpsDataQuality;
        private string _detectedSensorType;

        #endregion

        #region Public Properties

        public bool TimeInformationEnabled
        {
            get { return _timeInformationEnabled; }
            set
            {
                _timeInformationEnabled = value;
                OnPropertyChanged("TimeInformationEnabled");
            }
        }

        public bool DcfGpsInformationEnabled
        {
            get { return _dcfGpsInformationEnabled; }
            set
            {
                _dcfGpsInformationEnabled = value;
                OnPropertyChanged("DcfGpsInformationEnabled");
            }
        }


        public Visibility HeightInformationVisiblity
        {
            get { return _heightInformationVisible; }
            set
            {
                _heightInformationVisible = value;
                OnPropertyChanged("HeightInformationVisiblity");
            }
        }

        public string SensorType
        {
            get { return _sensorType; }
            set
            {
                _sensorType = value;
                OnPropertyChanged("SensorType");
            }
        }

        public Status DcfGpsSignalAvailable
        {
            get { return _dcfGpsSignalAvailable; }
            set
            {
                _dcfGpsSignalAvailable = value;
                OnPropertyChanged("DcfGpsSignalAvailable");
            }
        }

        public Status TimeSignalAvailable
        {
            get { return _timeSignalAvailable; }
            set
            {
                _timeSignalAvailable = value;
                OnPropertyChanged("TimeSignalAvailable");
            }
        }

        public Status TimeSynchronizationStatus
        {
            get { return _timeSynchronizationStatus; }
            set
            {
                _timeSynchronizationStatus = value;
                OnPropertyChanged("TimeSynchronizationStatus");
            }
        }

        public Status TimeInformationIsValid
        {
            get { return _timeInformationIsValidStatus; }
            set
            {
                _timeInformationIsValidStatus = value;
                // The time fields are enabled only while the device reports valid time; Off or any
                // other status disables them. The enabled flag is raised before this property's
                // own notification.
                TimeInformationEnabled = value == Status.On;
                OnPropertyChanged("TimeInformationIsValid");
            }
        }

        public Status SensorCommunicatinoStatus
        {
            get { return _sensorCommunicationStatus; }
            set
            {
                _sensorCommunicationStatus = value;
                OnPropertyChanged("SensorCommunicatinoStatus");
            }
        }

        public string Date
        {
            get { return _date; }
            set
            {
                _date = value;
                OnPropertyChanged("Date");
            }
        }

        public string Time
        {
            get { return _time; }
            set
            {
                _time = value;
                OnPropertyChanged("Time");
            }
        }

        public string TimeZone
        {
            get { return _timeZone; }
            set
            {
                _timeZone = value;
                OnPropertyChanged("TimeZone");
            }
        }

        public Status DaylightSavingTimeChanges
        {
            get { return _daylightSavingTimeChanges; }
            set
            {
                _daylightSavingTimeChanges = value;
                OnPropertyChanged("DaylightSavingTimeChanges");
            }
        }

        public string GpsDataQuality
        {
            get { return _gpsDataQuality; }
            set
            {
                _gpsDataQuality = value;
                OnPropertyChanged("GpsDataQuality");
            }
        }

        public string DetectedSensorType
        {
            get { return _detectedSensorType; }
            set
            {
                _detectedSensorType = value;
                OnPropertyChanged("DetectedSensorType");
            }
        }

        public string Longitude
        {
            get { return _longitude; }
            set
            {
                _longitude = value;
                OnPropertyChanged("Longitude");
            }
        }

        public string Latitude
        {
            get { return _latitude; }
            set
            {
                _latitude = value;
                OnPropertyChanged("Latitude");
            }
        }

        public string HeightAboveSeaLevel
        {
            get { return _heightAboveSeaLevel; }
            set
            {
                _heightAboveSeaLevel = value;
                OnPropertyChanged("HeightAboveSeaLevel");
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The three subscriptions are made before the placeholders and the configuration render,
        /// and each is undone in Dispose; until then the device keeps a reference to this view
        /// model through them.
        /// </summary>
        public CalbevioGeneralViewModel(ICalbevioDevice device, IHelpDisplayer helpDisplayer)
            : base(device)
        {
            _helpDisplayer = helpDisplayer;

            Device.DateTimeReadEvent += DeviceDateTimeReadEvent;
            Device.GeoPoistionReadEvent += DeviceGeoPoistionReadEvent;
            Device.DeviceDataReadEvent += DeviceDeviceDataReadEvent;

            // The "-" placeholders stay until the matching event or configuration supplies a
            // value. SensorType and TimeZone stay "-" when the device has no date/time
            // configuration.
            SensorType = "-";
            Date = "-";
            Time = "-";
            TimeZone = "-";
            Longitude = "-";
            Latitude = "-";
            HeightAboveSeaLevel = "-";

            // This method is private and called only here, so the configuration is rendered once
            // per view model instance.
            RefreshReadDateTimeConf();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// A null position is ignored and the previous values stay. Quality None turns the signal
        /// Off and disables the DCF/GPS fields, any other quality turns it On and enables them, and
        /// only DifferentialGps shows the height row.
        /// </summary>
        private void DeviceGeoPoistionReadEvent(object sender, RdGeoPosition geoPosition)
        {
            if (geoPosition != null)
            {
                DcfGpsSignalAvailable = geoPosition.GPSDataQuality == AnalogGPSDataQuality.None ? Status.Off : Status.On;
                DcfGpsInformationEnabled = geoPosition.GPSDataQuality != AnalogGPSDataQuality.None;
                GpsDataQuality = geoPosition.GPSDataQuality.ToString();
                HeightInformationVisiblity = geoPosition.GPSDataQuality == AnalogGPSDataQuality.DifferentialGps
                    ? Visibility.Visible
                    : Visibility.Hidden;

                // The enum member's name is used as the key into the localized messages.
                DetectedSensorType = LocalizableStrings.Messages[geoPosition.DetectedSensorType.ToString()].ToString();

                // Coordinate text comes from the device's conversion service, while the height is
                // formatted locally by RenderHeight.
                Longitude = Device.ConversionService.RenderLongitude(geoPosition.Longitude);
                Latitude = Device.ConversionService.RenderLatitude(geoPosition.Latitude);
                HeightAboveSeaLevel = RenderHeight(geoPosition.HeightAboveSeaLevel);
            }
        }

        /// <summary>
        /// Ignores null. Each device error field maps NoError to On and anything else to Off, so a
        /// SyncError other than NoError shows synchronization as Off. Setting
        /// TimeInformationIsValid also toggles TimeInformationEnabled.
        /// </summary>
        private void DeviceDateTimeReadEvent(object sender, RdDateTime dateTime)
        {
            if (dateTime != null)
            {
                Date = dateTime.Date.ToString();
                Time = dateTime.Time.ToString();
                TimeSignalAvailable = dateTime.NoTimeSignal == AnalogError.NoError ? Status.On : Status.Off;
                TimeSynchronizationStatus = dateTime.SyncError == AnalogError.NoError ? Status.On : Status.Off;
                TimeInformationIsValid = dateTime.TimeInvalid == AnalogError.NoError ? Status.On : Status.Off;
            }
        }

        /// <summary>
        /// External sensor communication reads On only when ExtSensorCommunicationFail equals
        /// NoError; every other code shows Off.
        /// </summary>
        private void DeviceDeviceDataReadEvent(object sender, RdDevData e)
        {
            SensorCommunicatinoStatus = e.ExtSensorCommunicationFail == AnalogError.NoError
                ? Status.On
                : Status.Off;
        }


        /// <summary>
        /// Leaves every field unchanged when the device holds no date/time configuration.
        /// </summary>
        private void RefreshReadDateTimeConf()
        {
            if (Device.ReadDateTimeConf != null)
            {
                SensorType = LocalizableStrings.Messages[Device.ReadDateTimeConf.SensorType.ToString()].ToString();

                // Only the SummerUtc2 format yields On; every other format shows Unknown, never
                // Off.
                DaylightSavingTimeChanges = Device.ReadDateTimeConf.TimeFormat == TimeFormat.SummerUtc2
                    ? Status.On
                    : Status.Unknown;

                // The sign comes from the hours, and both parts are printed as absolute values
                // padded to two digits. For example, hours -5 and minutes 30 give "UTC-05:30", and
                // hours 2 and minutes 0 give "UTC+02:00". Hours of 0 count as positive.
                var seperator = Device.ReadDateTimeConf.UTCOffsetHours >= 0 ? "+" : "-";
                TimeZone = string.Format("{0}{1}{2:D2}:{3:D2}", UtcPreffix, seperator,
                    Math.Abs(Device.ReadDateTimeConf.UTCOffsetHours), Math.Abs(Device.ReadDateTimeConf.UTCOffsetMinutes));
            }
        }

        /// <summary>
        /// The raw value is shown unchanged in metres, for example 452 becomes "452 m".
        /// </summary>
        private string RenderHeight(ushort rawValue)
        {
            return $"{rawValue} m";
        }

        #endregion

        #region Implementation of IDisposable

        /// <summary>
        /// Detaches exactly the three handlers attached in the constructor, so later device events
        /// no longer reach this instance.
        /// </summary>
        public override void Dispose()
        {
            Device.DateTimeReadEvent -= DeviceDateTimeReadEvent;
            Device.GeoPoistionReadEvent -= DeviceGeoPoistionReadEvent;
            Device.DeviceDataReadEvent -= DeviceDeviceDataReadEvent;
        }

        #endregion

        /// <summary>
        /// Only requests fresh general data; the results reach the view through the subscribed
        /// events, not through a return value. The help resource name is passed to GetHelpSource
        /// with its {0} placeholder still unfilled.
        /// </summary>
        public override void OnEnter()
        {
            Device.ScheduleGeneralDataRefresh();
            _helpDisplayer.DisplayHelp(
                _helpDisplayer.HelpUtils.GetHelpSource("lanleLor.Calbevio.Help.CalbevioHelpGeneral_{0}.html"));
        }
    }
}
