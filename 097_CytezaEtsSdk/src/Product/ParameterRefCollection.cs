/*
 * Exposes an application program's parameter references as ParameterRef wrappers built from
 * object-model ParameterReference elements. CreateInstance wraps each element with this collection
 * as its parent. Callers enumerate, index by position, or look up by name, and a name that matches
 * nothing throws ArgumentOutOfRangeException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Ets.Sdk.Product
{
    /// <summary>
    /// Collection of ParameterRef objects.
    /// </summary>
    /// <threadsafety instance="false" static="false" />
    public sealed class ParameterRefCollection : DomCollection, IEnumerable<ParameterRef>
    {
        /// <summary>
        /// The ApplicationProgram accepted here is what Parent later casts back.
        /// </summary>
        internal ParameterRefCollection(Ets.ObjectModel.Product.ParameterReferenceCollection deagleCollection, ApplicationProgram parentObject)
            :
            base(deagleCollection, parentObject) // Set the application program collection as the parent of the DOM-SDK collection
        {
        }

        internal override DomObject CreateInstance(Ets.ObjectModel.DomObject deagleObject)
        {
            // The object-model type ParameterReference maps to the SDK type ParameterRef; no
            // subtypes are told apart.
            return new ParameterRef(deagleObject as Ets.ObjectModel.Product.ParameterReference, this);
        }

        #region IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Delegates to the typed enumerator.
            return this.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that can be used to iterate through the collection.
        /// </summary>
        /// <remarks>
        /// The enumerator provides a simple way to access all elements of this collection.
        /// </remarks>
        /// <returns>An <see cref="IEnumerator">IEnumerator</see> instance that can be used to iterate through the collection.</returns>
        public IEnumerator<ParameterRef> GetEnumerator()
        {
            // OfType keeps only ParameterRef wrappers and drops null entries.
            return InnerList.Values.OfType<ParameterRef>().GetEnumerator();
        }

        #endregion IEnumerable

        #region Indexers

        /// <summary>
        /// Gets the <see cref="ParameterRef">ParameterRef</see> at the specified zero-based index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to get.</param>
        /// <returns>The element at the specified index.</returns>
        public new ParameterRef this[int index]
        {
            // Typed view of the base indexer; throws InvalidCastException if the element at that
            // position is of another type.
            get { return (ParameterRef)base[index]; }
        }

        /// <summary>
        /// Gets the <see cref="ParameterRef">ParameterRef</see> with the specified name.
        /// </summary>
        /// <param name="name">The name of the parameter reference to get.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">ParameterRef with the specified name does not exist.</exception>
        /// <returns>The element with the specified name.</returns>
        public ParameterRef this[string name]
        {
            get
            {
                // Exact, case-sensitive match through string ==. The first match wins, and a null
                // name matches an item whose Name is null.
                ParameterRef item = this.Where(inst => inst.Name == name).FirstOrDefault();
                if (item == null)
                {
                    throw new ArgumentOutOfRangeException("name");
                }

                // Never null here, because a miss has already thrown above.
                return item;
            }
        }

        /// <summary>
        /// Gets the <see cref="ApplicationProgram">ApplicationProgram</see> that contains this collection.
        /// </summary>
        /// <returns>The <see cref="ApplicationProgram">ApplicationProgram</see> that contains this collection.</returns>
        public ApplicationProgram Parent
        {
            get { return (ApplicationProgram)ParentInternal; }
        }

        #endregion Indexers
    }
}
