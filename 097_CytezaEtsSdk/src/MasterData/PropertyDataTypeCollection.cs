/*
 * Presents a read-only collection from the underlying object model as SDK PropertyDataType
 * wrappers, indexed by position, name or number. DomCollection is handed the underlying collection
 * and parent, and calls CreateInstance to wrap each object. Name and number lookups scan the
 * generic enumerator over InnerList.Values, return the first match, and raise
 * ArgumentOutOfRangeException when none exists.
 */
namespace Cyteza.Ets.Sdk.MasterData
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using Cyteza.Ets.ObjectModel.MasterData;

    /// <summary>
    /// Represents a collection of <see cref="PropertyDataType"/> objects.
    /// </summary>
    public sealed class PropertyDataTypeCollection : DomCollection,
                                                            IEnumerable<PropertyDataType>
    {
        /// <summary>
        /// Assembly-internal construction; both arguments pass straight to DomCollection.
        /// </summary>
        internal PropertyDataTypeCollection(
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
            // The short name resolves to the SDK wrapper in this namespace, so the underlying type
            // is spelled out. The cast throws InvalidCastException for any other underlying kind.
            return new PropertyDataType((Cyteza.Ets.ObjectModel.MasterData.PropertyDataType)deagleObject, this);
        }

        /// <summary>
        /// Gets a <see cref="PropertyDataType"/> instance at the given zero-based index.
        /// </summary>
        /// <param name="index">The zero-based index of the <see cref="PropertyDataType"/>.</param>
        /// <returns>A <see cref="PropertyDataType"/> instance</returns>
        public PropertyDataType this[int index]
        {
            get
            {
                // The cast throws InvalidCastException if the base holds another type here. An int
                // argument always picks this indexer over the uint number lookup.
                return (PropertyDataType)base[index];
            }
        }

        /// <summary>
        /// Gets the first <see cref="PropertyDataType"/> instance, whose <see cref="PropertyDataType.Name"/>
        /// parameter matches the given name.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">If the parameter is invalid.</exception>
        /// <param name="name">The <see cref="PropertyDataType.Name"/> of the <see cref="PropertyDataType"/> to be returned.</param>
        /// <returns>A <see cref="PropertyDataType"/> instance</returns>
        public PropertyDataType this[string name]
        {
            get
            {
                // The scan stops at the first ordinal, case-sensitive match; with duplicate names,
                // the earliest in enumeration order wins. A null name matches only an item whose
                // Name is null.
                var result = this.Where(p => p.Name == name).FirstOrDefault();

                if (result == null)
                {
                    throw new System.ArgumentOutOfRangeException
                        ("name", string.Format("No property data type with name '{0}' exists", name));
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the first <see cref="PropertyDataType"/> instance, whose <see cref="PropertyDataType.Number"/>
        /// parameter matches the given value.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">If the parameter is invalid.</exception>
        /// <param name="number">The <see cref="PropertyDataType.Number"/> of the <see cref="PropertyDataType"/> to be returned.</param>
        /// <returns>A <see cref="PropertyDataType"/> instance</returns>
        public PropertyDataType this[uint number]
        {
            get
            {
                // Reached only with a uint argument, such as types[7u]. Duplicate numbers return
                // the earliest item.
                var result = this.Where(p => p.Number == number).FirstOrDefault();

                if (result == null)
                {
                    throw new System.ArgumentOutOfRangeException
                        ("number", string.Format("No property data type with number {0} exists", number));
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
            // Forwards to the generic enumerator so both paths agree.
            return this.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An System.Collections.Generic.IEnumerator{PropertyDataType} object that can be used to iterate through the collection.</returns>
        public new IEnumerator<PropertyDataType> GetEnumerator()
        {
            // OfType removes null and foreign entries, so a null from FirstOrDefault always means
            // no match. Because this method is declared new, DomCollection references bypass it.
            return this.InnerList.Values.OfType<PropertyDataType>().GetEnumerator();
        }
    }
}
