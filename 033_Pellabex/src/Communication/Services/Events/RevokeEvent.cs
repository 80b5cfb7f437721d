/*
 * Prism publish-subscribe event carrying a bool payload, with no members of its own.
 */
using Microsoft.Practices.Prism.Events;

namespace Pellabex.Communication.Services.Events
{
    public class RevokeEvent : CompositePresentationEvent<bool>
    {
    }
}
