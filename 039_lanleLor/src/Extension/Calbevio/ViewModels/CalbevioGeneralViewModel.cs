/*
 * Shows the weather station's general status: date and time with time signal, synchronisation and
 * validity flags, the configured time zone and daylight-saving mode, and the GPS position with its
 * data quality. The constructor subscribes to three device events and fills the texts with "-"
 * until data arrives. Each handler then turns a device record into bindable Status, string and
 * Visibility values, and every setter raises change notification. OnEnter asks the device for a
 * general-data refresh, whose answers come back only through those events, and Dispose detaches
 * the same three handlers.
 */
using System;
using System.Windows;
using Extension.Calbevio.Localization;
using Extension.Calbevio.Model;
using lanleLor.AnalogDevice;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.Base;
using lanleLor.Base.Interfaces;

namespace Extension.Calbevio.ViewModels
{
    public class CalbevioGeneralViewModel : CalbevioViewModelBase
    {
        /// <summary>
        /// Prefix of the rendered time zone text, as in UTC+01:00.
        /// </summary>
        private const string UtcPreffix = "UTC";
        private readonly IHelpDisplayer _helpDisplayer;
        private Status _timeSignalAvailable;
        private Status _timeSynchronizationStatus;
        private Status _timeInformationIsValidStatus;
        private Status _daylightSavingTimeChanges;
        private Status _dcfGpsSignalAvailable;
        private Status _sensorCommunicationStatus;
        private string _sensorType;
        private string _date;
        private string _time;
        private string _timeZone;
        private string _longitude;
        private string _latitude;
        private string _heightAboveSeaLevel;
        private string _gpsDataQuality;
        private string _detectedSensorType;
        /// <summary>
        /// These two flags enable the time and GPS groups. They are set only as side effects: the
        /// first by the TimeInformationIsValid setter, the second by the GPS handler.
        /// </summary>
        private bool _timeInformationEnabled;
        private bool _dcfGpsInformationEnabled;
        /// <summary>
        /// Starts Hidden, so the height row stays hidden until a GPS record with FixedError quality
        /// arrives.
        /// </summary>
        private Visibility _heightInformationVisible = Visibility.Hidden;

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
                // Keeps the time fields enabled only while the validity status is Ok. Any other
                // status disables them in the same assignment.
                TimeInformationEnabled = value == Status.Ok;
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

        /// <summary>
        /// Sensor type and time zone come from the device's cached date-time configuration, which
        /// is read only here. If that configuration is not yet available, they keep the "-"
        /// placeholder.
        /// </summary>
        public CalbevioGeneralViewModel(ICalbevioDevice device, IHelpDisplayer helpDisplayer)
            : base(device)
        {
            _helpDisplayer = helpDisplayer;
            Device.DateTimeReadEvent += DeviceDateTimeReadEvent;
            Device.GeoPoistionReadEvent += DeviceGeoPoistionReadEvent;
            Device.DeviceDataReadEvent += DeviceDeviceDataReadEvent;

            // These placeholders show until an event or the configuration replaces them.
            // GpsDataQuality and DetectedSensorType get none and stay null until GPS data arrives.
            SensorType = "-";
            Date = "-";
            Time = "-";
            TimeZone = "-";
            Longitude = "-";
            Latitude = "-";
            HeightAboveSeaLevel = "-";

            RefreshReadDateTimeConf();
        }

        /// <summary>
        /// A null record is ignored and leaves the previous values. NoSignal quality sets the
        /// signal status to Error and disables the GPS fields; every other quality counts as Ok.
        /// </summary>
        private void DeviceGeoPoistionReadEvent(object sender, RdGeoPosition geoPosition)
        {
            if (geoPosition != null)
            {
                DcfGpsSignalAvailable = geoPosition.GPSDataQuality == AnalogGPSDataQuality.NoSignal ? Status.Error : Status.Ok;
                DcfGpsInformationEnabled = geoPosition.GPSDataQuality != AnalogGPSDataQuality.NoSignal;
                GpsDataQuality = geoPosition.GPSDataQuality.ToString();
                // The height row is shown only for FixedError quality and hidden for all others,
                // though HeightAboveSeaLevel is updated either way.
                HeightInformationVisiblity = geoPosition.GPSDataQuality == AnalogGPSDataQuality.FixedError ? Visibility.Visible : Visibility.Hidden;
                // The enum name is the key into the localised messages, so each DetectedSensorType
                // value needs a matching entry.
                DetectedSensorType = LocalizableStrings.Messages[geoPosition.DetectedSensorType.ToString()].ToString();
                // Coordinate formatting is left to the device's conversion service.
                Longitude = Device.ConversionService.RenderLongitude(geoPosition.Longitude);
                Latitude = Device.ConversionService.RenderLatitude(geoPosition.Latitude);
                HeightAboveSeaLevel = RenderHeight(geoPosition.HeightAboveSeaLevel);
            }
        }

