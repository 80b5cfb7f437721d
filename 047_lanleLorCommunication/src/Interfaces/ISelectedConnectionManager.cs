/*
 * Tracks the selected connection: SelectConnection takes a connection interface, and
 * SelectedConnectionChanged tells listeners about the change.
 */
using System;
using lanleLor.Base.Interfaces;

namespace lanleLor.Communication.Interfaces
{
    public interface ISelectedConnectionManager
    {
        event EventHandler<SelectedConnectionChangedEventArgs> SelectedConnectionChanged;

        void SelectConnection(IConnectionInterface connectionConfiguration);
    }
}
