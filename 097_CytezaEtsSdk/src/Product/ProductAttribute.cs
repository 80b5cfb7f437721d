using Cyteza.Ets.ObjectModel;

namespace Cyteza.Ets.Sdk.Product
{
    public sealed class ProductAttribute: DomObject
    {
        internal ProductAttribute(ObjectModel.Product.ProductAttribute deagleObject, ProductAttributeCollection parentCollection): base(deagleObject, parentCollection.ParentInternal, parentCollection) {}

        /// <summary>
        ///  Gets the parent 'Product' object.
        /// </summary>
        public Product Parent
        {
            get { return (Product)ParentInternal; }
        }

        /// <summary>
        /// Gets the parent collection. which is a <see cref="ProductAttributeCollection"/> object.
        /// </summary>
        public ProductAttributeCollection ParentCollection
        {
            get { return (ProductAttributeCollection)ParentCollectionInternal; }
        }

        /// <summary>
        /// Gets the name of the attribute.
        /// </summary>
        public string Name
        {
            get { return TypedDeagleObject.Name; }
        }

        /// <summary>
        /// Gets the value of the attribute.
        /// </summary>
        public string Value
        {
            get { return TypedDeagleObject.Value; }
        }

        private ObjectModel.Product.ProductAttribute TypedDeagleObject
        {
            get { return (ObjectModel.Product.ProductAttribute)DeagleObject; }
        }
    }
}
