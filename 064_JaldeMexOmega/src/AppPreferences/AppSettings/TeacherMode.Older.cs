/*
 * Holds the shared teacher flag with change notification. It also recognises the key sequence T,
 * E, S, T one key at a time, with the same matching scheme as KonamiCode.
 */
using System.Collections.Generic;
using JaldeMex.Omega.Common.Toolkit;
using System.Windows.Input;

namespace JaldeMex.Omega.AppPreferences.AppSettings
{
    /// <summary>
    /// Singleton TeacherMode
    /// </summary>
    public class TeacherMode : NotifyPropertyChangedBase
    {
        private static readonly TeacherMode instance = new TeacherMode();
        private readonly List<Key> Konami = new List<Key>() { Key.T, Key.E, Key.S, Key.T };
        private bool isTeacher = false;

        public TeacherMode() { this.myIndex = -1; }

        public static TeacherMode Instance
        {
            get { return instance; }
        }

        public bool IsTeacher
        {
            get { return isTeacher; }
            set
            {
                isTeacher = value;
                this.OnPropertyChanged("IsTeacher");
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
            // The next-element test runs before the restart test, which matters because T is both
            // first and last: after T, E, S, a final T completes at index 3 instead of restarting
            // at 0. From -1, T, T, E, S, T also completes, because the second T restarts at 0.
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
                // The reset comes before returning, so the next sequence is matched from the
                // beginning.
                this.myIndex = -1;
                return true;
            }

            return false;
        }
    }
}
