/*
 * Timer contract that raises OnTimeout; it is started with a simulation flag and can be reset or
 * stopped.
 */
using System;

namespace lanleLor.Communication.Interfaces
{
    public interface IConnectionDisconnectTimer
    {
        int MaximumConnectionTimeInMiliseconds { get; }

        event EventHandler OnTimeout;

        void StartDisconnectTimer(bool isSimulationModeOn);

        void ResetDisconnectTimer();

        void StopDisconnectTimer();
    }
}
