using System;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;

namespace lanleLor.Base.Device
{
    /// <summary>
    /// The model of a connected device that an extension works with: it reads and writes the device
    /// through the communication controller and tells bound views about its changes.
    /// </summary>
    public abstract class Device : NotifyPropertyChanged, IDisposable
    {
        protected Device(ICommunicationController communicationController)
        {
            CommunicationController = communicationController;
        }

        public ICommunicationController CommunicationController { get; }

        /// <summary>Drops the operations queued for the device (the cyclic ones too).</summary>
        public virtual void ClearCommunication()
        {
            CommunicationController.Clear(false);
        }

        public virtual void Dispose()
        {
        }
    }
}
