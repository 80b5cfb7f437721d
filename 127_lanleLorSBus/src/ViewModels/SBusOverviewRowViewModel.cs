using lanleLor.Base.ViewModels;

namespace lanleLor.SBus.ViewModels
{
    /// <summary>
    /// One line of the overview: a figure of the whole bus checked against its limit.
    /// </summary>
    public abstract class SBusOverviewRowViewModel : ViewModelBase
    {
        private double _value;

        public abstract string Caption { get; }

        public abstract string ValueDescription { get; }

        public abstract bool? IsCorrect { get; }

        public double Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged("Value");
                OnPropertyChanged("ValueDescription");
                OnPropertyChanged("IsCorrect");
            }
        }
    }
}
