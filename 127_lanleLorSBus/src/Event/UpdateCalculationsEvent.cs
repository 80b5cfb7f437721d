using Microsoft.Practices.Prism.Events;

namespace lanleLor.SBus.Event
{
    /// <summary>
    /// Published after a strand recalculated its powers and voltages.
    /// </summary>
    public class UpdateCalculationsEvent : CompositePresentationEvent<object>
    {
    }
}
