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
        private NotifyCollectionChangedEventHandler collectionChanged;

        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add
            {
                NotifyCollectionChangedEventHandler collectionChanged = this.collectionChanged;
                NotifyCollectionChangedEventHandler comparand;
                do
                {
                    comparand = collectionChanged;
                    NotifyCollectionChangedEventHandler handler3 = (NotifyCollectionChangedEventHandler) Delegate.Combine(comparand, value);
                    collectionChanged = Interlocked.CompareExchange<NotifyCollectionChangedEventHandler>(ref this.collectionChanged, handler3, comparand);
                }
                while (collectionChanged != comparand);
            }
            remove
            {
                NotifyCollectionChangedEventHandler collectionChanged = this.collectionChanged;
                NotifyCollectionChangedEventHandler comparand;
                do
                {
                    comparand = collectionChanged;
                    NotifyCollectionChangedEventHandler handler3 = (NotifyCollectionChangedEventHandler) Delegate.Remove(comparand, value);
                    collectionChanged = Interlocked.CompareExchange<NotifyCollectionChangedEventHandler>(ref this.collectionChanged, handler3, comparand);
                }
                while (collectionChanged != comparand);
            }
        }

        internal DomCollection(ReadOnlyDomCollection deagleCollection, DomObject parentObject) : base(deagleCollection, parentObject, null)
        {
            base.DeagleCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(this.DEagleCollectionChanged);
            foreach (Cyteza.Ets.ObjectModel.DomObject obj2 in deagleCollection)
            {
                if (base.IsValidDeagleObject(obj2))
                {
                    DomObject obj3 = this.CreateOrGetFromCache(obj2);
                    base.InnerList.Add(obj3.DeagleObject.Id, obj3);
                }
            }
        }

        private DomObject CreateOrGetFromCache(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            DomObject obj2;
            if (base.Root.Cache.TryGetFromCache(deagleObject.Id, out obj2))
            {
                obj2.BinNewParentCollection(this);
                return obj2;
            }
            return this.CreateInstance(deagleObject);
        }

        internal abstract DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject);

        private void DEagleCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            List<DomObject> list;
            List<DomObject> list2;
            this.SynchronizeCollectionWithDEagleCollection(out list, out list2);
            if (this.collectionChanged != null)
            {
                NotifyCollectionChangedEventArgs e = null;
                switch (args.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        e = new NotifyCollectionChangedEventArgs(args.Action, list2);
                        break;

                    case NotifyCollectionChangedAction.Remove:
                        e = new NotifyCollectionChangedEventArgs(args.Action, list);
                        break;

                    case NotifyCollectionChangedAction.Replace:
                        e = new NotifyCollectionChangedEventArgs(args.Action, list2, list);
                        break;

                    case NotifyCollectionChangedAction.Move:
                        throw new NotSupportedException();

                    case NotifyCollectionChangedAction.Reset:
                        e = new NotifyCollectionChangedEventArgs(args.Action);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
                this.collectionChanged((object) this, e);
            }
        }

        internal void Add(DomObject domObject)
        {
            base.InnerList.Add(domObject.DeagleObject.Id, domObject);
        }

        internal void Remove(DomObject domObject)
        {
            base.InnerList.Remove(domObject.DeagleObject.Id);
        }

        private void SynchronizeCollectionWithDEagleCollection(out List<DomObject> oldItems, out List<DomObject> newItems)
        {
            newItems = new List<DomObject>();
            oldItems = new List<DomObject>();
            foreach (Cyteza.Ets.ObjectModel.DomObject obj2 in base.DeagleCollection)
            {
                if (base.IsValidDeagleObject(obj2) && !base.InnerList.ContainsKey(obj2.Id))
                {
                    DomObject item = this.CreateOrGetFromCache(obj2);
                    base.InnerList.Add(obj2.Id, item);
                    newItems.Add(item);
                }
            }
            foreach (KeyValuePair<ID, DomObject> pair in base.InnerList.ToList<KeyValuePair<ID, DomObject>>())
            {
                if (!base.DeagleCollection.Has(pair.Key))
                {
                    base.Root.Cache.Put(pair.Value);
                    base.InnerList.Remove(pair.Key);
                    oldItems.Add(pair.Value);
                }
            }
        }
    }
}
