/*
 * Lists a manufacturer's application programs as a read-only, strongly typed collection. The base
 * collection stores the wrapped model items, and CreateInstance wraps each one as an
 * ApplicationProgram bound to this collection. The enumerator, the position indexer and the name
 * indexer all read those wrappers back from InnerList, so they agree on content and order.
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
    /// <see typeref="Cyteza.Ets.Sdk.Product.ApplicationProgram"/>.</para>
    /// <para>In contrast to the classic generic list classes the collection provides
    /// additional read only access to the collected items by their name, which is a
    /// unique key for the collection.</para>
    /// </summary>
    public sealed class ApplicationProgramCollection : DomCollection, IEnumerable<ApplicationProgram>
    {
        /// <summary>
        /// Only a Manufacturer can own this list, and the Parent property relies on that when it
        /// casts ParentInternal.
        /// </summary>
        internal ApplicationProgramCollection(DeagleProduct.ApplicationProgramCollection deagleCollection, Manufacturer parentObject)
            : base(deagleCollection, parentObject)
        {
        }

        /// <summary>
        /// Gets the contained parent object.
        /// </summary>
        public new Manufacturer Parent { get { return (Manufacturer)ParentInternal; } }

        
        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            return new ApplicationProgram(deagleObject as DeagleProduct.ApplicationProgram, this);
        }

        #region IEnumerable<ApplicationProgram> Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        public IEnumerator<ApplicationProgram> GetEnumerator()
        {
            // Values that are not an ApplicationProgram are skipped by OfType instead of raising
            // an error.
            return InnerList.Values.OfType<ApplicationProgram>().GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Returns the <see typeref="Cyteza.Ets.Sdk.Product.ApplicationProgram"/> object at the specified index.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">The passed index is invalid.</exception>
        public new ApplicationProgram this[int index]
        {
            // The cast assumes the stored item is an ApplicationProgram, as CreateInstance builds
            // it. An item of another type would throw InvalidCastException.
            get { return (ApplicationProgram)base[index]; }
        }

        /// <summary>
        /// Returns the <see typeref="Cyteza.Ets.Sdk.Product.ApplicationProgram"/> object corresponding to the passed name.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">The passed name is invalid.</exception>
        public ApplicationProgram this[string name]
        {
            get
            {
                // The whole list is scanned on every lookup, so each access by name costs time
                // proportional to the item count. An absent name ends in the exception below, and
                // so does a null name unless some item's Name is null.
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
