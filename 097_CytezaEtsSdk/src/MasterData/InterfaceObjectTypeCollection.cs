/*
 * Exposes the master data's interface object types as SDK InterfaceObjectType wrappers over a
 * read-only collection from the underlying object model. DomCollection receives the underlying
 * collection and parent, and calls CreateInstance to wrap each underlying object; Parent hands
 * that parent back cast to CytezaMasterData. The int indexer reads by position through the base
 * class. The name and number indexers scan the generic enumerator over InnerList.Values and throw
 * ArgumentOutOfRangeException when no item matches.
 */
namespace Cyteza.Ets.Sdk.MasterData
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    using Cyteza.Ets.ObjectModel.MasterData;

    /// <summary>
    /// Represents a collection of <see cref="InterfaceObjectType"/> objects.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Base class implements the IDisposable pattern correctly.")]
    public class InterfaceObjectTypeCollection : DomCollection,
                                                 IEnumerable<InterfaceObjectType>
    {
        /// <summary>
        /// Only code in this assembly can construct the collection, and the parent given here is
        /// the object Parent later casts.
        /// </summary>
        internal InterfaceObjectTypeCollection(
            Cyteza.Ets.ObjectModel.ReadOnlyDomCollection deagleCollection, DomObject parentObject)
            : base(deagleCollection, parentObject)
        {
        }

        /// <summary>
        /// Gets the <see cref="CytezaMasterData"/> object containing the collection of <see cref="InterfaceObjectType"/> objects.
        /// </summary>
        public new CytezaMasterData Parent
        {
            get
            {
                // Throws InvalidCastException if the collection was built with a parent of another
                // type. Because the property is declared new, a DomCollection reference still
                // reaches the base Parent.
                return (CytezaMasterData)this.ParentInternal;
            }
        }

        /// <summary>
        /// Gets a <see cref="InterfaceObjectType"/> instance at the given zero-based index.
        /// </summary>
        /// <param name="index">The zero-based index of the <see cref="InterfaceObjectType"/>.</param>
        /// <returns>A <see cref="InterfaceObjectType"/> instance</returns>
        public InterfaceObjectType this[int index]
        {
            get
            {
                // The cast throws InvalidCastException if the base entry is of another type. A
                // call such as types[3] binds to this int indexer, not to the uint number lookup.
                return (InterfaceObjectType)base[index];
            }
        }

        /// <summary>
        /// Gets the first <see cref="InterfaceObjectType"/> instance, whose <see cref="InterfaceObjectType.Name"/>
        /// parameter matches the given name.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">If the parameter is invalid.</exception>
        /// <param name="name">The <see cref="InterfaceObjectType.Name"/> of the <see cref="InterfaceObjectType"/> to be returned.</param>
        /// <returns>A <see cref="InterfaceObjectType"/> instance</returns>
        public InterfaceObjectType this[string name]
        {
            get
            {
                // The scan stops at the first match and compares names ordinally and
                // case-sensitively. A null name matches only an item whose Name is null, and with
                // duplicate names the earliest item in enumeration order is returned.
                var result = this.Where(p => p.Name == name).FirstOrDefault();

                if (result == null)
                {
                    throw new System.ArgumentOutOfRangeException
                        ("name", string.Format("No interface object type with name '{0}' exists", name));
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the first <see cref="InterfaceObjectType"/> instance, whose <see cref="InterfaceObjectType.Number"/>
        /// parameter matches the given value.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">If the parameter is invalid.</exception>
        /// <param name="number">The <see cref="InterfaceObjectType.Number"/> of the <see cref="InterfaceObjectType"/> to be returned.</param>
        /// <returns>A <see cref="InterfaceObjectType"/> instance</returns>
        public InterfaceObjectType this[uint number]
        {
            get
            {
                // Pass a uint, for example types[3u], to reach this lookup. Duplicate numbers
                // resolve to the first item in enumeration order.
                var result = this.Where(p => p.Number == number).FirstOrDefault();

                if (result == null)
                {
                    throw new System.ArgumentOutOfRangeException
                        ("number", string.Format("No interface object type with number {0} exists", number));
                }

                return result;
            }
        }

        /// <summary>
        /// Creates a new object of a Cyteza.Ets.Sdk.DomObject instance wrapping the given deagle dom object.
        /// </summary>
        /// <param name="deagleObject">The underlying Deagle dom object</param>
        /// <returns>An instance of an Cyteza.Ets.Sdk.DomObject</returns>
        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            // The underlying type is fully qualified because the short name here resolves to the
            // SDK wrapper. A mismatched underlying object makes the cast throw
            // InvalidCastException.
            return new InterfaceObjectType((Cyteza.Ets.ObjectModel.MasterData.InterfaceObjectType)deagleObject, this);
        }

        /// <summary>
        /// Returns an System.Collections.IEnumerator that iterates through a collection.
        /// </summary>
        /// <returns>A System.Collections.IEnumerator that iterates through the collection.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Forwards to the generic method, so both enumeration paths yield the same sequence.
            return this.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An System.Collections.Generic.IEnumerator{InterfaceObjectType} object that can be used to iterate through the collection.</returns>
        public new IEnumerator<InterfaceObjectType> GetEnumerator()
        {
            // OfType skips null entries and entries of other types. It is declared new, so
            // enumerating through a DomCollection reference uses the base enumerator.
            return this.InnerList.Values.OfType<InterfaceObjectType>().GetEnumerator();
        }
    }
}
