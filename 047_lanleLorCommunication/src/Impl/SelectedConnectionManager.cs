/*
 * Records the chosen connection interface on the IConnectionController, then tells subscribers
 * through SelectedConnectionChanged.
 */
using System;
using lanleLor.Base.Interfaces;
using lanleLor.Communication.Interfaces;

namespace lanleLor.Communication.Impl
{
    public class SelectedConnectionManager : ISelectedConnectionManager
    {
        private readonly IConnectionController _connectionController;

        public event EventHandler<SelectedConnectionChangedEventArgs> SelectedConnectionChanged;

        public SelectedConnectionManager(IConnectionController connectionController)
        {
            _connectionController = connectionController;
        }

        public void SelectConnection(IConnectionInterface connectionConfiguration)
        {
            // The controller is set first, so handlers that read it already see the new interface.
            // The event fires even when the same interface is selected again.
            _connectionController.SelectedConnectionInterface = connectionConfiguration;
            OnSelectedConnectionChanged(connectionConfiguration);
            
        }

        protected void OnSelectedConnectionChanged(IConnectionInterface connectionInterface)
        {
            // The null-conditional call skips raising when nobody is subscribed.
            SelectedConnectionChanged?.Invoke(this, new SelectedConnectionChangedEventArgs(connectionInterface));
        }
    }
}
