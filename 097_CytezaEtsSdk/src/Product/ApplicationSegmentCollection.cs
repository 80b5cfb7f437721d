/*
 * Holds an application program's memory segments, which come in two kinds. CreateInstance chooses
 * the wrapper from the model object's runtime type. As a result, enumeration and the position
 * indexer return a mix of ApplicationAbsoluteSegment and ApplicationRelativeSegment behind the
 * common ApplicationSegment type. Unlike the sibling collections, it offers no lookup by name.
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
    /// <see typeref="Cyteza.Ets.Sdk.Product.ApplicationSegment"/>.</para>
    /// </summary>
    public sealed class ApplicationSegmentCollection : DomCollection, IEnumerable<ApplicationSegment>
    {
        internal ApplicationSegmentCollection(DeagleProduct.ApplicationSegmentCollection deagleCollection, ApplicationProgram parentObject)
            : base(deagleCollection, parentObject)
        {
        }

        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            // Absolute segments are tested first, and every other model object falls through to
            // the relative wrapper.
            if (deagleObject is DeagleProduct.ApplicationAbsoluteSegment)
            {
                return new ApplicationAbsoluteSegment(deagleObject as DeagleProduct.ApplicationAbsoluteSegment, this);
            }
            // A model object that is neither kind reaches this line as null after the as cast.
            return new ApplicationRelativeSegment(deagleObject as DeagleProduct.ApplicationRelativeSegment, this);
        }

        #region IEnumerable<ApplicationSegment> Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        public IEnumerator<ApplicationSegment> GetEnumerator()
        {
            // Both wrapper kinds derive from ApplicationSegment, so OfType keeps each of them.
            return InnerList.Values.OfType<ApplicationSegment>().GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Returns the <see typeref="Cyteza.Ets.Sdk.Product.ApplicationSegment"/> object at the specified index.
        /// </summary>
        /// <exception cref="System.ArgumentOutOfRangeException">The passed index is invalid.</exception>
        public new ApplicationSegment this[int index]
        {
            // Callers who need Offset or other kind-specific values must test or cast the returned
            // segment to its concrete type.
            get { return (ApplicationSegment)base[index]; }
        }
    }
}
