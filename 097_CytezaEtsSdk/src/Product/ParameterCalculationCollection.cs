/*
 * Exposes an application program's parameter calculations as ParameterCalculation wrappers.
 * CreateInstance wraps each object-model calculation with this collection as its parent. Callers
 * then enumerate, index by position, or look up by name, where a miss throws
 * ArgumentOutOfRangeException instead of returning null. Parent casts back to the
 * ApplicationProgram given at construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Ets.Sdk.Product
{
    /// <summary>
    /// Collection of ParameterCalculations.
    /// </summary>
    /// <threadsafety instance="false" static="false" />
    public sealed class ParameterCalculationCollection : DomCollection, IEnumerable<ParameterCalculation>
    {
        /// <summary>
        /// Accepts only an ApplicationProgram, which is what makes the cast in Parent hold.
        /// </summary>
        internal ParameterCalculationCollection(Ets.ObjectModel.Product.ParameterCalculationCollection deagleCollection, ApplicationProgram parentObject)
            :
            base(deagleCollection, parentObject) // Set the applicationprogram collection as the parent of the DOM-SDK collection
        {
        }

        internal override DomObject CreateInstance(Ets.ObjectModel.DomObject deagleObject)
        {
            // Every object-model element is wrapped as a ParameterCalculation; no subtypes are
            // told apart here.
            return new ParameterCalculation(deagleObject as Ets.ObjectModel.Product.ParameterCalculation, this);
        }

        #region IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Routes non-generic enumeration through the typed enumerator.
            return this.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that can be used to iterate through the collection.
        /// </summary>
        /// <remarks>
        /// The enumerator provides a simple way to access all elements of this collection.
        /// </remarks>
        /// <returns>An <see cref="IEnumerator">IEnumerator</see> instance that can be used to iterate through the collection.</returns>
        public IEnumerator<ParameterCalculation> GetEnumerator()
        {
            // OfType keeps only ParameterCalculation wrappers and skips null entries.
            return InnerList.Values.OfType<ParameterCalculation>().GetEnumerator();
        }

        #endregion IEnumerable

        #region Indexers
        /// <summary>
        /// Gets the <see cref="ParameterCalculation">ParameterCalculation</see> at the specified zero-based index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to get.</param>
        /// <returns>The element at the specified index.</returns>
        public new ParameterCalculation this[int index]
        {
            // Hides the base indexer to return the typed wrapper; the cast throws
            // InvalidCastException if the element at that position is of another type.
            get { return (ParameterCalculation)base[index]; }
        }

        /// <summary>
        /// Gets the <see cref="ParameterCalculation">ParameterCalculation</see> with the specified name.
        /// </summary>
        /// <param name="name">The name of the parameter to get.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">ParameterCalculation with the specified name does not exist.</exception>
        /// <returns>The element with the specified name.</returns>
        public ParameterCalculation this[string name]
        {
            get
            {
                // Linear scan by exact name; among duplicates the first in enumeration order wins.
                var item = this.Where(inst => inst.Name == name).FirstOrDefault();
                if (item == null)
                {
                    // The exception reports only the parameter name, not the value that was
                    // requested.
                    throw new ArgumentOutOfRangeException("name");
                }

                return item;
            }
        }

        /// <summary>
        /// Gets the <see cref="ApplicationProgram">ApplicationProgram</see> that contains this collection.
        /// </summary>
        /// <returns>The <see cref="ApplicationProgram">ApplicationProgram</see> that contains this collection.</returns>
        public ApplicationProgram Parent
        {
            // The cast holds because the constructor takes an ApplicationProgram.
            get { return (ApplicationProgram)ParentInternal; }
        }

        #endregion Indexers
    }
}
