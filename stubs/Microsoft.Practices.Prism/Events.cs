// Stand-in for Prism 4's event aggregator (Microsoft.Practices.Prism.Events): a plain in-process publish/subscribe.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                EventBase existing;
                if (!_events.TryGetValue(typeof(TEventType), out existing))
                {
                    existing = new TEventType();
                    _events[typeof(TEventType)] = existing;
                }
                return (TEventType)existing;
            }
        }
    }

    public abstract class EventBase
    {
    }

    public class CompositePresentationEvent<TPayload> : EventBase
    {
        private readonly List<Action<TPayload>> _subscribers = new List<Action<TPayload>>();

        public void Subscribe(Action<TPayload> action)
        {
            lock (_subscribers)
                _subscribers.Add(action);
        }

        public void Unsubscribe(Action<TPayload> subscriber)
        {
            lock (_subscribers)
                _subscribers.RemoveAll(s => s == subscriber);
        }

        public void Publish(TPayload payload)
        {
            List<Action<TPayload>> actions;
            lock (_subscribers)
                actions = new List<Action<TPayload>>(_subscribers);
            foreach (var action in actions)
                action(payload);
        }
    }
}
