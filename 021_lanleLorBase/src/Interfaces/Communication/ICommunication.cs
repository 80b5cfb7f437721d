using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Base.Interfaces
{
    /// <summary>
    /// The communication channel to the device: which device access (bus or simulation) is in use.
    /// </summary>
    public interface ICommunication
    {
        IDeviceAccess DeviceAccess { get; set; }

        /// <summary>True while the device access is the simulation (a simulated device instead of the bus).</summary>
        bool SimulationEnabled { get; }
    }
}

namespace lanleLor.Base.Interfaces.Communication
{
    /// <summary>
    /// Decides what happens when a communication command fails.
    /// </summary>
    public interface ICommunicationSituationHandler
    {
        bool ShouldContinueAfterFirstFailure(ICommunicationCommand communicationCommand);
        bool ShouldAttemptAgainAfterFailure(ICommunicationCommand communicationCommand, int numberOfExecutions);
    }
}
