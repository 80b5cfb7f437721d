/*
 * Shows one value memory: its configuration (in use, stored value type, store cycle, source
 * channel) and the list of readings logged into it. The constructor looks up this memory's
 * configuration on the device and applies it. Readings are added later by ApplyLoggerData, which
 * the tab view model calls for each logger record. The reading list is created once and only
 * grows, with one row per distinct item index, and the count property follows it. The source
 * channel saved from the configuration decides how raw logged values are scaled.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using lanleLor.AnalogDevice;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.Base;
using lanleLor.Base.ViewModels;
using lanleLor.Calbevio.Localization;
using lanleLor.Calbevio.Model;

namespace lanleLor.Calbevio.ViewModels
{
    public class MemoryValueViewModel : ViewModelBase
    {
        private readonly ICalbevioScallingService _calbevioScallingService;
        #region Public Properties

        public const int NumberOfMemoryValueItems = 24;
        private Visibility _memoryValuesVisibility;
        private Status _valueMemoryStatus;
        private string _storeValueType;

        private ObservableCollection<MemoryValueItemViewModel> _memoryValues;
        private string _storeCycle;
        private string _source;
        /// <summary>
        /// Sample channel from the last applied configuration, passed to the scaling service for
        /// each reading. It is 0 until a configuration is applied.
        /// </summary>
        private int _sourceId;
        private int _numberOfValuesInMemory;

        #endregion

        #region Constructor

        /// <summary>
        /// loggerIndex is one-based, so memory 1 takes the configuration whose InstanceNumber is 0.
        /// Without a matching configuration the memory keeps its default status and its readings
        /// stay collapsed.
        /// </summary>
        public MemoryValueViewModel(string valueMemoryHeader, int loggerIndex,ICalbevioDevice device, ICalbevioScallingService calbevioScallingService)
        {
            Caption = valueMemoryHeader;
            ValueMemoryLabel = valueMemoryHeader;
            _memoryValues = new ObservableCollection<MemoryValueItemViewModel>();
            // Always 0 here because the collection was just created.
            NumberOfValuesInMemory = _memoryValues.Count();
            MemoryValuesVisibility = Visibility.Collapsed;
            _calbevioScallingService = calbevioScallingService;

            var loggerConfig = device.LoggerConfigurations.FirstOrDefault(lc => lc.InstanceNumber == loggerIndex - 1);

            if (loggerConfig != null)
            {
                ApplyLoggerConfiguration(loggerConfig);
            }
        }

        #endregion

        public string ValueMemoryLabel { get; private set; }

        public Status ValueMemoryStatus
        {
            get { return _valueMemoryStatus; }
            set
            {
                _valueMemoryStatus = value;
                OnPropertyChanged("ValueMemoryStatus");
            }
        }

        public string Source
        {
            get { return _source; }
            set
            {
                _source = value;
                OnPropertyChanged("Source");
            }
        }

        public string StoreValueType
        {
            get { return _storeValueType; }
            set
            {
                _storeValueType = value;
                OnPropertyChanged("StoreValueType");
            }
        }

        public Visibility MemoryValuesVisibility
        {
            get { return _memoryValuesVisibility; }
            set
            {
                _memoryValuesVisibility = value;
                OnPropertyChanged("MemoryValuesVisibility");
            }
        }

        public string StoreCycle
        {
            get { return _storeCycle; }
            set
            {
                _storeCycle = value;
                OnPropertyChanged("StoreCycle");
            }
        }

        public int NumberOfValuesInMemory
        {
            get { return _numberOfValuesInMemory; }
            set
            {
                _numberOfValuesInMemory = value;
                OnPropertyChanged("NumberOfValuesInMemory");
            }
        }

        public ObservableCollection<MemoryValueItemViewModel> MemoryValues
        {
            get { return _memoryValues; }
            private set { _memoryValues = value; }
        }

        public void ApplyLoggerConfiguration(LoggerConfiguration loggerConfiguration)
        {
            ValueMemoryStatus = loggerConfiguration.InUse.ToStatus();
            StoreValueType = LocalizableStrings.Messages[loggerConfiguration.StoreValueType.ToString()].ToString();
            StoreCycle = RenderStoreCycle(loggerConfiguration.StoreCycle);
            Source = RenderSource(loggerConfiguration.SampleChannel);
            _sourceId = loggerConfiguration.SampleChannel;
            // The readings list is visible only while the memory is in use; any other status
            // collapses it.
            MemoryValuesVisibility = ValueMemoryStatus == Status.On ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Invalid records are dropped. A valid record updates the row with the same item index, or
        /// creates that row the first time the index appears, so a repeated index overwrites a row
        /// instead of adding one.
        /// </summary>
        public void ApplyLoggerData(LoggerData loggerData)
        {
            if (loggerData.ItemValid)
            {
                var memoryValueItem = MemoryValues.FirstOrDefault(m => m.Index==loggerData.ItemIndex);

                if (memoryValueItem == null)
                {
                    // The bound collection is changed on the UI dispatcher. Invoke waits until the
                    // lambda has run, so memoryValueItem is assigned before the lines below use
                    // it.
                    Application.Current.Dispatcher.Invoke(() => MemoryValues.Add((memoryValueItem = new MemoryValueItemViewModel(loggerData.ItemIndex) {Label = LocalizableStrings.Messages["Value"].ToString()})));
                }

                // Scaling uses this memory's source channel, so the same raw value can be shown
                // differently in different memories.
                memoryValueItem.Value = _calbevioScallingService.ScaleMemoryValue(_sourceId, loggerData.Value).ToString();
                memoryValueItem.DayOfWeekAndTime = loggerData.ToString();
                // Equals the number of distinct item indexes seen so far.
                NumberOfValuesInMemory = MemoryValues.Count;
            }

        }

        /// <summary>
        /// Maps the raw store cycle: 0 is an external trigger, 1 is one hour, and 10, 30 and 60 are
        /// minutes. For example, 30 gives "30" followed by the localized word for minutes. Any
        /// other value is shown as the bare number.
        /// </summary>
        private string RenderStoreCycle(byte storeCycleRaw)
        {
            switch (storeCycleRaw)
            {
                case 0:
                    return LocalizableStrings.Messages["ExternalTrigger"].ToString();
                case 1:
                    return storeCycleRaw + " " + AnalogDevice.Localization.LocalizableStrings.Messages["Hour"];
                case 10:
                case 30:
                case 60:
                    return storeCycleRaw + " " + AnalogDevice.Localization.LocalizableStrings.Messages["Minutes"];
                default:
                    return storeCycleRaw.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Source channels 0 to 3, 5, 7 and 8 have localized names; 4, 6 and every other number
        /// give the literal "Unknown", which is not localized.
        /// </summary>
        private string RenderSource(byte source)
        {
            switch (source)
            {
                case 0:
                    return LocalizableStrings.Messages["BrightnessRight"].ToString();
                case 1:
                    return LocalizableStrings.Messages["BrightnessCenter"].ToString();
                case 2:
                    return LocalizableStrings.Messages["BrightnessLeft"].ToString();
                case 3:
                    return LocalizableStrings.Messages["TwilightSensor"].ToString();
                case 5:
                    return LocalizableStrings.Messages["Temperature"].ToString();
                case 7:
                    return LocalizableStrings.Messages["WindSpeedSensor"].ToString();
                case 8:
                    return LocalizableStrings.Messages["Pt1000"].ToString();
                default:
                    return "Unknown";
            }
        }
    }
}
