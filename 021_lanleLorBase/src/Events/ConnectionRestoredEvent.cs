using Microsoft.Practices.Prism.Events;

namespace lanleLor.Base.Events
{
    /// <summary>
    /// Published when reading from the device succeeds again after a failure.
    /// </summary>
    public class ConnectionRestoredEvent : CompositePresentationEvent<bool>
    {
    }
}
