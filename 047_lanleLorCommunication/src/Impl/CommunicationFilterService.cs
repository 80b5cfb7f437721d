/*
 * Lets callers narrow the set of refreshable device properties by publishing a Prism event. The
 * event's payload is a function that applies the given predicate with Where to whatever property
 * sequence a subscriber passes in. The predicate is not evaluated here. The two methods differ
 * only in the event type they publish, so what each one does depends on that event's subscribers.
 */
using System;
using System.Linq;
using lanleLor.Base;
using lanleLor.Base.Events;
using lanleLor.Communication.Interfaces;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.Communication.Impl
{
    public class CommunicationFilterService : ICommunicationFilterService
    {
        private readonly IEventAggregator _eventAggregator;

        public CommunicationFilterService(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        public void FilterRefreshableProperties(Func<DeviceInfoProperty, bool> predicate)
        {
            _eventAggregator.GetEvent<FilterPropertiesWithPredicateEventAndNotResettingCommunication>().Publish(source => source.Where(predicate));
        }

        public void FilterRefreshablePropertiesAndResetQueueImmediately(Func<DeviceInfoProperty, bool> predicate)
        {
            _eventAggregator.GetEvent<FilterPropertiesWithPredicateEvent>().Publish(source => source.Where(predicate));
        }
    }
}
