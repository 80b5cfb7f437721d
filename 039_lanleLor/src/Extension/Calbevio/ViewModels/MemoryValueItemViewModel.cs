/*
 * One stored memory value with its display text. Index identifies the slot the device reported and
 * is fixed at construction; Value starts as "-".
 */
using System;
using lanleLor.Base.ViewModels;

namespace Extension.Calbevio.ViewModels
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

        public byte Index { get; private set; }

        public string Label { get; internal set; }

        public string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged("Value");
            }
        }

        public DateTime Timestamp  { get; private set; }

        /// <summary>
        /// The getter joins the label, the index padded to two digits and the stored text. For
        /// example, Label "Value", Index 3 and text T give "Value 03 - T".
        /// </summary>
        public string DayOfWeekAndTime
        {
            get { return string.Format("{0} {1:D2} - {2}",Label,Index,_dayOfWeekAndTime); }
            set
            {
                _dayOfWeekAndTime = value;
                OnPropertyChanged("DayOfWeekAndTime");
            }
        }
    }
}
