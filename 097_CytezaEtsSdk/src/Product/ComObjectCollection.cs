/*
 * Wraps the deagle communication-object collection of an ApplicationProgram as ComObject
 * instances. The base DomCollection calls CreateInstance to build each wrapper, enumeration reads
 * the wrappers from InnerList filtered by type, and lookup by position or by name works over those
 * wrappers. Parent narrows the owner passed to the constructor to ApplicationProgram.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace Cyteza.Ets.Sdk.Product {
    using Cyteza.Ets.ObjectModel;
    using deagle = Cyteza.Ets.ObjectModel.Product;

    public sealed class ComObjectCollection : DomCollection, IEnumerable<ComObject> {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComObjectCollection"/> class.
        /// </summary>
        /// <param name="deagleCollection">The deagle collection.</param>
        /// <param name="parentObject">The parent object.</param>
        internal ComObjectCollection(deagle.CommunicationObjectCollection deagleCollection, ApplicationProgram parentObject) : base(deagleCollection, parentObject) { }

        #region Overrides of DomCollection

        internal override Sdk.DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject) {
            // Passing this collection lets each ComObject return it from its own ParentCollection
            // property.
            return new ComObject(deagleObject as deagle.CommunicationObject, this);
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
        public IEnumerator<ComObject> GetEnumerator() {
            // OfType yields only ComObject values and silently skips anything else stored.
            return this.InnerList.Values.OfType<ComObject>().GetEnumerator();
        }
        public new ApplicationProgram Parent {
            get {
                // Matches the ApplicationProgram owner required by the only constructor.
                return (ApplicationProgram)this.ParentInternal;
            }
        }

        /// <summary>
        /// Gets the <see cref="ComObject"/> at the specified index.
        /// </summary>
        public new ComObject this[int index] {
            get {
                return (ComObject)base[index];
            }

        }

        /// <summary>
        /// Gets the <see cref="ComObject"/> with the specified name.
        /// </summary>
        public new ComObject this[string name] {
            get {
                // Takes the first ComObject whose Name equals name exactly and case-sensitively;
                // the scan runs in enumeration order, so the cost grows with the number of
                // objects.
                ComObject result =
                    this.Where(inst => (inst as ComObject).Name == name)
                    .FirstOrDefault();

                // An unknown name throws ArgumentOutOfRangeException; the indexer never returns
                // null.
                if (result == null) {
                    throw new ArgumentOutOfRangeException("name");
                }

                return result;
            }
        }
    }
}
