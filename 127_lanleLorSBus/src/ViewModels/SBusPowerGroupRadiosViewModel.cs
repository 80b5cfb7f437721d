using System.Linq;

namespace lanleLor.SBus.ViewModels
{
    /// <summary>
    /// A power group of which exactly one entry is chosen.
    /// </summary>
    public class SBusPowerGroupRadiosViewModel : SBusPowerGroupViewModel
    {
        private SBusPowerConsumptionEntryViewModel _selectedEntry;

        public string Caption { get; set; }

        public SBusPowerConsumptionEntryViewModel SelectedEntry
        {
            get { return _selectedEntry; }
            set
            {
                if (ReferenceEquals(_selectedEntry, value))
                {
                    return;
                }
                _selectedEntry = value;
                OnPropertyChanged("SelectedEntry");
                OnPropertyChanged("PowerConsumption");
                RaiseConsumptionChanged();
            }
        }

        public override double PowerConsumption
        {
            get { return SelectedEntry?.PowerConsumption ?? 0; }
        }

        public override void InitSelection()
        {
            SelectedEntry = _entries.FirstOrDefault();
        }
    }
}
