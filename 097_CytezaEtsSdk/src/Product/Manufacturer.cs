/*
 * Presents an object-model manufacturer record through the SDK. Its plain values are read straight
 * from the wrapped object on every access. Its child collections are wrapped lazily: each getter
 * builds its wrapper on the first read, keeps it in a field, and returns that same instance
 * afterwards. AllCatalogItems builds a flat list by walking the nested catalog sections
 * depth-first. The parent comes from the owning collection when the object is constructed and is
 * exposed as the Root.
 */
namespace Cyteza.Ets.Sdk.Product
{
    using System.Collections.Generic;
    using System.Globalization;
    using Cyteza.Ets.ObjectModel.Product;
    using Cyteza.Ets.Xml.ObjectModel;

    public sealed class Manufacturer: DomObject
    {
        /// <summary>
        /// Lazy caches for the collection wrappers. Each stays null until its getter runs for the
        /// first time, and is never reset after that.
        /// </summary>
        private CatalogSectionCollection _catalogSectionCollection;
        private ManufacturerCollection _compatibilityGroup;
        private ApplicationProgramCollection _applicationProgramCollection;
        private BaggageCollection _baggageCollection;
        private HardwareCollection _hardwareCollection;

        /// <summary>
        /// The parent is read from parentCollection.ParentInternal before the base constructor
        /// runs, so a null parentCollection throws here.
        /// </summary>
        internal Manufacturer(global::Cyteza.Ets.ObjectModel.Product.Manufacturer deagleObject, global::Cyteza.Ets.Sdk.Product.ManufacturerCollection parentCollection) : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }

        public global::Cyteza.Ets.Sdk.Root Parent
        {
            get
            {
                // This cast assumes the owning collection's parent is a Root. Any other parent
                // type throws InvalidCastException.
                return (global::Cyteza.Ets.Sdk.Root)ParentInternal;
            }
        }

        public global::Cyteza.Ets.Sdk.Product.ManufacturerCollection ParentCollection
        {
            get
            {
                return (global::Cyteza.Ets.Sdk.Product.ManufacturerCollection)ParentCollectionInternal;
            }
        }

        public string Name
        {
            get
            {
                return TypedDeagleObject.Name;
            }
        }

        public IEnumerable<global::Cyteza.Ets.Sdk.Product.CatalogItem> AllCatalogItems
        {
            get
            {
                // A new list is built on every read, so adding to or removing from the returned
                // sequence does not touch the manufacturer.
                List<global::Cyteza.Ets.Sdk.Product.CatalogItem> allCatalogItems = new List<global::Cyteza.Ets.Sdk.Product.CatalogItem>();
                // This goes through the CatalogSections property, which also creates and caches
                // the section wrapper if it is not built yet.
                RecursiveLoadCatalogItems(CatalogSections, allCatalogItems);
                return allCatalogItems;
            }
        }

        /// <summary>
        /// Walks the tree in pre-order. For example, section A holds item a1 and has a subsection B
        /// holding b1, and section C holds c1. The result is a1, b1, c1. An empty section
        /// collection ends that branch of the recursion.
        /// </summary>
        private static void RecursiveLoadCatalogItems(global::Cyteza.Ets.Sdk.Product.CatalogSectionCollection catalogSections, List<global::Cyteza.Ets.Sdk.Product.CatalogItem> allCatalogItems)
        {
            foreach (global::Cyteza.Ets.Sdk.Product.CatalogSection catalogSection in catalogSections)
            {
                allCatalogItems.AddRange(catalogSection.CatalogItems);
                // The recursion goes as deep as the sections are nested.
                RecursiveLoadCatalogItems(catalogSection.CatalogSections, allCatalogItems);
            }
        }

        public ushort CytezaManufacturerId
        {
            get
            {
                return TypedDeagleObject.CytezaManufacturerId;
            }
        }

        public CultureInfo DefaultLanguage
        {
            get
            {
                return TypedDeagleObject.DefaultLanguage;
            }
        }

        public global::Cyteza.Ets.Sdk.Product.ManufacturerCollection CompatibilityGroup
        {
            get
            {
                if (_compatibilityGroup == null)
                {
                    // Unlike the other collections, this one is built with the Root (Parent) as
                    // its second argument, not with this manufacturer.
                    _compatibilityGroup = new global::Cyteza.Ets.Sdk.Product.ManufacturerCollection(TypedDeagleObject.CompatibilityGroup, Parent);
                }

                return _compatibilityGroup;
            }
        }

        public global::Cyteza.Ets.Sdk.Product.ApplicationProgramCollection ApplicationPrograms
        {
            get
            {
                if (_applicationProgramCollection == null)
                {
                    // Passes this manufacturer as the owner, so children built inside the
                    // collection can reach back to it.
                    _applicationProgramCollection = new global::Cyteza.Ets.Sdk.Product.ApplicationProgramCollection(TypedDeagleObject.ApplicationPrograms, this);
                }

                return _applicationProgramCollection;
            }
        }

        public global::Cyteza.Ets.Sdk.Product.BaggageCollection Baggages
        {
            get
            {
                if (_baggageCollection == null)
                {
                    _baggageCollection = new global::Cyteza.Ets.Sdk.Product.BaggageCollection(TypedDeagleObject.Baggages, this);
                }

                return _baggageCollection;
            }
        }

        public global::Cyteza.Ets.Sdk.Product.CatalogSectionCollection CatalogSections
        {
            get
            {
                if (_catalogSectionCollection == null)
                {
                    _catalogSectionCollection = new global::Cyteza.Ets.Sdk.Product.CatalogSectionCollection(TypedDeagleObject.CatalogSections, this);
                }

                return _catalogSectionCollection;
            }
        }

        public global::Cyteza.Ets.Sdk.Product.HardwareCollection Hardware
        {
            get
            {
                if (_hardwareCollection == null)
                {
                    _hardwareCollection = new global::Cyteza.Ets.Sdk.Product.HardwareCollection(TypedDeagleObject.Hardware, this);
                }

                return _hardwareCollection;
            }
        }

        public string OrderNumberFormattingScript
        {
            get
            {
                return TypedDeagleObject.OrderNumberFormattingScript;
            }
        }

        private global::Cyteza.Ets.ObjectModel.Product.Manufacturer TypedDeagleObject
        {
            get
            {
                // The constructor only accepts an object-model Manufacturer, so this cast holds
                // for every instance.
                return (global::Cyteza.Ets.ObjectModel.Product.Manufacturer)DeagleObject;
            }
        }
    }
}
