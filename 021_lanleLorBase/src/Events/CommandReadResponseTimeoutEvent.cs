/*
 * Prism composite event with a string payload and no members of its own.
 */
using Microsoft.Practices.Prism.Events;

namespace lanleLor.Base.Events
{
    public class CommandReadResponseTimeoutEvent : CompositePresentationEvent<string>
    {
       
    }
}
