/*
 * Exposes an application program's parameters and picks the wrapper class from the concrete
 * object-model type. Memory, property, union memory and union property parameters each get their
 * own subclass, and anything else becomes a plain Parameter. Enumeration, position and name
 * lookups all return the Parameter base type, so callers test or cast for the subtype they need. A
 * name that matches nothing throws instead of returning null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Ets.Sdk.Product
{
    /// <summary>
    /// Collection of parameters.
    /// </summary>
    /// <threadsafety instance="false" static="false" />
    public sealed class ParameterCollection : DomCollection, IEnumerable<Parameter>
    {
        /// <summary>
        /// Unlike the sibling collections, the parent is typed only as DomObject. Parent casts it
        /// to ApplicationProgram, so that property throws InvalidCastException when another kind of
        /// parent was given.
        /// </summary>
        internal ParameterCollection(Ets.ObjectModel.Product.ParameterCollection deagleCollection, DomObject parentObject)
            : base(deagleCollection, parentObject) // Set the parent object as the parent of the DOM-SDK collection
        {
        }

        internal override DomObject CreateInstance(Ets.ObjectModel.DomObject deagleObject)
        {
            // The is-checks run in order and the first match wins; an object matching none of
            // them, including null, falls through to a plain Parameter.
            if (deagleObject is Ets.ObjectModel.Product.MemoryParameter)
                return new MemoryParameter(deagleObject as Ets.ObjectModel.Product.MemoryParameter, this);
            if (deagleObject is Ets.ObjectModel.Product.PropertyParameter)
                return new PropertyParameter(deagleObject as Ets.ObjectModel.Product.PropertyParameter, this);
            if (deagleObject is Ets.ObjectModel.Product.UnionMemoryParameter)
                return new UnionMemoryParameter(deagleObject as Ets.ObjectModel.Product.UnionMemoryParameter, this);
            if (deagleObject is Ets.ObjectModel.Product.UnionPropertyParameter)
                return new UnionPropertyParameter(deagleObject as Ets.ObjectModel.Product.UnionPropertyParameter, this);
            // The fallback means every object-model element gets a wrapper, whereas
            // ParameterTypeCollection returns null for types it does not recognise.
            return new Parameter(deagleObject as Ets.ObjectModel.Product.Parameter, this);
        }

        /// <summary>
        /// Gets the <see cref="ApplicationProgram">ApplicationProgram</see> that contains this collection.
        /// </summary>
        /// <returns>The <see cref="ApplicationProgram">ApplicationProgram</see> that contains this collection.</returns>
        public ApplicationProgram Parent
        {
            get { return (ApplicationProgram)ParentInternal; }
        }

        #region IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Yields the same sequence as the typed enumerator.
            return this.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that can be used to iterate through the collection.
        /// </summary>
        /// <remarks>
        /// The enumerator provides a simple way to access all elements of this collection.
        /// </remarks>
        /// <returns>An <see cref="IEnumerator">IEnumerator</see> instance that can be used to iterate through the collection.</returns>
        public IEnumerator<Parameter> GetEnumerator()
        {
            // OfType<Parameter> also yields the subclasses, since they all derive from Parameter,
            // and skips null entries.
            return InnerList.Values.OfType<Parameter>().GetEnumerator();
        }

        #endregion IEnumerable

        #region IndexerS

        /// <summary>
        /// Gets the <see cref="Parameter">Parameter</see> at the specified zero-based index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to get.</param>
        /// <returns>The element at the specified index.</returns>
        public new Parameter this[int index]
        {
            // The cast throws InvalidCastException if the element at that position is not a
            // Parameter.
            get { return (Parameter)base[index]; }
        }

        /// <summary>
        /// Gets the <see cref="Parameter">Parameter</see> with the specified name.
        /// </summary>
        /// <param name="name">The name of the parameter to get.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">Parameter with the specified name does not exist.</exception>
        /// <returns>The element with the specified name.</returns>
        public Parameter this[string name]
        {
            get
            {
                // Linear scan by exact name; with duplicate names the first in enumeration order
                // is returned.
                Parameter item = this.Where(inst => inst.Name == name).FirstOrDefault();
                if (item == null)
                {
                    throw new ArgumentOutOfRangeException("name");
                }
                return item;
            }
        }
        #endregion Indexers
    }
}
