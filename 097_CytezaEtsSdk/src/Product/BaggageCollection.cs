/*
 * Gives read-only access to a manufacturer's attached files, each wrapped as a Baggage object.
 * Items enter through CreateInstance, which binds every wrapper to this collection. They are read
 * back from InnerList by enumeration, by position or by unique name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.ObjectModel;
using DeagleProduct = Cyteza.Ets.ObjectModel.Product;

namespace Cyteza.Ets.Sdk.Product
{
    /// <summary>
    /// <para>Strongly typed generic collection class for instances of 
    /// <see typeref="Cyteza.Ets.Sdk.Product.Baggage"/>.</para>
    /// <para>In contrast to the classic generic list classes the collection provides
    /// additional read only access to the collected items by their name, which is a
    /// unique key for the collection.</para>
    /// </summary>
    public sealed class BaggageCollection : DomCollection, IEnumerable<Baggage>
    {
        /// <summary>
        /// Owned by a Manufacturer, like ApplicationProgramCollection, but unlike it this
        /// collection offers no typed Parent property.
        /// </summary>
        internal BaggageCollection(DeagleProduct.BaggageCollection deagleCollection, Manufacturer parentObject)
            : base(deagleCollection, parentObject)
        {
        }

        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            return new Baggage(deagleObject as DeagleProduct.Baggage, this);
        }

        #region IEnumerable<Baggage> Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        public IEnumerator<Baggage> GetEnumerator()
        {
            // OfType drops values of any other type, so neither enumeration nor the name indexer
            // ever sees them.
            return InnerList.Values.OfType<Baggage>().GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Returns the <see typeref="Cyteza.Ets.Sdk.Product.Baggage"/> object at the specified index.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">The passed index is invalid.</exception>
        public new Baggage this[int index]
        {
            // The cast assumes every stored item is a Baggage built by CreateInstance.
            get { return (Baggage)base[index]; }
        }

        /// <summary>
        /// Returns the <see typeref="Cyteza.Ets.Sdk.Product.Baggage"/> object corresponding to the passed name.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">The passed name is invalid.</exception>
        public Baggage this[string name]
        {
            get
            {
                // Example: with items named A, B and C, looking up B walks A, then B, and returns
                // B. Looking up D walks all three, finds nothing and throws. A null name matches
                // only an item whose Name is null.
                var resultingObject = this.Where(inst => inst.Name == name).FirstOrDefault();
                if (resultingObject == null)
                {
                    throw new ArgumentOutOfRangeException("name");
                }
                return resultingObject;
            }
        }
    }
}
