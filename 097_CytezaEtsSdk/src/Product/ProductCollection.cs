/*
 * Lists the products under a hardware entry as typed wrappers, reachable by position or by order
 * number. The order-number lookup is a linear scan over this collection's enumerator.
 * CreateInstance builds each Product wrapper with this collection as its owner, and Parent casts
 * the owner back to Hardware.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Ets.Sdk.Product
{
    public sealed class ProductCollection : DomCollection, IEnumerable<Product>
    {
        #region Constructors

        internal ProductCollection(Cyteza.Ets.ObjectModel.Product.ProductCollection deagleCollection, Hardware parentObject)
            : base(deagleCollection, parentObject)
        {
        }

        #endregion

        #region Public properties

        #region Indexers

        public Product this[int index]
        {
            get
            {
                return (Product) base[index];
            }
        }

        public Product this[string orderNumber]
        {
            get
            {
                // Exact, case-sensitive match. With duplicate order numbers, only the first
                // product enumerated is returned. A null argument matches a product whose
                // OrderNumber is null.
                var product = this.Where(p => p.OrderNumber == orderNumber).FirstOrDefault();

                if (product != null)
                {
                    return product;
                }

                // No match throws ArgumentOutOfRangeException naming the parameter. There is no
                // non-throwing lookup, so testing for presence means scanning the enumerator.
                throw new ArgumentOutOfRangeException("orderNumber", string.Format("No product with OrderNumber '{0}' exists", orderNumber));
            }
        }
        
        #endregion

        public Hardware Parent
        {
            get
            {
                return (Hardware)this.ParentInternal;
            }
        }

        #endregion

        #region Internal methods

        internal override DomObject CreateInstance(Cyteza.Ets.ObjectModel.DomObject deagleObject)
        {
            return new Product(deagleObject as Cyteza.Ets.ObjectModel.Product.Product, this);
        }

        #endregion

        #region IEnumerable<Product> Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public IEnumerator<Product> GetEnumerator()
        {
            return InnerList.Values.OfType<Product>().GetEnumerator();
        }
        #endregion
    }
}
