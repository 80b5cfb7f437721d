/*
 * Presents the binary data blocks of one application program as a read-only, strongly typed list.
 * The base collection holds the wrapped model items. CreateInstance turns each one into an
 * ApplicationBinaryData wrapper bound to this collection. The enumerator, the position indexer and
 * the name indexer all read those wrappers back from InnerList, so they agree on content and
 * order.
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
    /// <see typeref="Cyteza.Ets.Sdk.Product.ApplicationBinaryData"/>.</para>
    /// <para>In contrast to the classic generic list classes the collection provides
    /// additional read only access to the collected items by their name, which is a
    /// unique key for the collection.</para>
    /// </summary>
    public sealed class ApplicationBinaryDataCollection : DomCollection, IEnumerable<ApplicationBinaryData>
    {
        /// <summary>
        /// The parent must be an ApplicationProgram, which is the type the Parent property casts
        /// back to.
        /// </summary>
        internal ApplicationBinaryDataCollection(DeagleProduct.ApplicationBinaryDataCollection deagleCollection, ApplicationProgram parentObject)
            : base(deagleCollection, parentObject)
        {
        }

        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            // The as cast yields null for a model object of any other type, so only
            // ApplicationBinaryData model objects are expected here.
            return new ApplicationBinaryData(deagleObject as DeagleProduct.ApplicationBinaryData, this);
        }

        #region IEnumerable<ApplicationBinaryData> Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Non-generic callers share the typed enumerator, so both routes see the same items in
            // the same order.
            return GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        public IEnumerator<ApplicationBinaryData> GetEnumerator()
        {
            // OfType skips any stored value that is not an ApplicationBinaryData instead of
            // throwing, so such values are invisible to callers.
            return InnerList.Values.OfType<ApplicationBinaryData>().GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Returns the <see typeref="Cyteza.Ets.Sdk.Product.ApplicationBinaryData"/> object at the specified index.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">The passed index is invalid.</exception>
        public new ApplicationBinaryData this[int index]
        {
            get { return (ApplicationBinaryData)base[index]; }
        }

        /// <summary>
        /// Returns the <see typeref="Cyteza.Ets.Sdk.Product.ApplicationBinaryData"/> object corresponding to the passed name.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">The passed name is invalid.</exception>
        public ApplicationBinaryData this[string name]
        {
            get
            {
                // A linear scan in enumeration order, repeated on every lookup. Names are unique,
                // so at most one item matches; if that ever fails, the first match wins.
                var resultingObject = this.Where(inst => inst.Name == name).FirstOrDefault();
                if (resultingObject == null)
                {
                    throw new ArgumentOutOfRangeException("name");
                }
                return resultingObject;
            }
        }

        /// <summary>
        /// Gets the contained parent object.
        /// </summary>
        public new ApplicationProgram Parent { get { return (ApplicationProgram)ParentInternal; } }
    }
}
