/*
 * Wraps a deagle catalogue-section collection as CatalogSection objects, for sections that sit
 * either directly under a Manufacturer or inside another CatalogSection. The base DomCollection
 * calls CreateInstance to wrap each underlying section, enumeration filters the stored wrappers by
 * type, and the position and name lookups build on these. Because the owner can be of two kinds,
 * Parent is exposed only as DomObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace Cyteza.Ets.Sdk.Product {
    using Cyteza.Ets.ObjectModel;
    using deagle = Cyteza.Ets.ObjectModel.Product;

    public sealed class CatalogSectionCollection : DomCollection, IEnumerable<CatalogSection> {
        /// <summary>
        /// Initializes a new instance of the <see cref="CatalogSectionCollection"/> class.
        /// </summary>
        /// <param name="deagleCollection">The deagle collection.</param>
        /// <param name="parentObject">The parent object.</param>
        internal CatalogSectionCollection(deagle.CatalogSectionCollection deagleCollection, Manufacturer parentObject) : base(deagleCollection, parentObject) { }

        /// <summary>
        /// Overload for nested sections; the owner passed here decides what Parent later returns.
        /// </summary>
        internal CatalogSectionCollection(deagle.CatalogSectionCollection deagleCollection, CatalogSection parentObject) : base(deagleCollection, parentObject) { }
        #region Overrides of DomCollection

        internal override Sdk.DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject) {
            // Each new CatalogSection is given this collection as its parent collection.
            return new CatalogSection(deagleObject as deagle.CatalogSection, this);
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
        public IEnumerator<CatalogSection> GetEnumerator() {
            // Only values of type CatalogSection are yielded; any other stored value is skipped.
            return this.InnerList.Values.OfType<CatalogSection>().GetEnumerator();
        }
        public Sdk.DomObject Parent {
            get {
                // Returned untyped, so callers must test for Manufacturer or CatalogSection
                // depending on which constructor built the collection.
                return this.ParentInternal;
            }
        }
        /// <summary>
        /// Gets the <see cref="CatalogSection"/> at the specified index.
        /// </summary>
        public new CatalogSection this[int index] {
            get {
                return (CatalogSection)base[index];
            }

        }

        /// <summary>
        /// Gets the <see cref="CatalogSection"/> with the specified name.
        /// </summary>
        public new CatalogSection this[string name] {
            get {
                // Linear scan that returns the first exact, case-sensitive Name match; duplicate
                // names resolve to the earliest in enumeration order.
                CatalogSection result =
                    this.Where(inst => (inst as CatalogSection).Name == name)
                    .FirstOrDefault();

                // No match throws ArgumentOutOfRangeException naming the parameter rather than
                // returning null.
                if (result == null) {
                    throw new ArgumentOutOfRangeException("name");
                }

                return result;
            }
        }
    }
}
