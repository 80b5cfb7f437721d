/*
 * Row model for one unicast address. Setting Address parses it and marks the row IsValid when the
 * group manager finds the device in its catalogue, and IsNew otherwise.
 */
using System;
using System.Net;
using lanleLor.Base.ViewModels;
using lanleLor.Ip.IPRS30;

namespace lanleLor.Ip.ViewModels.Unicast
{
    public class UnicastAddressViewModel : ViewModelBase
    {
        /// <summary>
        /// Index is stored as text and never checked.
        /// </summary>
        private string _index;
        private string _address;
        private AddressState _addressState;
	    private readonly IUnicastGroupManager _unicastGroupManager;

	    public UnicastAddressViewModel(IUnicastGroupManager unicastGroupManager)
	    {
		    _unicastGroupManager = unicastGroupManager;
	    }

		public string Index
        {
            get { return _index; }
            set
            {
                _index = value;
                OnPropertyChanged("Index");
            }
        }

        public string Address
        {
            get { return _address; }
            set
            {
                _address = value;
                // IPAddress.Parse throws for null or unparsable text. By then _address already
                // holds the new value, but AddressState and the Address notification are skipped.
                var ipAddress = IPAddress.Parse(value);
                // AddressState raises its own notification before the Address notification fires.
                AddressState = _unicastGroupManager.CheckIfDeviceIsPresentInCatalogue(ipAddress) ? AddressState.IsValid : AddressState.IsNew;
                OnPropertyChanged("Address");
            }
        }

        public AddressState AddressState
        {
            get { return _addressState; }
            set
            {
                _addressState = value;
                OnPropertyChanged("AddressState");
            }
        }
    }
}
