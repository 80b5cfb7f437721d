/*
 * Exception type that records a product name. Catchers can read the name, but only the constructor
 * can set it, and no message or inner exception is passed to Exception.
 */
using System;

namespace JaldeMex.Omega.UI.Design.OmegaProduct
{
    /// <summary>
    /// ProductLoadException class
    /// </summary>
    class ProductLoadException : Exception
    {
        public string ProductName { get; private set; }

        /// <summary>
        /// Initializes a new instance of the ProductLoadException class.
        /// </summary>
        public ProductLoadException(string productName)
        {
            this.ProductName = productName;
        }
    }
}