        /// <summary>
        /// A null record is ignored. Each device error flag maps to Ok only when it equals NoError;
        /// any other value becomes Error.
        /// </summary>
        private void DeviceDateTimeReadEvent(object sender, RdDateTime dateTime)
        {
            if (dateTime != null)
            {
                Date = dateTime.Date.ToString();
                Time = dateTime.Time.ToString();
                TimeSignalAvailable = dateTime.NoTimeSignal == AnalogError.NoError ? Status.Ok : Status.Error;
                TimeSynchronizationStatus = dateTime.SyncError == AnalogError.NoError ? Status.Ok : Status.Error;
                // Goes through the property setter, which also toggles TimeInformationEnabled.
                TimeInformationIsValid = dateTime.TimeInvalid == AnalogError.NoError ? Status.Ok : Status.Error;
            }
        }

        /// <summary>
        /// Unlike the other two handlers, this one reads the payload without a null check, so it
        /// expects a non-null RdDevData.
        /// </summary>
        private void DeviceDeviceDataReadEvent(object sender, RdDevData e)
        {
            SensorCommunicatinoStatus = e.ExtSensorCommunicationFail == AnalogError.NoError ? Status.Ok : Status.Error;
        }

        /// <summary>
        /// When the cached configuration is null, nothing changes and the placeholders remain.
        /// </summary>
        private void RefreshReadDateTimeConf()
        {
            if (Device.ReadDateTimeConf != null)
            {
                SensorType = LocalizableStrings.Messages[Device.ReadDateTimeConf.SensorType.ToString()].ToString();
                // Only the automatic daylight-saving time format reports Ok. Any other format
                // reports Undefined, not Error.
                DaylightSavingTimeChanges = Device.ReadDateTimeConf.TimeFormat == TimeFormat.UTCDaylightSavingTimeAutomatic
                    ? Status.Ok
                    : Status.Undefined;
                // The sign comes from the hours, and both parts are printed as absolute two-digit
                // numbers. Hours -5 with minutes 30 give UTC-05:30, hours 1 with minutes 0 give
                // UTC+01:00, and hours 0 count as positive.
                string utcOffsetSign = Device.ReadDateTimeConf.UTCOffsetHours >= 0 ? "+" : "-";

                TimeZone = string.Format("{0}{1}{2:D2}:{3:D2}", UtcPreffix, utcOffsetSign,
                    Math.Abs(Device.ReadDateTimeConf.UTCOffsetHours), Math.Abs(Device.ReadDateTimeConf.UTCOffsetMinutes));
            }
        }

        /// <summary>
        /// The raw value is shown unscaled, in metres: 512 becomes "512 m".
        /// </summary>
        private string RenderHeight(ushort rawValue)
        {
            return String.Format("{0} m", rawValue);
        }

        /// <summary>
        /// Removes exactly the handlers attached in the constructor, using the same method groups,
        /// so the device stops updating this view model once it is disposed.
        /// </summary>
        public override void Dispose()
        {
            Device.DateTimeReadEvent -= DeviceDateTimeReadEvent;
            Device.GeoPoistionReadEvent -= DeviceGeoPoistionReadEvent;
            Device.DeviceDataReadEvent -= DeviceDeviceDataReadEvent;
        }

        /// <summary>
        /// Refresh results reach this view model only through the subscribed events. The help
        /// resource name is passed with its {0} placeholder still unfilled.
        /// </summary>
        public override void OnEnter()
        {
            Device.ScheduleGeneralDataRefresh();
            _helpDisplayer.DisplayHelp(_helpDisplayer.HelpUtils.GetHelpSource("Extension.Calbevio.Help.CalbevioHelpGeneral_{0}.html"));
        }
    }
}
