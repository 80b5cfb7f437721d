using Cyteza.Ets.ObjectModel;

namespace Cyteza.Ets.Sdk.Product
{
    public sealed class ProductBaggage: DomObject
    {
        private Baggage _baggage;

        internal ProductBaggage(ObjectModel.Product.ProductBaggage deagleObject, ProductBaggageCollection parentCollection): base(deagleObject, parentCollection.ParentInternal, parentCollection) {}

        /// <summary>
        ///  Gets the parent 'Product' object.
        /// </summary>
        public Product Parent
        {
            get { return (Product)ParentInternal; }
        }

        /// <summary>
        /// Gets the parent collection. which is a <see cref="ProductBaggageCollection"/> object.
        /// </summary>
        public ProductBaggageCollection ParentCollection
        {
            get { return (ProductBaggageCollection)ParentCollectionInternal; }
        }

        /// <summary>
        /// Gets the baggage object.
        /// </summary>
        public Baggage Baggage
        {
            get { return _baggage ?? 
                (_baggage = (Baggage)((DomCollectionBase)Parent.Parent.Parent.Baggages)[(ObjectModel.DomObject)TypedDeagleObject.Baggage]); }
        }

        private ObjectModel.Product.ProductBaggage TypedDeagleObject
        {
            get { return (ObjectModel.Product.ProductBaggage)DeagleObject; }
        }
    }
}
