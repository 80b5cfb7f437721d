/*
 * Holds the enumeration entries of a restriction parameter type as typed wrappers.
 * ParameterTypeRestriction creates this collection lazily and passes itself as owner, which Parent
 * casts back. CreateInstance wraps each object-model entry, and the enumerator filters the inner
 * list down to those wrappers.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Ets.Sdk.Product
{
    public sealed class TypeRestrictionEnumerationCollection : DomCollection, IEnumerable<TypeRestrictionEnumeration>
    {
        #region Constructors

        internal TypeRestrictionEnumerationCollection(Cyteza.Ets.ObjectModel.Product.TypeRestrictionEnumerationCollection deagleCollection, ParameterTypeRestriction parentObject)
            : base(deagleCollection, parentObject)
        {
        }
        
        #endregion

        #region Public properties

        #region Indexers

        public TypeRestrictionEnumeration this[int index]
        {
            get
            {
                // A direct cast, so a wrapper of another type here throws InvalidCastException
                // instead of being skipped.
                return (TypeRestrictionEnumeration) base[index];
            }
        }
        
        #endregion

        public ParameterTypeRestriction Parent
        {
            get
            {
                return (ParameterTypeRestriction)this.ParentInternal;
            }
        }

        #endregion

        #region Internal methods

        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            // The as cast hands null to the entry constructor if the object is not an enumeration
            // entry.
            return new TypeRestrictionEnumeration(deagleObject as Cyteza.Ets.ObjectModel.Product.TypeRestrictionEnumeration, this);
        }

        #endregion

        #region IEnumerator<TypeRestrictionEnumeration> Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<TypeRestrictionEnumeration> GetEnumerator()
        {
            // OfType skips wrappers of any other type, so enumeration never fails on them the way
            // the index can.
            return InnerList.Values.OfType<TypeRestrictionEnumeration>().GetEnumerator();
        }

        #endregion
    }
}
