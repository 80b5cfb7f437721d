using System.Collections.Generic;
using System.Linq;

namespace lanleLor.SBus.ViewModels
{
    /// <summary>
    /// A power group of which any entries are ticked; the consumption is the sum of the ticked ones.
    /// </summary>
    public class SBusPowerGroupCheckboxesViewModel : SBusPowerGroupViewModel
    {
        private List<SBusPowerConsumptionCheckeableEntryViewModel> _checkeableEntries = new List<SBusPowerConsumptionCheckeableEntryViewModel>();

        public string Caption { get; set; }

        public IList<SBusPowerConsumptionCheckeableEntryViewModel> CheckeableEntries
        {
            get { return _checkeableEntries; }
        }

        public override double PowerConsumption
        {
            get { return _checkeableEntries.Where(entry => entry.IsChecked).Sum(entry => entry.PowerConsumption); }
        }

        /// <summary>
        /// Builds one unticked box per entry.
        /// </summary>
        public override void InitSelection()
        {
            _checkeableEntries = _entries.Select(entry => new SBusPowerConsumptionCheckeableEntryViewModel(entry.Name, entry.PowerConsumption)).ToList();
            foreach (var entry in _checkeableEntries)
            {
                entry.CheckedChanged += (sender, args) =>
                {
                    OnPropertyChanged("PowerConsumption");
                    RaiseConsumptionChanged();
                };
            }
            OnPropertyChanged("CheckeableEntries");
            OnPropertyChanged("PowerConsumption");
        }
    }
}
