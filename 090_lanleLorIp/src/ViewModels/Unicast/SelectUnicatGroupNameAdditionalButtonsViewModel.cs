/*
 * Holds the button state for the naming step: visibilities for Create, Done and Cancel plus an
 * enable flag, with each button forwarding to a callback supplied by the owner. Create and Cancel
 * start Visible, the Visibility enum's zero value, while Done starts Collapsed. Accepting a name
 * leaves only Done showing before the create callback runs.
 */
using System;
using System.Windows;
using lanleLor.Base.ViewModels;

namespace lanleLor.Ip.ViewModels.Unicast
{
    public class SelectUnicatGroupNameAdditionalButtonsViewModel : ViewModelBase
    {
        /// <summary>
        /// Set by the owner's name validation; this class only stores it and raises change
        /// notifications.
        /// </summary>
        private bool _canAcceptUnicastGroupName;
        private readonly Action _actionOnClick;
        private readonly Action _actionOnDone;
        private readonly Action _actionOnCancel;
        private Visibility _createButtonVisibility;
        private Visibility _cancelButtonVisibility;

        public Visibility CreateButtonVisibility
        {
            get { return _createButtonVisibility; }
            set
            {
                _createButtonVisibility = value;
                OnPropertyChanged("CreateButtonVisibility");
            }
        }

        public Visibility DoneButtonVisibility
        {
            get { return _doneButtonVisibility; }
            set
            {
                _doneButtonVisibility = value;
                OnPropertyChanged("DoneButtonVisibility");
            }
        }

        public Visibility CancelButtonVisibility
        {
            get { return _cancelButtonVisibility; }
            set
            {
                _cancelButtonVisibility = value;
	            OnPropertyChanged("CancelButtonVisibility");
            }
        }

        public bool CanAcceptUnicastGroupName
        {
            get { return _canAcceptUnicastGroupName; }
            set
            {
                _canAcceptUnicastGroupName = value;
                OnPropertyChanged("CanAcceptUnicastGroupName");
            }
        }

	    /// <summary>
	    /// Field initializers run at construction regardless of where they are declared, so Done
	    /// starts hidden.
	    /// </summary>
	    private Visibility _doneButtonVisibility = Visibility.Collapsed;

        /// <summary>
        /// Callbacks are stored without checks; a null one throws NullReferenceException when its
        /// button method calls Invoke.
        /// </summary>
        public SelectUnicatGroupNameAdditionalButtonsViewModel(Action actionOnClick, Action actionOnDone, Action actionOnCancel)
        {
            _actionOnClick = actionOnClick;
            _actionOnDone = actionOnDone;
	        _actionOnCancel = actionOnCancel;
        }

        public void AcceptUnicastGroupName()
        {
            // The buttons are switched before the callback runs, so the switch has already been
            // notified even if the callback throws.
            CreateButtonVisibility = Visibility.Collapsed;
            DoneButtonVisibility = Visibility.Visible;
            CancelButtonVisibility = Visibility.Collapsed;
            _actionOnClick.Invoke();
        }

        public void Done()
        {
            // Done and Cancel only forward to their callbacks; they change no visibility.
            _actionOnDone.Invoke();
        }

		public void Cancel()
		{
			_actionOnCancel.Invoke();
		}
    }
}
