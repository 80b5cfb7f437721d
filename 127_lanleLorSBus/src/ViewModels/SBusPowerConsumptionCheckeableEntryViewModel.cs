/*
 * Adds a checked flag to a consumption entry and announces each change twice: through
 * property-changed notification for bindings and through the CheckedChanged event for listeners.
 */
using System;

namespace lanleLor.SBus.ViewModels
{
    public class SBusPowerConsumptionCheckeableEntryViewModel : SBusPowerConsumptionEntryViewModel
    {
        private bool _isChecked;

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Assigning the current value returns early, so neither notification fires.
                if (_isChecked == value)
                {
                    return;
                }

                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
                RaiseCheckedChanged();
            }
        }

        public SBusPowerConsumptionCheckeableEntryViewModel(string name, double powerConsumption) : base(name, powerConsumption)
        {
        }

        public event EventHandler<EventArgs> CheckedChanged;

        public void RaiseCheckedChanged()
        {
            // Copying to a local keeps the null check and the call on the same delegate if a
            // handler unsubscribes in between.
            var handler = CheckedChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
