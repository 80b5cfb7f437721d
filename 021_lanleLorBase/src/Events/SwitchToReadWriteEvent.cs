using Microsoft.Practices.Prism.Events;

namespace lanleLor.Base.Events
{
    /// <summary>
    /// Published when the connection switches between read-only (display) mode and read/write
    /// (configuration) mode; the payload is true for read-only.
    /// </summary>
    public class SwitchToReadWriteEvent : CompositePresentationEvent<bool>
    {
    }
}
