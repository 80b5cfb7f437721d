/*
 * Wraps a deagle catalogue-item collection so callers see CatalogItem objects owned by a
 * CatalogSection. The base DomCollection calls CreateInstance to build a CatalogItem around each
 * underlying item, and enumeration reads the stored wrappers back from InnerList, keeping only
 * CatalogItem instances. Position lookup casts the base indexer's result, name lookup scans the
 * typed enumeration, and Parent narrows the owner given to the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace Cyteza.Ets.Sdk.Product {
    using Cyteza.Ets.ObjectModel;
    using deagle = Cyteza.Ets.ObjectModel.Product;

    public sealed class CatalogItemCollection : DomCollection, IEnumerable<CatalogItem> {
        /// <summary>
        /// Initializes a new instance of the <see cref="CatalogItemCollection"/> class.
        /// </summary>
        /// <param name="deagleCollection">The deagle collection.</param>
        /// <param name="parentObject">The parent object.</param>
        internal CatalogItemCollection(deagle.CatalogItemCollection deagleCollection, CatalogSection parentObject):base(deagleCollection, parentObject) { }

        #region Overrides of DomCollection

        /// <summary>
        /// Each new CatalogItem gets this collection as its parent collection; the as cast passes
        /// null when the underlying object is not a deagle.CatalogItem.
        /// </summary>
        internal override Sdk.DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject) {
            return new CatalogItem(deagleObject as deagle.CatalogItem, this);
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
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<CatalogItem> GetEnumerator() {

            // OfType both casts and drops any stored value that is not a CatalogItem.
            return this.InnerList.Values.OfType<CatalogItem>().GetEnumerator();
        }

        /// <summary>
        /// Gets the <see cref="CatalogItem"/> at the specified index.
        /// </summary>
        public new CatalogItem this[int index] {
            get {
                return (CatalogItem) base[index];
            }
            
        }

        /// <summary>
        /// Gets the <see cref="CatalogItem"/> with the specified name.
        /// </summary>
        public new CatalogItem this[string name] {
            get {
                // Scans items in enumeration order and takes the first whose Name equals name
                // under ordinal, case-sensitive comparison, so with two items named Dimmer the
                // first one enumerated is returned.
                CatalogItem result =
                    this.Where( inst => (inst as CatalogItem).Name == name)
                    .FirstOrDefault();

                // A missing name raises ArgumentOutOfRangeException instead of returning null, so
                // code that only wants to test for a name has to enumerate instead.
                if (result == null) {
                    throw new ArgumentOutOfRangeException("name");
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public new CatalogSection Parent {
            get {
                // The only constructor takes a CatalogSection as owner, which is the type this
                // cast expects.
                return (CatalogSection) ParentInternal;
            }
        }
    }
}
