/*
 * Wraps a Line's underlying additional-group-address collection, enumerating its addresses as
 * ushort values and reporting its count by delegation. Every Add and Delete overload follows the
 * same order. First it checks write access on Root, then it opens a CollectionChangeUndoSupport
 * scope describing the change, then it applies the change to the underlying collection, and only
 * then calls Commit. If the underlying call throws, Commit is skipped and the scope is disposed
 * uncommitted. The undo scope receives the "AdditionalGroupAddress" tag, the parent Line, the
 * items or a "start ... end" text, Add or Remove, and in most overloads an item count. Overloads
 * taking wrapper GroupRange or GroupAddress sequences first unwrap them into lists of underlying
 * objects.
 */
using Cyteza.Ets.Sdk.Product;

namespace Cyteza.Ets.Sdk.Project
{
  using System.Collections;
  using System.Collections.Generic;
  using System.Linq;

  using Cyteza.Ets.ObjectModel.Project;

  /// <summary>
  /// Stores individual addresses where additional group addresses are assigned to.
  /// </summary>
  public sealed class AdditionalGroupAddressCollection : DomObject, IEnumerable<ushort>
  {
    #region Constructors

    internal AdditionalGroupAddressCollection(
     Cyteza.Ets.ObjectModel.DomObject deagleObject, DomObject parent, DomCollection parentCollection)
      : base(deagleObject, parent, parentCollection)
    {
    }

    #endregion

    #region Methods

    /// <summary>
    /// Adds a <see cref="GroupRange"/> to this collection.
    /// </summary>
    /// <param name="range">The <see cref="GroupRange"/> to add.</param>
    public void Add(GroupRange range)
    {
      // The check runs before the undo scope opens, so if it throws, no undo record is started.
      this.Root.ValidateWriteAccess(this);

      // The undo record lists the range's GroupAddresses and their count, not the range object
      // that is actually added.
      using(
        var cco = new CollectionChangeUndoSupport(
          "AdditionalGroupAddress", this.Parent, range.GroupAddresses,
          CollectionChangeUndoSupport.CollectionOperation.Add, range.GroupAddresses.Count))
      {
        this.TypedDeagleObject.Add(range.DeagleObject);
        // Commit is reached only if the underlying Add returned normally.
        cco.Commit();
      }
    }

    /// <summary>
    /// Adds a range of group addresses to this collection.
    /// </summary>
    /// <param name="startAddress">First address in the range.</param>
    /// <param name="endAddress">Last address in the range.</param>
    public void Add(ushort startAddress, ushort endAddress)
    {
      this.Root.ValidateWriteAccess(this);

      // The count is computed in int because ushort operands are promoted. For example, 100 to 109
      // gives 109 - 100 + 1 = 10, and 0 to 65535 gives 65536 without wrapping.
      using(
        var cco = new CollectionChangeUndoSupport(
          "AdditionalGroupAddress", this.Parent,
          string.Format("{0} ... {1}", startAddress, endAddress), CollectionChangeUndoSupport.CollectionOperation.Add,
          endAddress - startAddress + 1))
      {
        this.TypedDeagleObject.Add(startAddress, endAddress);
        cco.Commit();
      }
    }

    /// <summary>
    /// Adds a sequence of individual group addresses to this collection.
    /// </summary>
    /// <param name="addresses">The addresses to add.</param>
    public void Add(IEnumerable<ushort> addresses)
    {
      this.Root.ValidateWriteAccess(this);

      // Count() walks the whole sequence before the change, and the underlying Add walks it again.
      // A null argument makes Count() throw ArgumentNullException before any change.
      using(
        var cco = new CollectionChangeUndoSupport(
          "AdditionalGroupAddress", this.Parent, addresses,
          CollectionChangeUndoSupport.CollectionOperation.Add, addresses.Count()))
      {
        this.TypedDeagleObject.Add(addresses);
        cco.Commit();
      }
    }

    /// <summary>
    /// Adds a single individual group address to this collection.
    /// </summary>
    /// <param name="address">The address to add.</param>
    public void Add(ushort address)
    {
      this.Root.ValidateWriteAccess(this);

      // No count argument is passed for a single address.
      using(
        var cco = new CollectionChangeUndoSupport(
          "AdditionalGroupAddress", this.Parent, address,
          CollectionChangeUndoSupport.CollectionOperation.Add))
      {
        this.TypedDeagleObject.Add(address);
        cco.Commit();
      }
    }

