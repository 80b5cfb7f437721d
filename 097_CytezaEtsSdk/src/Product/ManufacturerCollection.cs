/*
 * Exposes the object model's manufacturers as typed SDK wrappers owned by a Root. CreateInstance
 * wraps each object-model manufacturer with this collection as its parent, and IsValidDeagleObject
 * leaves it to the Root to judge each one. Callers read the result by enumeration, by position, by
 * name or by manufacturer id. The name and id lookups scan the enumerated wrappers linearly and
 * throw instead of returning null when nothing matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Ets.Sdk.Product
{
    /// <summary>
    /// Collection of manufacturers.
    /// </summary>
    /// <threadsafety instance="false" static="false" />
    public sealed class ManufacturerCollection : DomCollection, IEnumerable<Manufacturer>
    {
        /// <summary>
        /// Internal, so only the SDK builds this collection; the Root passed here is what Parent
        /// later casts back.
        /// </summary>
        internal ManufacturerCollection(Ets.ObjectModel.Product.ManufacturerCollection deagleCollection, Root parentObject)
            : base(deagleCollection, parentObject) // Set the root as the parent of the DOM-SDK collection
        {
        }

        internal override DomObject CreateInstance(Ets.ObjectModel.DomObject deagleObject)
        {
            // The as-cast turns any object that is not an object-model Manufacturer into null
            // before it reaches the Manufacturer constructor.
            return new Manufacturer(deagleObject as Ets.ObjectModel.Product.Manufacturer, this);
        }

        internal override bool IsValidDeagleObject(Ets.ObjectModel.DomObject deagleObject)
        {
            // The owning Root decides validity for its current context, not this collection.
            return Parent.IsValidContextManufacturer(deagleObject as Ets.ObjectModel.Product.Manufacturer);
        }

        /// <summary>
        /// Gets the <see cref="Root">Root</see> object that contains this collection.
        /// </summary>
        /// <returns>The <see cref="Root">Root</see> object that contains this collection.</returns>
        public Root Parent
        {
            // The cast holds because the constructor accepts only a Root.
            get { return (Root)ParentInternal; }
        }

        #region IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Non-generic enumeration goes through the typed enumerator, so both yield the same
            // sequence.
            return this.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that can be used to iterate through the collection.
        /// </summary>
        /// <remarks>
        /// The enumerator provides a simple way to access all elements of this collection.
        /// </remarks>
        /// <returns>An <see cref="IEnumerator">IEnumerator</see> instance that can be used to iterate through the collection.</returns>
        public IEnumerator<Manufacturer> GetEnumerator()
        {
            // OfType keeps only Manufacturer wrappers and drops null entries; the order follows
            // InnerList.Values.
            return InnerList.Values.OfType<Manufacturer>().GetEnumerator();
        }

        #endregion IEnumerable

        #region Indexers

        /// <summary>
        /// Gets the <see cref="Manufacturer">Manufacturer</see> at the specified zero-based index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to get.</param>
        /// <returns>The element at the specified index.</returns>
        public new Manufacturer this[int index]
        {
            // The new indexer hides the base one to return the typed wrapper; the cast throws
            // InvalidCastException if the element at that position is not a Manufacturer.
            get { return (Manufacturer)base[index]; }
        }

        /// <summary>
        /// Gets the <see cref="Manufacturer">Manufacturer</see> with the specified name.
        /// </summary>
        /// <param name="name">The name of the manufacturer to get.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">Manufacturer with the specified name does not exist.</exception>
        /// <returns>The element with the specified name.</returns>
        public Manufacturer this[string name]
        {
            get
            {
                // Linear scan with exact, case-sensitive string equality. With duplicate names the
                // first in enumeration order wins, and a null name matches an item whose Name is
                // null.
                Manufacturer item = this.Where(inst => inst.Name == name).FirstOrDefault();
                if (item == null)
                {
                    throw new ArgumentOutOfRangeException("name");
                }

                return item;
            }
        }

        /// <summary>
        /// Gets the <see cref="Manufacturer">Manufacturer</see> with the specified CYTEZA manufacturer id.
        /// </summary>
        /// <param name="cytezaManufacturerId">The CYTEZA manufacturer id of the manufacturer to get.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">Manufacturer with the specified id does not exist.</exception>
        /// <returns>The element with the specified id.</returns>
        public Manufacturer this[uint cytezaManufacturerId]
        {
            get
            {
                // An int argument such as collection[5] binds to the position indexer, so an id
                // lookup needs a uint, e.g. collection[5u]. The scan is linear and the first match
                // wins.
                Manufacturer existingManufacturer = this.Where(p => p.CytezaManufacturerId == cytezaManufacturerId).FirstOrDefault();
                if (existingManufacturer != null)
                {
                    return existingManufacturer;
                }
                // The message carries the requested id, e.g. "No manufacturer with number 42
                // exists" for id 42.
                throw new ArgumentOutOfRangeException("cytezaManufacturerId", string.Format("No manufacturer with number {0} exists", cytezaManufacturerId));
            }
        }

        #endregion Indexers
    }
}
