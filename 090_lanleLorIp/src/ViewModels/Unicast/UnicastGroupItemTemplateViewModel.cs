/*
 * Editable template row where the user types an IPv4 address to add to a unicast group. Every
 * change to IPAddressText revalidates it and sets IsValid, which toggles the accept button and
 * warning image in opposite directions and sets a localized warning. Accepting adds the address to
 * the group, removes this row from the parent's Items, and publishes a results presenter on the
 * busy-indicator event. Cancelling only removes the row.
 */
using System.Net;
using System.Text.RegularExpressions;
using System.Windows;
using lanleLor.Ip.IPRS30.Types;
using lanleLor.Base.Events;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Localization;
using lanleLor.Ip.IPRS30;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.Ip.ViewModels.Unicast
{
    public class UnicastGroupItemTemplateViewModel : UnicastGroupItemViewModel
    {
        private const string IpAddressPattern = @"^((25[0-5]|2[0-4]\d|1\d\d|[1-9]\d|\d)\.){3}(25[0-5]|2[0-4]\d|1\d\d|[1-9]\d|\d)$";

        private readonly UnicastGroupViewModel _parent;
        private readonly IUnicastGroupManager _unicastGroupManager;
        private readonly IEventAggregator _eventAggregator;
        private readonly UnicastGroup _unicastGroup;
        private bool _isValid;
        private string _ipAddress;
        private Visibility _warningImageVisibility;
        private string _warningMessage = string.Empty;
        private Visibility _acceptButtonVisibility = Visibility.Hidden;

        public UnicastGroupItemTemplateViewModel(UnicastGroupViewModel parent, IUnicastGroupManager unicastGroupManager, UnicastGroup unicastGroup, IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _parent = parent;
            _unicastGroupManager = unicastGroupManager;
            _unicastGroup = unicastGroup;
            // Starting with an empty string rather than null keeps Regex.IsMatch from throwing and
            // runs validation once. The row therefore opens invalid, with the incorrect-address
            // warning shown and the accept button hidden.
            IPAddressText = string.Empty;
        }

        public bool IsValid
        {
            get { return _isValid; }
            set
            {
                _isValid = value;
                // Accept and warning always take opposite states: a valid address gives accept
                // Visible and warning Hidden.
                AcceptButtonVisibility = value ? Visibility.Visible : Visibility.Hidden;
                WarningImageVisibility = value ? Visibility.Hidden : Visibility.Visible;
                OnPropertyChanged("IsValid");
            }
        }

        public string WarningMessage
        {
            get { return _warningMessage; }
            private set
            {
                _warningMessage = value;
                OnPropertyChanged("WarningMessage");
            }
        }

        public Visibility AcceptButtonVisibility
        {
            get { return _acceptButtonVisibility; }
            set
            {
                _acceptButtonVisibility = value;
                OnPropertyChanged("AcceptButtonVisibility");
            }
        }

        public Visibility WarningImageVisibility
        {
            get { return _warningImageVisibility; }
            set
            {
                _warningImageVisibility = value;
                OnPropertyChanged("WarningImageVisibility");
            }
        }

        public string IPAddressText
        {
            get { return _ipAddress; }
            set
            {
                _ipAddress = value;
                OnPropertyChanged("IPAddressText");
                IPAddress ipAddress;
                // The regex limits input to a dotted quad; TryParse alone would also accept
                // shorter forms such as 10.1, or IPv6 text.
                if (Regex.IsMatch(value, IpAddressPattern) && IPAddress.TryParse(value, out ipAddress))
                {
                    // An address already in the catalogue is rejected; only addresses unknown to
                    // the catalogue can be entered by hand.
                    var deviceIsPresent = _unicastGroupManager.CheckIfDeviceIsPresentInCatalogue(ipAddress);
                    if (deviceIsPresent)
                    {
                        IsValid = false;
                        WarningMessage = LocalizableStrings.Instance.GetString("IpAddressCannotBeAddedManually");
                    }
                    else
                    {
                        IsValid = true;
                        WarningMessage = string.Empty;
                    }
                }
                else
                {
                    IsValid = false;
                    WarningMessage = LocalizableStrings.Instance.GetString("IpAddressIsIncorrect");
                }
            }
        }

		public void AcceptIpAddress()
		{
            // Parse relies on the text having passed validation; AcceptButtonVisibility is Visible
            // only while IsValid is true.
            var ipAddress = IPAddress.Parse(IPAddressText);
		    var results = _unicastGroup.Add(ipAddress);
		    // The row removes itself from the parent's collection before the results are
		    // published.
		    _parent.Items.Remove(this);
		    _eventAggregator.GetEvent<BusyIndicatorViewModelEvent>().Publish(new UnicastResultsPresenterViewModel(_eventAggregator, results));
		}

		public void Cancel()
		{
			_parent.Items.Remove(this);
		}
    }
}
