/*
 * Base for a captioned set of consumption entries; subclasses supply PowerConsumption and
 * InitSelection, and changes are reported through ConsumptionChanged.
 */
using lanleLor.Base.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace lanleLor.SBus.ViewModels
{
    public abstract class SBusPowerGroupViewModel : ViewModelBase
    {
        protected readonly ICollection<SBusPowerConsumptionEntryViewModel> _entries;

        public ICollection<SBusPowerConsumptionEntryViewModel> Entries => _entries;

        public abstract double PowerConsumption { get; }

        protected SBusPowerGroupViewModel()
        {
            // The list is created once and never replaced, which lets collection initializers add
            // to the get-only Entries.
            _entries = new ObservableCollection<SBusPowerConsumptionEntryViewModel>();
        }

        public abstract void InitSelection();

        public event EventHandler<EventArgs> ConsumptionChanged;

        /// <summary>
        /// Public, so outside callers can raise it; the local copy guards against a handler being
        /// removed between the check and the call.
        /// </summary>
        public void RaiseConsumptionChanged()
        {
            var handler = ConsumptionChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
