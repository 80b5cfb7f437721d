/*
 * Represents one value memory of the station: its configuration (in use, stored value type, store
 * cycle and source channel) and the values read from it. The constructor finds the matching logger
 * configuration on the device and applies it. Later ApplyLoggerData calls, routed here by the tab
 * view model, add or update one item per reported slot. Each raw value is scaled using the source
 * channel remembered from the configuration. The item list is an ObservableCollection bound to the
 * view, so new items are added on the UI dispatcher.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Extension.Calbevio.Localization;
using Extension.Calbevio.Model;
using lanleLor.AnalogDevice;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.Base;
using System.Globalization;
using System.Linq;
using lanleLor.Base.ViewModels;

namespace Extension.Calbevio.ViewModels
{
    public class MemoryValueViewModel : ViewModelBase
    {
        public const int NumberOfMemoryValueItems = 24;

        private Visibility _memoryValuesVisibility;
        private Status _valueMemoryStatus;
        private string _storeValueType;
        private readonly ICalbevioScallingService _calbevioScallingService;
        private string _storeCycle;
        private string _source;
        /// <summary>
        /// Sample channel from the last applied configuration, which selects the scaling for every
        /// logger value. It stays 0 until a configuration is applied.
        /// </summary>
        private int _sourceId;
        private int _numberOfValuesInMemory;

        public MemoryValueViewModel(string valueMemoryHeader, int loggerIndex, ICalbevioDevice device, ICalbevioScallingService calbevioScallingService)
        {
            Caption = valueMemoryHeader;
            ValueMemoryLabel = valueMemoryHeader;
            MemoryValues = new ObservableCollection<MemoryValueItemViewModel>();
            // Counts the still-empty collection, so the total starts at 0.
            NumberOfValuesInMemory = MemoryValues.Count();
            MemoryValuesVisibility = Visibility.Collapsed;
            _calbevioScallingService = calbevioScallingService;

            // loggerIndex is one-based while InstanceNumber is zero-based, so panel 1 uses
            // instance 0. When no configuration matches, the labels stay null and the values list
            // stays collapsed.
            var loggerConfiguration = device.LoggerConfigurations.FirstOrDefault(lc => lc.InstanceNumber == loggerIndex - 1);
            if (loggerConfiguration != null)
            {
                ApplyLoggerConfiguration(loggerConfiguration);
            }
        }

        public string ValueMemoryLabel { get; private set; }

        public Status ValueMemoryStatus 
        {
            get
            {
                return _valueMemoryStatus;
            }
            set
            {
                _valueMemoryStatus = value;
                OnPropertyChanged("ValueMemoryStatus"); 
            }
        }

        public string Source
        {
            get
            {
                return _source;
            }
            set
            {
                _source = value;
                OnPropertyChanged("Source"); 
            }
        }

        public string StoreValueType
        {
            get
            {
                return _storeValueType;
            }
            set
            {
                _storeValueType = value;
                OnPropertyChanged("StoreValueType"); 
            }
        }

        public Visibility MemoryValuesVisibility
        {
            get
            {
                return _memoryValuesVisibility;
            }
            set
            {
                _memoryValuesVisibility = value;
                OnPropertyChanged("MemoryValuesVisibility");
            }
        }

        public string StoreCycle
        {
            get
            {
                return _storeCycle;
            }
            set
            {
                _storeCycle = value;
                OnPropertyChanged("StoreCycle");
            }
        }

        public int NumberOfValuesInMemory
        {
            get
            {
                return _numberOfValuesInMemory;
            }
            set
            {
                _numberOfValuesInMemory = value;
                OnPropertyChanged("NumberOfValuesInMemory");
            }
        }

        public ObservableCollection<MemoryValueItemViewModel> MemoryValues { get; private set; }

        /// <summary>
        /// Must run before logger data arrives, or values are scaled with channel 0. The values
        /// list is shown only when the memory's status is Ok.
        /// </summary>
        public void ApplyLoggerConfiguration(LoggerConfiguration loggerConfiguration)
        {
            ValueMemoryStatus = loggerConfiguration.InUse.ToStatus();
            StoreValueType = LocalizableStrings.Messages[loggerConfiguration.StoreValueType.ToString()].ToString();
            StoreCycle = RenderStoreCycle(loggerConfiguration.StoreCycle);
            Source = RenderSource(loggerConfiguration.SampleChannel);
            _sourceId = loggerConfiguration.SampleChannel;
            MemoryValuesVisibility = ValueMemoryStatus == Status.Ok ? Visibility.Visible : Visibility.Collapsed;
        }

        public void ApplyLoggerData(LoggerData loggerData)
        {
            // Records not marked valid are dropped without touching the list.
            if (loggerData.ItemValid)
            {
                // Items are keyed by the device's item index, so a repeated index updates the
                // existing item instead of adding a second one.
                var memoryValueItem = MemoryValues.FirstOrDefault(m => m.Index == loggerData.ItemIndex);

                if (memoryValueItem == null)
                {
                    Action appendMemoryValues = delegate
                                                    {
                                                        var item = new MemoryValueItemViewModel(loggerData.ItemIndex) { Label = LocalizableStrings.Messages["Value"].ToString() };
                                                        MemoryValues.Add(item);
                                                        memoryValueItem = item;
                                                    };

                    // Invoke runs synchronously on the UI dispatcher, so memoryValueItem is
                    // assigned before the next line reads it.
                    Application.Current.Dispatcher.Invoke(appendMemoryValues);
                }
                
                // The service scales the raw value for the stored source channel before it is
                // turned into text.
                memoryValueItem.Value = _calbevioScallingService.ScaleMemoryValue(_sourceId, loggerData.Value).ToString();

                memoryValueItem.DayOfWeekAndTime = loggerData.ToString();

                // Counted after any addition, so a new slot raises the displayed total by one.
                NumberOfValuesInMemory = MemoryValues.Count;
            }
        }

        /// <summary>
        /// 0 means external trigger and 1 is shown in hours. 10, 30 and 60 are shown in minutes, so
        /// 30 gives "30 " plus the localised minutes word. Any other value is shown as the bare
        /// number.
        /// </summary>
        private string RenderStoreCycle(byte storeCycleRaw)
        {
            switch (storeCycleRaw)
            {
                case 0:
                    return LocalizableStrings.Messages["ExternalTrigger"].ToString();
                case 1:
                    return storeCycleRaw + " " + lanleLor.AnalogDevice.Localization.LocalizableStrings.Messages["Hour"];
                case 10:
                case 30:
                case 60:
                    return storeCycleRaw + " " + lanleLor.AnalogDevice.Localization.LocalizableStrings.Messages["Minutes"];
                default:
                    return storeCycleRaw.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Maps the sample channel to a localised sensor name. Channels 4 and 6, and anything above
        /// 8, fall through to the literal "Unknown", which is not localised.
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
