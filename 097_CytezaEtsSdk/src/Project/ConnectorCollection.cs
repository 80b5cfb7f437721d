/*
 * Exposes the connectors of a communication-object instance as a typed, read-only list over an
 * underlying object-model connector collection. Each underlying connector is wrapped in an SDK
 * Connector whose owner is this collection, and the indexer and enumerator cast or filter the base
 * collection's stored wrappers to that type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;


namespace Cyteza.Ets.Sdk.Project
{
    /// <summary>
    /// Represents a collection of potential connections, each identified by a unique class.
    /// </summary>
    public sealed class ConnectorCollection : DomCollection, IEnumerable<Connector>
    {
        /// <summary>
        /// The parent is always a ComObjectInstanceRef, passed to the base together with the
        /// underlying collection it wraps.
        /// </summary>
        internal ConnectorCollection(Cyteza.Ets.ObjectModel.Project.ConnectorCollection deagleCollection, ComObjectInstanceRef parentObject)
            : base(deagleCollection, parentObject)
        {
        }

        /// <summary>
        /// Creates an instance <c>Connector</c>.
        /// </summary>
        /// <param name="deagleObject">
        /// The corresponding value from the Deagle ObjectModel.
        /// </param>
        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            // Every wrapper gets this collection as its owner, so it can reach the parent
            // communication object through it.
            return new Connector((Cyteza.Ets.ObjectModel.Project.Connector)deagleObject, this);
        }


        /// <summary>
        /// Returns the <see cref="Connector"/> at the specified index.
        /// </summary>
        public new Connector this[int index]
        {
            // The cast throws InvalidCastException if the base returns an object that is not a
            // Connector.
            get { return (Connector)base[index]; }
        }

        #region IEnumerable<Connector> Members

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.IEnumerator"></see> that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator forwards to the typed one, so both ways of iterating
            // yield the same items.
            return this.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="IEnumerator{Connector}"/> that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<Connector> GetEnumerator()
        {
            // OfType skips nulls and any stored values that are not Connector, so enumeration
            // never throws on a wrong type but may yield fewer items than the count.
            return this.InnerList.Values.OfType<Connector>().GetEnumerator();
        }

        #endregion
    }
}
