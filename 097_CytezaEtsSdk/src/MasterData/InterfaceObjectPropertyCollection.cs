/*
 * Wraps a read-only collection from the underlying object model so that each entry appears as an
 * SDK InterfaceObjectProperty, which can be looked up by position, name or number. DomCollection
 * receives the underlying collection and parent at construction, and calls CreateInstance to build
 * the wrapper for an underlying object. The name and number lookups walk the generic enumerator
 * over InnerList.Values. Both return the first match in that order and throw
 * ArgumentOutOfRangeException when nothing matches.
 */
namespace Cyteza.Ets.Sdk.MasterData
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using Cyteza.Ets.ObjectModel.MasterData;

    /// <summary>
    /// Represents a collection of <see cref="InterfaceObjectProperty"/> objects.
    /// </summary>
    public sealed class InterfaceObjectPropertyCollection : DomCollection,
                                                            IEnumerable<InterfaceObjectProperty>
    {
        /// <summary>
        /// Only code in this assembly can create the collection; both arguments go unchanged to
        /// DomCollection.
        /// </summary>
        internal InterfaceObjectPropertyCollection(
            Cyteza.Ets.ObjectModel.ReadOnlyDomCollection deagleCollection, DomObject parentObject)
            : base(deagleCollection, parentObject)
        {
        }

        /// <summary>
        /// Creates a new object of a Cyteza.Ets.Sdk.DomObject instance wrapping the given deagle dom object.
        /// </summary>
        /// <param name="deagleObject">The underlying Deagle dom object</param>
        /// <returns>An instance of an Cyteza.Ets.Sdk.DomObject</returns>
        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            // Inside this namespace the unqualified InterfaceObjectProperty resolves to the SDK
            // wrapper, so the underlying type is written out in full. An argument of another
            // underlying kind makes the cast throw InvalidCastException.
            return new InterfaceObjectProperty((Cyteza.Ets.ObjectModel.MasterData.InterfaceObjectProperty)deagleObject, this);
        }

        /// <summary>
        /// Gets a <see cref="InterfaceObjectProperty"/> instance at the given zero-based index.
        /// </summary>
        /// <param name="index">The zero-based index of the <see cref="InterfaceObjectProperty"/>.</param>
        /// <returns>A <see cref="InterfaceObjectProperty"/> instance</returns>
        public InterfaceObjectProperty this[int index]
        {
            get
            {
                // The cast throws InvalidCastException if the base entry is not an
                // InterfaceObjectProperty. An int literal such as props[5] selects this positional
                // indexer, not the number lookup, so write props[5u] to search by Number.
                return (InterfaceObjectProperty)base[index];
            }
        }

        /// <summary>
        /// Gets the first <see cref="InterfaceObjectProperty"/> instance, whose <see cref="InterfaceObjectProperty.Name"/>
        /// parameter matches the given name.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">If the parameter is invalid.</exception>
        /// <param name="name">The <see cref="InterfaceObjectProperty.Name"/> of the <see cref="InterfaceObjectProperty"/> to be returned.</param>
        /// <returns>A <see cref="InterfaceObjectProperty"/> instance</returns>
        public InterfaceObjectProperty this[string name]
        {
            get
            {
                // This is a linear scan that stops at the first match. The comparison is ordinal
                // and case-sensitive, and a null name matches only an item whose Name is null.
                // When two items share a name, the one earlier in enumeration order wins.
                var result = this.Where(p => p.Name == name).FirstOrDefault();

                if (result == null)
                {
                    throw new System.ArgumentOutOfRangeException
                        ("name", string.Format("No interface object property with name '{0}' exists", name));
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the first <see cref="InterfaceObjectProperty"/> instance, whose <see cref="InterfaceObjectProperty.Number"/>
        /// parameter matches the given value.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">If the parameter is invalid.</exception>
        /// <param name="number">The <see cref="InterfaceObjectProperty.Number"/> of the <see cref="InterfaceObjectProperty"/> to be returned.</param>
        /// <returns>A <see cref="InterfaceObjectProperty"/> instance</returns>
        public InterfaceObjectProperty this[uint number]
        {
            get
            {
                // The scan works like the name lookup but compares the uint Number, so duplicate
                // numbers also resolve to the earliest item.
                var result = this.Where(p => p.Number == number).FirstOrDefault();

                if (result == null)
                {
                    throw new System.ArgumentOutOfRangeException
                        ("number", string.Format("No interface object property with number {0} exists", number));
                }

                return result;
            }
        }

        /// <summary>
        /// Returns an System.Collections.IEnumerator that iterates through a collection.
        /// </summary>
        /// <returns>A System.Collections.IEnumerator that iterates through the collection.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Forwards to the public generic method, so non-generic enumeration yields the same
            // filtered sequence.
            return this.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An System.Collections.Generic.IEnumerator{InterfaceObjectProperty} object that can be used to iterate through the collection.</returns>
        public new IEnumerator<InterfaceObjectProperty> GetEnumerator()
        {
            // OfType drops entries that are null or not InterfaceObjectProperty, so a null from
            // FirstOrDefault in the lookups always means no match. Because this method is declared
            // new, a caller holding a DomCollection reference gets the base enumerator instead.
            return this.InnerList.Values.OfType<InterfaceObjectProperty>().GetEnumerator();
        }
    }
}
