/*
 * Wraps a manufacturer's deagle hardware collection as Hardware objects. The base DomCollection
 * calls CreateInstance to build a Hardware wrapper for each underlying item, enumeration reads the
 * wrappers from InnerList filtered by type, and lookups by position and by name build on these.
 * Parent narrows the owner given to the constructor to Manufacturer, and each Hardware in turn
 * owns a Hardware2ProgramCollection of its links.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace Cyteza.Ets.Sdk.Product {
    using Cyteza.Ets.ObjectModel;
    using deagle = Cyteza.Ets.ObjectModel.Product;

    public sealed class HardwareCollection : DomCollection, IEnumerable<Hardware> {
        /// <summary>
        /// Initializes a new instance of the <see cref="HardwareCollection"/> class.
        /// </summary>
        /// <param name="deagleCollection">The deagle collection.</param>
        /// <param name="parentObject">The parent object.</param>
        internal HardwareCollection(deagle.HardwareCollection deagleCollection, Manufacturer parentObject) : base(deagleCollection, parentObject) { }

        #region Overrides of DomCollection

        internal override Sdk.DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject) {
            // Each Hardware is given this collection as its parent collection; the as cast passes
            // null when the underlying object is not a deagle.Hardware.
            return new Hardware(deagleObject as deagle.Hardware, this);
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator() {
            return this.GetEnumerator();
        }

        #endregion
        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public new Manufacturer Parent {
            get {
                // The only constructor takes a Manufacturer owner, so this cast matches what was
                // passed in.
                return (Manufacturer)this.ParentInternal;
            }
        }
        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<Hardware> GetEnumerator() {
            // OfType yields only Hardware values and skips anything else stored.
            return this.InnerList.Values.OfType<Hardware>().GetEnumerator();
        }
        /// <summary>
        /// Gets the <see cref="Hardware"/> at the specified index.
        /// </summary>
        public new Hardware this[int index] {
            get {
                // The cast throws InvalidCastException if the item at this position is not
                // Hardware.
                return (Hardware)base[index];
            }

        }

        /// <summary>
        /// Gets the <see cref="Hardware"/> with the specified name.
        /// </summary>
        public new Hardware this[string name] {
            get {
                // Scans in enumeration order and returns the first Hardware whose Name matches
                // exactly and case-sensitively; with duplicate names the earliest wins.
                Hardware result =
                    this.Where(inst => (inst as Hardware).Name == name)
                    .FirstOrDefault();

                // An unknown name throws ArgumentOutOfRangeException rather than returning null.
                if (result == null) {
                    throw new ArgumentOutOfRangeException("name");
                }

                return result;
            }
        }
    }
}
