/*
 * Wraps an IP address so it can be edited as text and sorted byte by byte. Setting the text parses
 * it into the address, and that raises a change notification.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;

namespace lanleLor.Utils
{
    public class IPAddressComparableWrapper : IComparable, INotifyPropertyChanged
    {
        public IPAddress _ipAddress;

        public string RenderedIPAddress
        {
            get
            { return IPAddress.ToString(); }
            set
            {
                IPAddress ipAddress;
                // Text that does not parse is ignored, and the previous address is kept.
                if (IPAddress.TryParse(value, out ipAddress) == true)
                {
                    this.IPAddress = ipAddress;
                }
            }
        }
        public IPAddress IPAddress
        {
            get { return _ipAddress; }
            set
            {
                _ipAddress = value;
                OnPropertyChanged("IPAddress");
            }
        }

        public int CompareTo(object obj)
        {
            IPAddressComparableWrapper other = obj as IPAddressComparableWrapper;
            // A null or non-wrapper argument makes this instance sort first.
            if (other == null) return -1;
            var left = this.IPAddress.GetAddressBytes();
            var right = other.IPAddress.GetAddressBytes();
            var first = left.Zip(right, (i, j) => new { X = i, Y = j }).FirstOrDefault(it => it.X.CompareTo(it.Y) != 0);
            if (first != null)
            {
                return first.X.CompareTo(first.Y);
            }
            return 0;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
    }

}
