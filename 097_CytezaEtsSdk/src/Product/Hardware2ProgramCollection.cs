/*
 * Wraps the deagle collection of hardware-to-program links belonging to one Hardware item as
 * Hardware2Program instances. The base DomCollection calls CreateInstance to build each wrapper,
 * enumeration reads the wrappers from InnerList filtered by type, and the typed indexer casts the
 * base result by position. Unlike the other collections here, it offers no lookup by name, so
 * finding a link by its properties means enumerating.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace Cyteza.Ets.Sdk.Product {
    using Cyteza.Ets.ObjectModel;
    using deagle = Cyteza.Ets.ObjectModel.Product;

    public sealed class Hardware2ProgramCollection : DomCollection, IEnumerable<Hardware2Program> {
        /// <summary>
        /// Initializes a new instance of the <see cref="Hardware2ProgramCollection"/> class.
        /// </summary>
        /// <param name="deagleCollection">The deagle collection.</param>
        /// <param name="parentObject">The parent object.</param>
        internal Hardware2ProgramCollection(deagle.Hardware2ProgramCollection deagleCollection, Hardware parentObject) : base(deagleCollection, parentObject) { }
        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public new Hardware Parent {
            get {
                // The only constructor takes a Hardware owner, which is the type this cast
                // expects.
                return (Hardware)this.ParentInternal;
            }
        }

        #region Overrides of DomCollection

        internal override Sdk.DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject) {
            // Each link is built around a deagle.Hardware2Program with this collection as its
            // parent collection.
            return new Hardware2Program(deagleObject as deagle.Hardware2Program, this);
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
        public IEnumerator<Hardware2Program> GetEnumerator() {
            // OfType yields only Hardware2Program values; any other stored value is skipped.
            return this.InnerList.Values.OfType<Hardware2Program>().GetEnumerator();
        }

        /// <summary>
        /// Gets the <see cref="Hardware2Program"/> at the specified index.
        /// </summary>
        public new Hardware2Program this[int index] {
            get {
                // The cast throws InvalidCastException if the item at this position is not a
                // Hardware2Program.
                return (Hardware2Program)base[index];
            }

        }
    }
}
