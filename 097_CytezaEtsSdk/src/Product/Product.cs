using System.Globalization;
using Cyteza.Ets.ObjectModel;

namespace Cyteza.Ets.Sdk.Product
{
    public sealed class Product: DomObject
    {
        private ProductAttributeCollection _productAttributeCollection;
        private ProductBaggageCollection _productBaggages;

        internal Product(ObjectModel.Product.Product deagleObject, ProductCollection parentCollection): base(deagleObject, parentCollection.ParentInternal, parentCollection) {}

        /// <summary>
        ///  Gets the parent 'Hardware' object.
        /// </summary>
        public Hardware Parent
        {
            get { return (Hardware)ParentInternal; }
        }

        /// <summary>
        /// Gets the parent collection. which is a <see cref="ProductCollection"/> object.
        /// </summary>
        public ProductCollection ParentCollection
        {
            get { return (ProductCollection)ParentCollectionInternal; }
        }

        /// <summary>
        /// Gets a collection of 'ProductAttributes' objects.
        /// </summary>
        public ProductAttributeCollection ProductAttributes
        {
            get { return _productAttributeCollection ?? (_productAttributeCollection = new ProductAttributeCollection(TypedDeagleObject.ProductAttributes, this)); }
        }

        /// <summary>
        /// Gets a collection of 'ProductBaggages' objects.
        /// </summary>
        public ProductBaggageCollection ProductBaggages
        {
            get { return _productBaggages ?? (_productBaggages = new ProductBaggageCollection(TypedDeagleObject.ProductBaggages, this)); }
        }

        /// <summary>
        /// Gets the text.
        /// </summary>
        public string Text
        {
            get { return TypedDeagleObject.Text; }
        }

        /// <summary>
        /// Gets the order number.
        /// </summary>
        public string OrderNumber
        {
            get { return TypedDeagleObject.OrderNumber; }
        }

        /// <summary>
        /// Gets whether this is a rail mounted device.
        /// </summary>
        public bool IsRailMounted
        {
            get { return TypedDeagleObject.IsRailMounted; }
        }

        /// <summary>
        /// Gets the width of the product in millimeter.
        /// </summary>
        public float WidthInMillimeter
        {
            get { return TypedDeagleObject.WidthInMillimeter; }
        }

        /// <summary>
        /// Gets the description which is visible on the 'hard' device.
        /// </summary>
        public string VisibleDescription
        {
            get { return TypedDeagleObject.VisibleDescription; }
        }

        /// <summary>
        /// Gets the default language of the product.
        /// </summary>
        public CultureInfo DefaultLanguage
        {
            get { return TypedDeagleObject.DefaultLanguage; }
        }

        /// <summary>
        /// Gets the non reg relevant data version.
        /// </summary>
        public ushort NonRegRelevantDataVersion
        {
            get { return TypedDeagleObject.NonRegRelevantDataVersion; }
        }

        private ObjectModel.Product.Product TypedDeagleObject
        {
            get { return (ObjectModel.Product.Product)DeagleObject; }
        }
    }
}
