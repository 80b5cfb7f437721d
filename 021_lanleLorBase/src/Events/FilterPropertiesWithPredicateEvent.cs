/*
 * Prism events whose payload is a delegate that filters a DeviceInfoProperty sequence; the sealed
 * subtype adds no members, but Prism gives each event type its own instance.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.Base.Events
{
    public delegate IEnumerable<DeviceInfoProperty> FilterListDelegate(IEnumerable<DeviceInfoProperty> source);

    public sealed class FilterPropertiesWithPredicateEventAndNotResettingCommunication : FilterPropertiesWithPredicateEvent
    {

    }

    public class FilterPropertiesWithPredicateEvent : CompositePresentationEvent<FilterListDelegate>
    {

    }
}
