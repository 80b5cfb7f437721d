/*
 * Serves as the abstract SDK base for parameter type wrappers. Name and Plugin are read from the
 * wrapped object-model type, and the parent is the application program that owns the
 * ParameterTypeCollection. It cannot be created on its own, so each instance is one of its derived
 * types.
 */
namespace Cyteza.Ets.Sdk.Product
{
    using Cyteza.Ets.ObjectModel.Product;

    public abstract class ParameterType : DomObject
    {
        /// <summary>
        /// The constructor is internal, so only code in this assembly can build parameter types.
        /// The parent is taken from parentCollection, so that collection must not be null.
        /// </summary>
        internal ParameterType(global::Cyteza.Ets.ObjectModel.Product.ParameterType deagleObject, global::Cyteza.Ets.Sdk.Product.ParameterTypeCollection parentCollection) : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }

        public global::Cyteza.Ets.Sdk.Product.ApplicationProgram Parent
        {
            get
            {
                // The parent must be an ApplicationProgram. Any other parent type throws
                // InvalidCastException.
                return (global::Cyteza.Ets.Sdk.Product.ApplicationProgram)ParentInternal;
            }
        }

        public global::Cyteza.Ets.Sdk.Product.ParameterTypeCollection ParentCollection
        {
            get
            {
                return (global::Cyteza.Ets.Sdk.Product.ParameterTypeCollection)ParentCollectionInternal;
            }
        }

        public string Name
        {
            get
            {
                return TypedDeagleObject.Name;
            }
        }

        public string Plugin
        {
            get
            {
                // The plugin value is passed through as a string and is not checked here.
                return TypedDeagleObject.Plugin;
            }
        }

        private global::Cyteza.Ets.ObjectModel.Product.ParameterType TypedDeagleObject
        {
            get
            {
                return (global::Cyteza.Ets.ObjectModel.Product.ParameterType)DeagleObject;
            }
        }
    }
}
