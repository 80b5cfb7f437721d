/*
 * Holds the shared admin flag and the datapoint-display flag that depends on it, raising change
 * notifications for both. It also recognises the key sequence P, U, G one key at a time through
 * IsCompletedBy.
 */
using JaldeMex.Omega.Common.Toolkit;
using System.Collections.Generic;
using System.Windows.Input;

namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    /// <summary>
    /// Singleton KonamiCode
    /// </summary>
    public class KonamiCode : NotifyPropertyChangedBase
    {
        private static KonamiCode instance = new KonamiCode();
        private readonly List<Key> Konami = new List<Key>() { Key.P, Key.U, Key.G };
        private bool isAdmin;
        private bool showDatapoints;

        public KonamiCode() { this.myIndex = -1; }

        public static KonamiCode Instance
        {
            get { return instance; }
        }

        public bool IsAdmin
        {
            get { return isAdmin; }
            set
            {
                isAdmin = value;
                this.OnPropertyChanged("IsAdmin");
                // ShowDatapoints is derived from IsAdmin, so its change is announced here as well;
                // otherwise listeners would keep the old derived value.
                this.OnPropertyChanged("ShowDatapoints");
            }
        }

        public bool ShowDatapoints
        {
            // This reads false whenever IsAdmin is false, even if the stored flag is true. Setting
            // IsAdmin back to true exposes the stored value again.
            get { return IsAdmin && showDatapoints; }
            set
            {
                showDatapoints = value;
                this.OnPropertyChanged("ShowDatapoints");
            }
        }

        private int myIndex { get; set; }

        /// <summary>
        /// Determines whether the key completes the key sequence.
        /// </summary>
        /// <param name="myKey">The pressed key.</param>
        /// <returns>True if the sequence is completed, else false.</returns>
        public bool IsCompletedBy(Key myKey)
        {
            // myIndex is the position of the last matched key, and -1 means none. A key equal to
            // the next expected one advances, a key equal to the first restarts at 0, and the
            // final branch resets to -1. From -1, P, U, G gives 0, 1, 2 and completes; P, P, U, G
            // also completes because the second P restarts.
            if (Konami[this.myIndex + 1] == myKey)
            {
                this.myIndex = this.myIndex + 1;
            }
            else if (this.myIndex == 1 && myKey == Key.Up)
            {

            }
            else if (Konami[0] == myKey)
            {
                this.myIndex = 0;
            }
            else
            {
                this.myIndex = -1;
            }

            if (this.myIndex == Konami.Count - 1)
            {
                // The reset comes before returning, so the next call starts a fresh sequence and
                // the index never moves past the last element.
                this.myIndex = -1;
                return true;
            }

            return false;
        }
    }
}
