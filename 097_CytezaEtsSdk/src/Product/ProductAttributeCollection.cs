/*
 * Presents a product's attributes as a typed collection that can be searched by position or by
 * name. Name lookup and HasName both walk this collection's enumerator, which filters the inner
 * list's values to attribute wrappers. Each of these calls is therefore a linear scan.
 * CreateInstance wraps every object-model attribute with this collection as its owner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Ets.Sdk.Product
{
    public sealed class ProductAttributeCollection : DomCollection, IEnumerable<ProductAttribute>
    {
        #region Constructors

        internal ProductAttributeCollection(Cyteza.Ets.ObjectModel.Product.ProductAttributeCollection deagleCollection, Product parentObject)
            : base(deagleCollection, parentObject)
        {
        }

        #endregion

        #region Public properties

        #region Indexers

        public ProductAttribute this[int index]
        {
            get
            {
                return (ProductAttribute) base[index];
            }
        }

        public ProductAttribute this[string name]
        {
            get
            {
                // Compares with string ==, which is exact and case-sensitive. If several
                // attributes share a name, the first one enumerated is returned.
                var productAttribute = this.Where(p =>p.Name == name).FirstOrDefault();

                if (productAttribute != null)
                {
                    return productAttribute;
                }

                // A missing name throws instead of returning null; call HasName first to test for
                // a name without an exception.
                throw new ArgumentOutOfRangeException("name", string.Format("No ProductAttribute with name '{0}' exists", name));
            }
        }

        #endregion

        public Product Parent
        {
            get
            {
                return (Product)this.ParentInternal;
            }
        }
        
        #endregion

        public bool HasName(string name)
        {
            // Runs the same scan as the name indexer, so true here means the indexer finds that
            // name as long as the collection does not change in between.
            return this.Where(p => p.Name == name).FirstOrDefault() != null;
        }

        #region Internal methods

        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            return new ProductAttribute(deagleObject as Cyteza.Ets.ObjectModel.Product.ProductAttribute, this);
        }

        #endregion

        #region IEnumerable<ProductAttribute> Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public IEnumerator<ProductAttribute> GetEnumerator()
        {
            return InnerList.Values.OfType<ProductAttribute>().GetEnumerator();
        }

        #endregion
    }
}
