/*
 * Tracks a hidden key sequence and holds the admin flag, plus two display options that only count
 * while admin is on. One shared instance is used, and Preferences.Save reads its IsAdmin value.
 */
using JaldeMex.Omega.Common.Toolkit;
using System.Collections.Generic;
using System.Windows.Input;

namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    public class KonamiCode : NotifyPropertyChangedBase
    {
        private static KonamiCode _instance = new KonamiCode();

        private List<Key> _konami = new List<Key>()
                    {
                        Key.P,
                        Key.U,
                        Key.G
                    };

        /// <summary>
        /// Position in _konami of the last matched key, set back to -1 after a full match.
        /// </summary>
        private int _myIndex { get; set; } = -1;

        private bool _showDatapoints;
        private bool _showProductGroupAddressManagement;
        private bool isAdmin;

        public static KonamiCode Instance => _instance;

        public bool IsAdmin
        {
            get { return isAdmin; }
            set
            {
                isAdmin = value;
                OnPropertyChanged("IsAdmin");
                OnPropertyChanged("ShowDatapoints");
            }
        }

        public bool ShowDatapoints
        {
            get
            {
                // The stored choice is kept while IsAdmin is false, so it shows again once admin
                // is turned back on.
                return IsAdmin && _showDatapoints;
            }
            set
            {
                if (_showDatapoints != value)
                {
                    _showDatapoints = value;
                    OnPropertyChanged("ShowDatapoints");
                }
            }
        }

        public bool ShowProductGroupAddressManagement
        {
            get
            {
                return IsAdmin && _showProductGroupAddressManagement;
            }
            set
            {
                _showProductGroupAddressManagement = value;
                OnPropertyChanged("ShowProductGroupAddressManagement");
            }
        }

        /// <summary>
        /// Takes one key per call and returns true on the key that completes P, U, G. Trace from
        /// -1: P sets 0, U sets 1, an Up key is then ignored, and G sets 2, which equals Count - 1,
        /// so the index goes back to -1 and true is returned. A wrong key restarts at 0 if it is P,
        /// and at -1 otherwise. Because of that reset, _myIndex + 1 stays inside the list.
        /// </summary>
        public bool IsCompletedBy(Key myKey)
        {
            if (_konami[_myIndex + 1] == myKey)
            {
                _myIndex++;
            }
            else if (_myIndex == 1 && myKey == Key.Up)
            {
                // Ignore Up key
            }
            else if (_konami[0] == myKey)
            {
                _myIndex = 0;
            }
            else
            {
                _myIndex = -1;
            }

            if (_myIndex == _konami.Count - 1)
            {
                _myIndex = -1;
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
