/*
 * Holds a reference list that can mix datapoint types and datapoint subtypes, mapping each
 * referenced model object to the SDK wrapper that already exists under a root
 * DatapointTypeCollection. It uses RefCollection's empty constructor, fills InnerList itself and
 * overrides synchronization, because no single primary collection holds both kinds. Add and remove
 * calls change the wrapped collection first and then call DeagleCollectionChanged, which resyncs
 * InnerList and raises CollectionChanged. Subclasses decide which items may be added through the
 * two Validate methods.
 */
namespace Cyteza.Ets.Sdk.MasterData
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.Linq;

  using Cyteza.Ets.ObjectModel.Enumerations;
  using Cyteza.Ets.ObjectModel.MasterData;

  public abstract class RefDatapointTypeCollection : RefCollection, IEnumerable<DomObject>
  {
    #region Fields

    private readonly DatapointTypeCollection _rootCollection;

    #endregion

    #region Constructors and Destructors

    internal RefDatapointTypeCollection(Cyteza.Ets.ObjectModel.ReadOnlyDomCollection deagleRefCollection, DomObject parent, DatapointTypeCollection rootCollection)
      : base(deagleRefCollection, parent)
    {
      // This must be assigned before the loop, because AddDeagleDomObject resolves every item
      // through the root collection.
      this._rootCollection = rootCollection;

      foreach (Cyteza.Ets.ObjectModel.DomObject deagleDomObject in deagleRefCollection)
      {
        this.AddDeagleDomObject(deagleDomObject);
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Resolves one model object to its SDK wrapper, stores it in InnerList under the model Id, and
    /// returns it for the caller's change list.
    /// </summary>
    private DomObject AddDeagleDomObject(Cyteza.Ets.ObjectModel.DomObject deagleDomObject)
    {
      DomObject result = null;

      if (deagleDomObject is Cyteza.Ets.ObjectModel.MasterData.DatapointType)
      {
        // A datapoint type is looked up directly in the root collection by its model object.
        result = (DatapointType)this._rootCollection[deagleDomObject];
      }
      else if (deagleDomObject is Cyteza.Ets.ObjectModel.MasterData.DatapointSubtype)
      {
        // A subtype is not in the root collection itself. Its model parent type is resolved to the
        // SDK type first, and the subtype is then found in that type's DatapointSubtypes.
        var dptObj = ((Cyteza.Ets.ObjectModel.MasterData.DatapointSubtype)deagleDomObject).Parent;
        var dpt = (DatapointType)this._rootCollection[dptObj];

        result = (DatapointSubtype)dpt.DatapointSubtypes[deagleDomObject];
      }
      else
      {
        // Any other object kind throws. During construction this stops the collection from being
        // created.
        throw new ArgumentException(string.Format("The object {0} is neither of type Datapoint nor of type DatapointSubType.", deagleDomObject));
      }

      this.InnerList.Add(deagleDomObject.Id, result);

      return result;
    }

    public void AddDatapointTypes(IEnumerable<DatapointType> datapointTypes)
    {
      foreach (var datapointType in datapointTypes)
      {
        // Items that fail validation are skipped without any error. For example, if three types
        // are passed and one is rejected, only two reach the wrapped collection.
        if (this.ValidateAddDatapointTypeOperation(datapointType) == DatapointTypeAssignmentErrors.None)
        {
          this.TypedDeagleCollection.Add(datapointType.TypedDeagleObject);
        }
      }

      // The args only supply the Add action, because the base handler reports the newItems found
      // by resyncing. In the example above the event lists the two accepted types, or an empty
      // list if all were rejected.
      this.DeagleCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, datapointTypes));
    }

    public void AddDatapointSubTypes(IEnumerable<DatapointSubtype> datapointSubTypes)
    {
      foreach (var datapointSubtype in datapointSubTypes)
      {
        if (this.ValidateAddDatapointSubtypeOperation(datapointSubtype) == DatapointTypeAssignmentErrors.None)
        {
          this.TypedDeagleCollection.Add(datapointSubtype.TypedDeagleObject);
        }
      }

      this.DeagleCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, datapointSubTypes));
    }

    public void RemoveDatapointTypes(IEnumerable<DatapointType> datapointTypes)
    {
      // Removal is not validated, and the base handler turns this Remove notification into a Reset
      // event for listeners.
      this.TypedDeagleCollection.RemoveItems(datapointTypes.Select(d => d.TypedDeagleObject));

      this.DeagleCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, datapointTypes));
    }

    public void RemoveDatapointSubtypes(IEnumerable<DatapointSubtype> datapointSubtypes)
    {
      this.TypedDeagleCollection.RemoveItems(datapointSubtypes.Select(d => d.TypedDeagleObject));
      this.DeagleCollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, datapointSubtypes));
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return this.GetEnumerator();
    }

    public IEnumerator<DomObject> GetEnumerator()
    {
      // Enumeration yields the resolved wrappers in InnerList, and OfType leaves out any null
      // values.
      return this.InnerList.Values.OfType<DomObject>().GetEnumerator();
    }

    /// <summary>
    /// This override is required because this class passes no primary collection to the base, and
    /// the base version throws in that case.
    /// </summary>
    protected internal override void SynchronizePrimaryCollectionWithInnerCollection(out List<DomObject> newItems, out List<DomObject> oldItems)
    {
      newItems = new List<DomObject>();
      oldItems = new List<DomObject>();

      // Handle new objects in the deagle collection
      foreach (Cyteza.Ets.ObjectModel.DomObject deagleObject in this.DeagleCollection)
      {
        // Checking the Id first keeps an object that is already tracked from being resolved and
        // added again.
        if (!this.InnerList.ContainsKey(deagleObject.Id))
        {
          DomObject domObject = this.AddDeagleDomObject(deagleObject);
          newItems.Add(domObject);
        }
      }

      // handle removed objects in the deagle collection
      foreach (var domObject in this.InnerList.Values.ToList())
      {
        // Presence is tested by model object here, while the base class tests by Id.
        if (!this.DeagleCollection.Contains(domObject.DeagleObject))
        {
          this.InnerList.Remove(domObject.DeagleObject.Id);
          oldItems.Add(domObject);
        }
      }
    }

    #endregion

    #region Properties

    public DomObject this[int index]
    {
      get
      {
        return base[index];
      }
    }

    /// <summary>
    /// Subclasses return None to allow an addition. Any other value makes the Add methods skip that
    /// item.
    /// </summary>
    internal abstract DatapointTypeAssignmentErrors ValidateAddDatapointSubtypeOperation(DatapointSubtype datapointSubtype);

    internal abstract DatapointTypeAssignmentErrors ValidateAddDatapointTypeOperation(DatapointType datapointType);

    private Cyteza.Ets.ObjectModel.RefCollection<Cyteza.Ets.ObjectModel.DomObject> TypedDeagleCollection
    {
      get
      {
        // The cast assumes the wrapped reference collection is writable, which the Add and Remove
        // methods above depend on.
        return (Cyteza.Ets.ObjectModel.RefCollection<Cyteza.Ets.ObjectModel.DomObject>)this.DeagleCollection;
      }
    }

    #endregion
  }
}
