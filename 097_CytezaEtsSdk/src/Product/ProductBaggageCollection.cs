/*
 * Presents a product's baggage items as a typed collection reachable by index or by enumeration.
 * Unlike the other collections here, it offers no name lookup and no public Parent accessor.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Ets.Sdk.Product
{
    public sealed class ProductBaggageCollection : DomCollection, IEnumerable<ProductBaggage>
    {
        #region Constructors

        internal ProductBaggageCollection(Cyteza.Ets.ObjectModel.Product.ProductBaggageCollection deagleCollection, Product parentObject)
            : base(deagleCollection, parentObject)
        {
        }
        #endregion

        #region Public properties

        #region Indexers

        public ProductBaggage this[int index]
        {
            get
            {
                return (ProductBaggage) base[index];
            }
        }
        
        #endregion

        #endregion

        #region Internal methods

        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            // The as cast passes null to the ProductBaggage constructor when the object is of
            // another type.
            return new ProductBaggage(deagleObject as Cyteza.Ets.ObjectModel.Product.ProductBaggage, this);
        }

        #endregion

        #region IEnumerable<ProductBaggage> Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<ProductBaggage> GetEnumerator()
        {
            // Yields only ProductBaggage wrappers from the inner list's values and skips anything
            // else.
            return InnerList.Values.OfType<ProductBaggage>().GetEnumerator();
        }

        #endregion
    }
}
