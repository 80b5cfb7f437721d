/*
 * Mirrors an underlying object-model collection as a keyed list of SDK wrapper objects and
 * re-raises its changes as this collection's own CollectionChanged events. The constructor
 * subscribes to the source collection and then fills InnerList with one wrapper per valid source
 * object. Each wrapper is reused from Root.Cache when one exists for that Id, or else built by the
 * subclass through CreateInstance. On every source change the list is re-synchronised by diffing
 * against the source, and the added and removed wrappers become the event payload.
 */
namespace Cyteza.Ets.Sdk
{
    using Cyteza.Ets.ObjectModel;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Threading;

    public abstract class DomCollection : DomCollectionBase, INotifyCollectionChanged
    {
        /// <summary>
        /// Backing delegate for the event; the accessors below update it without a lock.
        /// </summary>
        private NotifyCollectionChangedEventHandler collectionChanged;

        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            // Compare-and-swap loop: combine the handler into a snapshot and publish it only if
            // the field still holds that snapshot. Otherwise retry with the value CompareExchange
            // returned, so concurrent subscriptions are not lost.
            add
            {
                NotifyCollectionChangedEventHandler collectionChanged = this.collectionChanged;
                NotifyCollectionChangedEventHandler comparand;
                do
                {
                    comparand = collectionChanged;
                    NotifyCollectionChangedEventHandler updatedHandler = (NotifyCollectionChangedEventHandler) Delegate.Combine(comparand, value);
                    collectionChanged = Interlocked.CompareExchange<NotifyCollectionChangedEventHandler>(ref this.collectionChanged, updatedHandler, comparand);
                }
                while (collectionChanged != comparand);
            }
            // Same retry loop as add, using Delegate.Remove instead of Delegate.Combine.
            remove
            {
                NotifyCollectionChangedEventHandler collectionChanged = this.collectionChanged;
                NotifyCollectionChangedEventHandler comparand;
                do
                {
                    comparand = collectionChanged;
                    NotifyCollectionChangedEventHandler updatedHandler = (NotifyCollectionChangedEventHandler) Delegate.Remove(comparand, value);
                    collectionChanged = Interlocked.CompareExchange<NotifyCollectionChangedEventHandler>(ref this.collectionChanged, updatedHandler, comparand);
                }
                while (collectionChanged != comparand);
            }
        }

        internal DomCollection(ReadOnlyDomCollection deagleCollection, DomObject parentObject) : base(deagleCollection, parentObject, null)
        {
            base.DeagleCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(this.DEagleCollectionChanged);
            // Only objects accepted by IsValidDeagleObject get a wrapper; the rest are skipped
            // here and again during every resync.
            foreach (Cyteza.Ets.ObjectModel.DomObject deagleObject in deagleCollection)
            {
                if (base.IsValidDeagleObject(deagleObject))
                {
                    DomObject sdkObject = this.CreateOrGetFromCache(deagleObject);
                    base.InnerList.Add(sdkObject.DeagleObject.Id, sdkObject);
                }
            }
        }

        /// <summary>
        /// A cached wrapper for the same Id is rebound to this collection as its parent, so an
        /// object that reappears keeps its SDK instance instead of getting a new one.
        /// </summary>
        private DomObject CreateOrGetFromCache(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            DomObject cachedObject;
            if (base.Root.Cache.TryGetFromCache(deagleObject.Id, out cachedObject))
            {
                cachedObject.BindNewParentCollection(this);
                return cachedObject;
            }
            return this.CreateInstance(deagleObject);
        }

        internal abstract DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject);

        /// <summary>
        /// Resynchronises before checking for subscribers, so InnerList stays current even with no
        /// listeners. The source's Action only picks which diff list goes into the event, and the
        /// source args' own item lists are ignored. For example, a source Add of one valid object
        /// yields newItems with its wrapper and an Add event.
        /// </summary>
        private void DEagleCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            List<DomObject> oldItems;
            List<DomObject> newItems;
            this.SynchronizeCollectionWithDEagleCollection(out oldItems, out newItems);
            if (this.collectionChanged != null)
            {
                NotifyCollectionChangedEventArgs e = null;
                switch (args.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        e = new NotifyCollectionChangedEventArgs(args.Action, newItems);
                        break;

                    case NotifyCollectionChangedAction.Remove:
                        e = new NotifyCollectionChangedEventArgs(args.Action, oldItems);
                        break;

                    case NotifyCollectionChangedAction.Replace:
                        e = new NotifyCollectionChangedEventArgs(args.Action, newItems, oldItems);
                        break;

                    case NotifyCollectionChangedAction.Move:
                        // The resync above has already been applied by the time this throws.
                        throw new NotSupportedException();

                    case NotifyCollectionChangedAction.Reset:
                        // Reset carries no items, even if the resync added or removed wrappers.
                        e = new NotifyCollectionChangedEventArgs(args.Action);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
                this.collectionChanged(this, e);
            }
        }

        /// <summary>
        /// Adds or removes an entry directly, without raising CollectionChanged.
        /// </summary>
        internal void Add(DomObject domObject)
        {
            base.InnerList.Add(domObject.DeagleObject.Id, domObject);
        }

        internal void Remove(DomObject domObject)
        {
            base.InnerList.Remove(domObject.DeagleObject.Id);
        }

        /// <summary>
        /// Runs in two passes. The first adds wrappers for valid source objects whose Id is not yet
        /// a key. The second walks a ToList snapshot, because it removes entries from InnerList
        /// while iterating. Example: inner {A, B} and source {B, C} give newItems [C] and oldItems
        /// [A].
        /// </summary>
        private void SynchronizeCollectionWithDEagleCollection(out List<DomObject> oldItems, out List<DomObject> newItems)
        {
            newItems = new List<DomObject>();
            oldItems = new List<DomObject>();
            foreach (Cyteza.Ets.ObjectModel.DomObject deagleObject in base.DeagleCollection)
            {
                if (base.IsValidDeagleObject(deagleObject) && !base.InnerList.ContainsKey(deagleObject.Id))
                {
                    DomObject item = this.CreateOrGetFromCache(deagleObject);
                    base.InnerList.Add(deagleObject.Id, item);
                    newItems.Add(item);
                }
            }
            foreach (KeyValuePair<ID, DomObject> pair in base.InnerList.ToList<KeyValuePair<ID, DomObject>>())
            {
                if (!base.DeagleCollection.Has(pair.Key))
                {
                    // A dropped wrapper is put into the cache so that CreateOrGetFromCache can
                    // reuse it if its Id shows up again.
                    base.Root.Cache.Put(pair.Value);
                    base.InnerList.Remove(pair.Key);
                    oldItems.Add(pair.Value);
                }
            }
        }
    }
}
