/*
 * Exposes an application program's parameter type definitions and maps each object-model type
 * class to its SDK wrapper: number, float, text, restriction, none, date, IP address, time and
 * picture. Enumeration and the position and name lookups return the ParameterType base, so callers
 * cast to a subtype to reach its specific properties. Any object-model type outside these nine
 * gets no wrapper, and OfType in GetEnumerator drops null entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Ets.Sdk.Product
{
    /// <summary>
    /// Collection of <see cref="ParameterType">ParameterType</see> objects.
    /// </summary>
    /// <threadsafety instance="false" static="false" />
    public sealed class ParameterTypeCollection : DomCollection, IEnumerable<ParameterType>
    {
        /// <summary>
        /// Only an ApplicationProgram parent is accepted, which matches the cast in Parent.
        /// </summary>
        internal ParameterTypeCollection(Ets.ObjectModel.Product.ParameterTypeCollection deagleCollection, ApplicationProgram parentObject)
            :
            base(deagleCollection, parentObject) // Set the applicationprogram collection as the parent of the DOM-SDK collection
        {
        }

        internal override DomObject CreateInstance(Ets.ObjectModel.DomObject deagleObject)
        {
            // The checks run in the listed order and the first matching is-test decides the
            // wrapper; each branch passes the object already typed for its constructor.
            if (deagleObject is Ets.ObjectModel.Product.ParameterTypeNumber)
                return new ParameterTypeNumber(deagleObject as Ets.ObjectModel.Product.ParameterTypeNumber, this);
            if (deagleObject is Ets.ObjectModel.Product.ParameterTypeFloat)
                return new ParameterTypeFloat(deagleObject as Ets.ObjectModel.Product.ParameterTypeFloat, this);
            if (deagleObject is Ets.ObjectModel.Product.ParameterTypeText)
                return new ParameterTypeText(deagleObject as Ets.ObjectModel.Product.ParameterTypeText, this);
            if (deagleObject is Ets.ObjectModel.Product.ParameterTypeColor)
                return new ParameterTypeColor(deagleObject as Ets.ObjectModel.Product.ParameterTypeColor, this);
            if (deagleObject is Ets.ObjectModel.Product.ParameterTypeRestriction)
                return new ParameterTypeRestriction(deagleObject as Ets.ObjectModel.Product.ParameterTypeRestriction, this);
            if (deagleObject is Ets.ObjectModel.Product.ParameterTypeNone)
                return new ParameterTypeNone(deagleObject as Ets.ObjectModel.Product.ParameterTypeNone, this);
            if (deagleObject is Ets.ObjectModel.Product.ParameterTypeDate)
                return new ParameterTypeDate(deagleObject as Ets.ObjectModel.Product.ParameterTypeDate, this);
            if (deagleObject is Ets.ObjectModel.Product.ParameterTypeIPAddress)
                return new ParameterTypeIPAddress(deagleObject as Ets.ObjectModel.Product.ParameterTypeIPAddress, this);
            if (deagleObject is Ets.ObjectModel.Product.ParameterTypeTime)
                return new ParameterTypeTime(deagleObject as Ets.ObjectModel.Product.ParameterTypeTime, this);
            if (deagleObject is Ets.ObjectModel.Product.ParameterTypePicture)
                return new ParameterTypePicture(deagleObject as Ets.ObjectModel.Product.ParameterTypePicture, this);
            // Unrecognised object-model types, and a null argument, produce null instead of a
            // fallback wrapper; ParameterCollection instead falls back to a plain Parameter.
            return null;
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
        public IEnumerator<ParameterType> GetEnumerator()
        {
            // OfType<ParameterType> includes every subclass and skips null entries.
            return InnerList.Values.OfType<ParameterType>().GetEnumerator();
        }

        #endregion IEnumerable

        #region Indexers

        /// <summary>
        /// Gets the <see cref="ParameterType">ParameterType</see> at the specified zero-based index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to get.</param>
        /// <returns>The element at the specified index.</returns>
        public new ParameterType this[int index]
        {
            // Throws InvalidCastException if the element at that position is not a ParameterType.
            get { return (ParameterType)base[index]; }
        }

        /// <summary>
        /// Gets the <see cref="ParameterType">ParameterType</see> with the specified name.
        /// </summary>
        /// <param name="name">The name of the parameter to get.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">ParameterType with the specified name does not exist.</exception>
        /// <returns>The element with the specified name.</returns>
        public ParameterType this[string name]
        {
            get
            {
                // Linear scan by exact name; among duplicates the first match in enumeration order
                // wins.
                ParameterType item = this.Where(inst => inst.Name == name).FirstOrDefault();
                if (item == null)
                {
                    throw new ArgumentOutOfRangeException("name");
                }

                // Never null here, because a miss has already thrown.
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
