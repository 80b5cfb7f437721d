/*
 * Wraps the deagle communication-object-reference collection of an ApplicationProgram as
 * ComObjectRef instances. The base DomCollection calls CreateInstance to build each wrapper,
 * enumeration filters the collection by type, and lookup is by position or by exact name. Parent
 * narrows the owner to ApplicationProgram.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
namespace Cyteza.Ets.Sdk.Product {
    using Cyteza.Ets.ObjectModel;
    using deagle = Cyteza.Ets.ObjectModel.Product;

    public sealed class ComObjectRefCollection : DomCollection, IEnumerable<ComObjectRef> {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComObjectRefCollection"/> class.
        /// </summary>
        /// <param name="deagleCollection">The deagle collection.</param>
        /// <param name="parentObject">The parent object.</param>
        internal ComObjectRefCollection(deagle.CommunicationObjectReferenceCollection deagleCollection, ApplicationProgram parentObject) : base(deagleCollection, parentObject) { }

        #region Overrides of DomCollection

        internal override Sdk.DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject) {
            // Each ComObjectRef is built around a deagle.CommunicationObjectReference with this
            // collection as its parent collection.
            return new ComObjectRef(deagleObject as deagle.CommunicationObjectReference, this);
        }

        #endregion

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<ComObjectRef> GetEnumerator() {
            // Unlike the sibling collections, this applies OfType to the collection itself rather
            // than to InnerList.Values, and it defines no separate non-generic enumerator.
            return this.OfType<ComObjectRef>().GetEnumerator();
        }

        public new ApplicationProgram Parent {
            get {
                return (ApplicationProgram)this.ParentInternal;
            }
        }

        /// <summary>
        /// Gets the <see cref="ComObjectRef"/> at the specified index.
        /// </summary>
        public new ComObjectRef this[int index] {
            get {
                return (ComObjectRef)base[index];
            }

        }

        /// <summary>
        /// Gets the <see cref="ComObjectRef"/> with the specified name.
        /// </summary>
        public new ComObjectRef this[string name] {
            get {
                // Returns the first ComObjectRef whose Name equals name exactly and
                // case-sensitively, in enumeration order.
                ComObjectRef result =
                    this.Where(inst => (inst as ComObjectRef).Name == name)
                    .FirstOrDefault();

                // A missing name throws ArgumentOutOfRangeException instead of returning null.
                if (result == null) {
                    throw new ArgumentOutOfRangeException("name");
                }

                return result;
            }
        }
    }
}
