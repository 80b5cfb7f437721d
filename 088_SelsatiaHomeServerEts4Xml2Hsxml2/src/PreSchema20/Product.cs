/*
 * Immutable value pairing a product's order number with its name.
 */
namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.PreSchema20 {
    public struct Product {
        internal readonly string OrderNumber;
        internal readonly string Name;

        /// <summary>
        /// default(Product) bypasses this constructor and leaves both fields null.
        /// </summary>
        internal Product(string orderNumber, string name) {
            OrderNumber = orderNumber;
            Name = name;
        }
    }
}
