/*
 * Base for SDK collections that mirror an object-model reference collection. InnerList maps each
 * referenced model object's Id to an SDK wrapper that already exists elsewhere rather than a new
 * one. It listens to the wrapped collection's CollectionChanged. On each change it diffs the
 * wrapped collection against InnerList and then raises its own CollectionChanged in terms of SDK
 * objects. The constructor that takes a primary collection resolves items through it; without one,
 * a subclass must fill the list and override the sync method.
 */
namespace Cyteza.Ets.Sdk
{
  using System;
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.Linq;

  using Cyteza.Ets.ObjectModel;

  public abstract class RefCollection : DomCollectionBase, INotifyCollectionChanged
  {
    #region Public Events

    public event NotifyCollectionChangedEventHandler CollectionChanged;

    #endregion

    #region Constructors and Destructors

    internal RefCollection(Cyteza.Ets.ObjectModel.ReadOnlyDomCollection deagleRefCollection, DomObject parent, DomCollection primaryCollection)
      : base(deagleRefCollection, parent, primaryCollection)
    {
      // Subscribing here means any later change to the wrapped collection resyncs this one.
      deagleRefCollection.CollectionChanged += this.DeagleCollectionChanged;

      foreach (Cyteza.Ets.ObjectModel.DomObject deagleDomObject in deagleRefCollection)
      {
        // The primary collection's indexer is keyed by the model object and returns its existing
        // SDK wrapper.
        this.InnerList.Add(deagleDomObject.Id, primaryCollection[deagleDomObject]);
      }
    }

    // This constructor creates an empty collection - this only works together with the appropriate Add methods of the RefCollection
    internal RefCollection(ReadOnlyDomCollection deagleRefCollection, DomObject parent)
      : base(deagleRefCollection, parent, null)
    {
      deagleRefCollection.CollectionChanged += this.DeagleCollectionChanged;
    }

    #endregion

    #region Methods

    protected void DeagleCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
    {
      List<DomObject> newItems;
      List<DomObject> oldItems;
      // The sync runs before the subscriber check, so InnerList stays current even when nobody
      // listens.
      this.SynchronizePrimaryCollectionWithInnerCollection(out newItems, out oldItems);

      if (this.CollectionChanged != null)
      {
        NotifyCollectionChangedEventArgs changedEvent = null;
        switch (args.Action)
        {
          case NotifyCollectionChangedAction.Add:
            // New items come from the resync rather than from args, so listeners get SDK wrappers,
            // not model objects.
            changedEvent = new NotifyCollectionChangedEventArgs(args.Action, newItems);
            break;
          case NotifyCollectionChangedAction.Remove:
            // Removed items are not reported individually, so listeners have to re-read the whole
            // collection.
            changedEvent = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
            break;
          case NotifyCollectionChangedAction.Replace:
            changedEvent = new NotifyCollectionChangedEventArgs(args.Action, newItems, oldItems);
            break;
          case NotifyCollectionChangedAction.Move:
            // Move fails only when there is a subscriber, and the resync has already been applied
            // by then.
            throw new NotSupportedException();
          case NotifyCollectionChangedAction.Reset:
            changedEvent = new NotifyCollectionChangedEventArgs(args.Action);
            break;
          default:
            throw new ArgumentOutOfRangeException();
        }

        this.CollectionChanged(this, changedEvent);
      }
    }

    protected internal virtual void SynchronizePrimaryCollectionWithInnerCollection(out List<DomObject> newItems, out List<DomObject> oldItems)
    {
      if (this.ParentCollectionInternal == null)
      {
        // Without a primary collection, new model objects could not be resolved to wrappers.
        throw new System.Data.NoNullAllowedException("The primary collection is not set. This method must be overwritten in this case.");
      }

      newItems = new List<DomObject>();
      oldItems = new List<DomObject>();

      // Handle new objects in the deagle collection
      foreach (Cyteza.Ets.ObjectModel.DomObject deagleObject in this.DeagleCollection)
      {
        if (!this.InnerList.ContainsKey(deagleObject.Id))
        {
          DomObject domObject = ((DomCollection)this.ParentCollectionInternal)[deagleObject];
          this.InnerList.Add(deagleObject.Id, domObject);
          newItems.Add(domObject);
        }
      }

      // handle removed objects in the deagle collection
      foreach (var entry in this.InnerList.ToList())
      {
        if (!this.DeagleCollection.Has(entry.Key))
        {
          this.InnerList.Remove(entry.Key);
          oldItems.Add(entry.Value);
        }
      }
    }

    #endregion
  }
}
