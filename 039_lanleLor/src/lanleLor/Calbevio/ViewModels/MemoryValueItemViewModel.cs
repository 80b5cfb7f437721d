/*
 * Holds one logged reading of a value memory: its slot index, the value shown and a timestamp text
 * prefixed with the label. Value starts as "-" until a reading is applied.
 */
using System;
using lanleLor.Base.ViewModels;

namespace lanleLor.Calbevio.ViewModels
{
    public class MemoryValueItemViewModel : ViewModelBase
    {
        private string _value;
        private string _dayOfWeekAndTime;

        public MemoryValueItemViewModel(byte index)
        {
            Value = "-";
            Index = index;
        }
        public string DayOfWeekAndTime
        {
            // Builds the display text on every read. For example, Label "Value", Index 3 and a
            // stored "Mon 12:00" give "Value 03 - Mon 12:00".
            get { return $"{Label} {Index:D2} - {_dayOfWeekAndTime}"; }
            set
            {
                _dayOfWeekAndTime = value;
                OnPropertyChanged("DayOfWeekAndTime");
            }
        }

        public string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged("Value");
            }
        }

        public DateTime Timestamp { get; private set; }

        public byte Index { get; private set; }

        public string Label { get; internal set; }
    }
}
