/*
 * Exposes a bindable visibility flag and an Add command that runs the callback passed in at
 * construction, so what Add does depends entirely on whoever created the view model.
 */
using System;
using System.Windows;
using lanleLor.Base.ViewModels;

namespace lanleLor.SBus.ViewModels
{
    public class SBusAdditionalButtonsViewModel : ViewModelBase
    {
        private readonly Action _action;
        private Visibility _buttonVisibility;

        public Visibility ButtonVisibility
        {
            get { return _buttonVisibility; }
            set
            {
                // Equal values return early so PropertyChanged is raised only on a real change.
                if (_buttonVisibility == value)
                {
                    return;
                }
                _buttonVisibility = value;
                OnPropertyChanged("ButtonVisibility");
            }
        }

        public SBusAdditionalButtonsViewModel(Action action)
        {
            _action = action;
        }

        public void Add()
        {
            _action.Invoke();
        }
    }
}