    /// <summary>
    /// Adds a sequence of <see cref="GroupRange"/> objects to this collection.
    /// </summary>
    /// <param name="ranges">The sequence to add to this collection.</param>
    public void Add(IEnumerable<GroupRange> ranges)
    {
      this.Root.ValidateWriteAccess(this);

      // Unwrapping happens before the undo scope opens, so a null sequence throws
      // NullReferenceException in the foreach with nothing recorded.
      IList<ObjectModel.Project.GroupRange> deagleRanges = new List<ObjectModel.Project.GroupRange>();
      foreach( var range in ranges )
      {
        deagleRanges.Add(range.TypedDeagleObject);
      }

      // This overload records the wrapper sequence itself and passes no count. The GroupAddress
      // overload below records the unwrapped list and its count instead.
      using(
        var cco = new CollectionChangeUndoSupport(
          "AdditionalGroupAddress", this.Parent, ranges,
          CollectionChangeUndoSupport.CollectionOperation.Add))
      {
        this.TypedDeagleObject.Add(deagleRanges);
        cco.Commit();
      }
    }

    /// <summary>
    /// Adds a sequence of <see cref="GroupAddress"/> objects to this collection.
    /// </summary>
    /// <param name="addresses">The sequence to add to this collection.</param>
    public void Add(IEnumerable<GroupAddress> addresses)
    {
      this.Root.ValidateWriteAccess(this);

      IList<ObjectModel.Project.GroupAddress> deagleAddresses = new List<ObjectModel.Project.GroupAddress>();
      foreach( var address in addresses )
      {
        deagleAddresses.Add(address.TypedDeagleObject);
      }

      // Passing the materialized list means the recorded items and count match exactly what is
      // handed to the underlying Add.
      using(
        var cco = new CollectionChangeUndoSupport(
          "AdditionalGroupAddress", this.Parent, deagleAddresses,
          CollectionChangeUndoSupport.CollectionOperation.Add, deagleAddresses.Count))
      {
        this.TypedDeagleObject.Add(deagleAddresses);
        cco.Commit();
      }
    }

    /// <summary>
    /// Deletes the specified <see cref="GroupRange"/> object from this instance.
    /// </summary>
    /// <param name="range">The <see cref="GroupRange"/> to remove from this collection.</param>
    public void Delete(GroupRange range)
    {
      this.Root.ValidateWriteAccess(this);

      // Mirrors Add(GroupRange): it records the range's addresses and their count, then deletes
      // the range object.
      using(
        var cco = new CollectionChangeUndoSupport(
          "AdditionalGroupAddress", this.Parent, range.GroupAddresses,
          CollectionChangeUndoSupport.CollectionOperation.Remove, range.GroupAddresses.Count))
      {
        this.TypedDeagleObject.Delete(range.DeagleObject);
        cco.Commit();
      }
    }

    /// <summary>
    /// Deletes a range of group addresses from this instance.
    /// </summary>
    /// <param name="startAddress">First address in the range.</param>
    /// <param name="endAddress">Last address in the range.</param>
    public void Delete(ushort startAddress, ushort endAddress)
    {
      this.Root.ValidateWriteAccess(this);

      // Uses the same int count arithmetic as the range Add. For example, 5 to 5 gives 1.
      using(
        var cco = new CollectionChangeUndoSupport(
          "AdditionalGroupAddress", this.Parent,
          string.Format("{0} ... {1}", startAddress, endAddress), CollectionChangeUndoSupport.CollectionOperation.Remove,
          endAddress - startAddress + 1))
      {
        this.TypedDeagleObject.Delete(startAddress, endAddress);
        cco.Commit();
      }
    }

    /// <summary>
    /// Deletes a sequence of addresses from this instance.
    /// </summary>
    /// <param name="addresses">Sequence of addresses to delete.</param>
    public void Delete(IEnumerable<ushort> addresses)
    {
      this.Root.ValidateWriteAccess(this);

      // A null sequence is accepted here. The scope opens with a count of 0, nothing is deleted,
      // and the scope is disposed without Commit.
      using(
        var cco = new CollectionChangeUndoSupport(
          "AdditionalGroupAddress", this.Parent, addresses,
          CollectionChangeUndoSupport.CollectionOperation.Remove, addresses != null ? addresses.Count() : 0))
      {
        if(addresses != null)
        {
          this.TypedDeagleObject.Delete(addresses);
          cco.Commit();
        }
      }
    }

