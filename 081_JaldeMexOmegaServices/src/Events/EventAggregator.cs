/*
 * A process-wide publish/subscribe hub keyed by message type. Subscribe stores an action and
 * returns a Subscription, and Publish calls every live subscription registered for that exact
 * type. Subscriptions hold their targets only weakly, so a handler whose target has been collected
 * is skipped. Disposing a subscription removes it. Matching is by the exact generic argument, so
 * publishing a derived type does not reach subscribers of its base type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Omega.Services.Events
{
    /// <summary>
    /// Implements Singleton + Event Aggregator patterns
    /// </summary>
    public sealed class EventAggregator
    {
        /// <summary>
        /// Gets the EventAggregator singleton
        /// </summary>        
        public static EventAggregator Instance { get; }

        /// <summary>
        /// Each list is a List&lt;Subscription&lt;T&gt;&gt; for its key T, and Publish's Cast
        /// relies on that.
        /// </summary>
        private readonly Dictionary<Type, IList> subscriber;

        // Singleton pattern
        static EventAggregator()
        {
            Instance = new EventAggregator();
        }

        /// <summary>
        /// Guards adding to and removing from the lists, and taking the snapshot used by Publish.
        /// </summary>
        private readonly object lockObj = new object();

        
        private EventAggregator()
        {
            subscriber = new Dictionary<Type, IList>();
        }

        public void Publish<TMessageType>(TMessageType message)
        {
            var messageType = typeof(TMessageType);
            bool known;
            lock (lockObj)
            {
                known = subscriber.ContainsKey(messageType);
            }
            if (known)
            {  
                IList tempList;
                lock (lockObj)
                {
                    // Copies the list under the lock, so handlers can subscribe or unsubscribe
                    // during a publish without changing the list being enumerated.
                    tempList = new List<Subscription<TMessageType>>(subscriber[messageType].Cast<Subscription<TMessageType>>());
                }
                // A subscription whose target was collected yields a null action and is skipped.
                foreach (var item in tempList)
                {
                    (item as Subscription<TMessageType>)?.CreatAction()?.Invoke(message);
                }
            }
        }
       
        public Subscription<TMessageType> Subscribe<TMessageType>(Action<TMessageType> action)
        {
            var messageType = typeof(TMessageType);
            Subscription<TMessageType> subscription = new Subscription<TMessageType>(action, this);
            lock (lockObj)
            {
                // The first subscriber for a message type creates its list.
                if (!subscriber.TryGetValue(messageType, out var subscriptions))
                {
                    subscriptions = new List<Subscription<TMessageType>> { subscription };
                    subscriber.Add(messageType, subscriptions);
                }
                else
                {
                    subscriptions.Add(subscription);
                }
            }
            return subscription;
        }

        public void UnSubscribe<TMessageType>(Subscription<TMessageType> subscription)
        {
            var messageType = typeof(TMessageType);
            bool known;
            lock (lockObj)
            {
                known = subscriber.ContainsKey(messageType);
            }
            if (known)
            {
                lock (lockObj)
                {
                    // Removal is by reference; a subscription that is not in the list leaves it
                    // unchanged.
                    subscriber[messageType].Remove(subscription);
                }
                subscription = null;
            }
        }
    }
}
