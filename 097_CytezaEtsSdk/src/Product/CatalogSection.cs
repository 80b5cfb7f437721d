#pragma warning disable 1591

namespace Cyteza.Ets.Sdk.Product
{
	using System.Globalization;

    using Cyteza.Ets.ObjectModel.Product;
    using Cyteza.Ets.Sdk.MasterData;
    using Cyteza.Ets.Sdk.Product;



    /// <summary>
    /// This class represents a CatalogSection DomObject
    /// </summary>
    public sealed class CatalogSection : DomObject
    {
        /// <summary>
        /// Internal variable, used as backend of the 'CatalogItemCollection' DomCollection Property
        /// </summary>
        private CatalogItemCollection _catalogItemCollection;

        /// <summary>
        /// Internal variable, used as backend of the 'ChildCatalogSections' DomCollection Property
        /// </summary>
        private CatalogSectionCollection _childCatalogSections;

        /// <summary>
        /// Internal variable, used as backend of the 'ParentCatalogSection' DomObject Property
        /// </summary>
        private CatalogSection _catalogSectionParent;

        /// <summary>
        /// Initializes a new instance of the <see cref="CatalogSection" /> class.
        /// </summary>
        /// <param name="deagleObject">The Dom object that is wrapped by the new CatalogSection instance</param>
        /// <param name="parentCollection">>The CatalogSectionCollection the new CatalogSection object belongs to</param>
        internal CatalogSection(Cyteza.Ets.ObjectModel.Product.CatalogSection deagleObject, CatalogSectionCollection parentCollection)
            : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }

        /// <summary>
        /// Gets the DomObject which is the parent of the given DomObject. 
        /// </summary>
        /// <value>
        /// The DomObject parent of the given DomObject. 
        /// </value>
        public DomObject Parent
        {
            get { return this.ParentInternal; }
        }
        
        /// <summary>
        /// Gets the DomObjectCollection to which the given DomObject belongs to. 
        /// </summary>
        /// <value>
        /// The DomObjectCollection the given DomObject belongs to. 
        /// </value>
        public CatalogSectionCollection ParentCollection
        {
            get { return (CatalogSectionCollection)this.ParentCollectionInternal; }
        }
        
        /// <summary>
        /// Gets the section name. 
        /// </summary>
        /// <value>
        /// The section name. 
        /// </value>
        public string Name
        {
            get { return this.TypedDeagleObject.Name; }
        }
		
        /// <summary>
        /// Gets the order number of the given catalogue section. Used to find the catalogue section. For ordering the numbers are seen as decimal strings. 
        /// </summary>
        /// <value>
        /// The order number of the given catalogue section. Used to find the catalogue section. For ordering the numbers are seen as decimal strings. 
        /// </value>
        public string Number
        {
            get { return this.TypedDeagleObject.Number; }
        }
		
        /// <summary>
        /// Gets the catalogue Section description. 
        /// </summary>
        /// <value>
        /// The catalogue Section description. 
        /// </value>
        public string VisibleDescription
        {
            get { return this.TypedDeagleObject.VisibleDescription; }
        }
		
        /// <summary>
        /// Gets the nonRegRelevantDataVersion. 
        /// This property determines the version of the Non RegRelevant Data of a datum. It is necessary because the set of Non RegRelevant Data can (and does for ETS4), deviate from ETS3 and we need to be able to tell the difference. This property always denotes the latest version. 
        /// </summary>
        /// <value>
        /// The nonRegRelevantDataVersion. 
        /// </value>
        public ushort NonRegRelevantDataVersion
        {
            get { return this.TypedDeagleObject.NonRegRelevantDataVersion; }
        }
		
        /// <summary>
        /// Gets the DefaultLanguage. 
        /// </summary>
        /// <value>
        /// The DefaultLanguage. 
        /// </value>
        public CultureInfo DefaultLanguage
        {
            get { return this.TypedDeagleObject.DefaultLanguage; }
        }
		
        /// <summary>
        /// Gets a collection of CatalogItem DomObjects, where the property's parent is this CatalogSection DomObject 
        /// </summary>
        /// <value>
        /// A collection of CatalogItem DomObjects, where the property's parent is this CatalogSection DomObject 
        /// </value>
        public CatalogItemCollection CatalogItems
        {
            get
            {
                if (this._catalogItemCollection == null)
                {
                    this._catalogItemCollection = new CatalogItemCollection(this.TypedDeagleObject.CatalogItems, this);
                }

                return this._catalogItemCollection;
            }
        }
		
        /// <summary>
        /// Gets a collection of CatalogSection DomObjects, where the property's parent is this CatalogSection DomObject 
        /// </summary>
        /// <value>
        /// A collection of CatalogSection DomObjects, where the property's parent is this CatalogSection DomObject 
        /// </value>
        public CatalogSectionCollection CatalogSections
        {
            get
            {
                if (this._childCatalogSections == null)
                {
                    this._childCatalogSections = new CatalogSectionCollection(this.TypedDeagleObject.ChildCatalogSections, this);
                }

                return this._childCatalogSections;
            }
        }
        
        /// <summary>
        /// Gets the parent's CatalogSection DomObject 
        /// </summary>
        /// <value>
        /// The parent's CatalogSection DomObject 
        /// </value>
        public CatalogSection ParentCatalogSection
        {
            get
            {
                if (this._catalogSectionParent == null && TypedDeagleObject.CatalogSectionParent != null)
                {
                    this._catalogSectionParent = this.ParentInternal as CatalogSection ?? new CatalogSection(this.TypedDeagleObject.CatalogSectionParent, this.ParentCollection);
                }

                return this._catalogSectionParent;
            }
        }
        
        private Cyteza.Ets.ObjectModel.Product.CatalogSection TypedDeagleObject { get { return (Cyteza.Ets.ObjectModel.Product.CatalogSection)this.DeagleObject; } }
    }
}
#pragma warning restore 1591
