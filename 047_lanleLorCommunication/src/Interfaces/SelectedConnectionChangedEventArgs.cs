/*
 * Event data for SelectedConnectionChanged holding the newly selected interface, set only by the
 * constructor; it is null when null was selected.
 */
using System;
using lanleLor.Base.Interfaces;

namespace lanleLor.Communication.Interfaces
{
    public class SelectedConnectionChangedEventArgs : EventArgs
    {
        public SelectedConnectionChangedEventArgs(IConnectionInterface connectionInterface)
        {
            NewSelectedConnectionInterface = connectionInterface;
        }

        public IConnectionInterface NewSelectedConnectionInterface { get; private set; }
    }
}