    /// <summary>
    /// Deletes an individual address from this instance.
    /// </summary>
    /// <param name="address">The address to delete.</param>
    public void Delete(ushort address)
    {
      this.Root.ValidateWriteAccess(this);

      using(
        var cco = new CollectionChangeUndoSupport(
          "AdditionalGroupAddress", this.Parent, address,
          CollectionChangeUndoSupport.CollectionOperation.Remove))
      {
        this.TypedDeagleObject.Delete(address);
        cco.Commit();
      }
    }

    /// <summary>
    /// Deletes a sequence of <see cref="GroupRange"/> objects from this instance.
    /// </summary>
    /// <param name="ranges">The sequence of <see cref="GroupRange"/> objects to delete.</param>
    public void Delete(IEnumerable<GroupRange> ranges)
    {
      this.Root.ValidateWriteAccess(this);

      // As in the matching Add overload, a null sequence fails in this loop before any undo record
      // exists.
      IList<ObjectModel.Project.GroupRange> deagleRanges = new List<ObjectModel.Project.GroupRange>();
      foreach( var range in ranges )
      {
        deagleRanges.Add(range.TypedDeagleObject);
      }

      // It records the wrapper ranges with no count, matching Add(IEnumerable<GroupRange>).
      using(
        var cco = new CollectionChangeUndoSupport(
          "AdditionalGroupAddress", this.Parent, ranges,
          CollectionChangeUndoSupport.CollectionOperation.Remove))
      {
        this.TypedDeagleObject.Delete(deagleRanges);
        cco.Commit();
      }
    }

    /// <summary>
    /// Deletes a sequence of <see cref="GroupAddress"/> objects from this instance.
    /// </summary>
    /// <param name="addresses">The sequence of <see cref="GroupAddress"/> objects to delete.</param>
    public void Delete(IEnumerable<GroupAddress> addresses)
    {
      this.Root.ValidateWriteAccess(this);

      IList<ObjectModel.Project.GroupAddress> deagleAddresses = new List<ObjectModel.Project.GroupAddress>();
      foreach( var address in addresses )
      {
        deagleAddresses.Add(address.TypedDeagleObject);
      }

      // It records the unwrapped list and its count, so the undo data matches the delete call
      // exactly.
      using(
        var cco = new CollectionChangeUndoSupport(
          "AdditionalGroupAddress", this.Parent, deagleAddresses,
          CollectionChangeUndoSupport.CollectionOperation.Remove, deagleAddresses.Count))
      {
        this.TypedDeagleObject.Delete(deagleAddresses);
        cco.Commit();
      }
    }

#endregion
    
#region IEnumerable

    /// <summary>
    /// Provides enumeration of the group addresses in this collection.
    /// </summary>
    public IEnumerator<ushort> GetEnumerator()
    {
      // Enumeration comes straight from the underlying collection.
      return this.TypedDeagleObject.GetEnumerator();
    }

    /// <summary>
    /// The non-generic enumerator forwards to the generic one, so both yield the same sequence.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator()
    {
      return this.GetEnumerator();
    }
    
#endregion
    
#region ICollection

    /// <summary>
    /// Gets the number of group addresses in this collection.
    /// </summary>
    public int Count
    {
      // Reads the live count from the underlying collection and keeps no cached value.
      get { return this.TypedDeagleObject.Count; }
    }

    /// <summary>
    /// Gets a reference to the containing <see cref="Line"/> object.
    /// </summary>
    public new Line Parent
    {
      // Hides the base Parent. The cast throws InvalidCastException if the parent is not a Line.
      get { return (Line)this.ParentInternal; }
    }
    
#endregion
    
    /// <summary>
    /// Hides any inherited member of the same name with the narrowed collection type.
    /// </summary>
    internal new ObjectModel.Project.AdditionalGroupAddressCollection TypedDeagleObject
    {
      get { return (ObjectModel.Project.AdditionalGroupAddressCollection)this.DeagleObject; }
    }
  }
}
