/*
 * Event arguments that carry one ProductViewModel. It is given at construction and can be replaced
 * later through the public setter.
 */
using System;

namespace JaldeMex.Omega.UI.Design.OmegaProduct
{
    public class ProductChangedEventArgs : EventArgs
    {
        public ProductChangedEventArgs(ProductViewModel product)
        {
            Product = product;
        }

        /// <summary>
        /// Gets or sets the product
        /// </summary>
        public ProductViewModel Product { get; set; }
    }
}
