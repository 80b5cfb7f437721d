#pragma warning disable 1591

namespace Cyteza.Ets.Sdk.Product
{
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;

    using Cyteza.Ets.ObjectModel.Product;
    using Cyteza.Ets.Sdk.MasterData;
    using Cyteza.Ets.Sdk.Product;



    /// <summary>
    /// This class represents a CatalogItem DomObject
    /// </summary>
    public sealed class CatalogItem : DomObject
    {
        /// <summary>
        /// Internal variable, used as backend of the 'Hardware2Program' DomObject Property
        /// </summary>
        private Hardware2Program _hardware2Program;

        /// <summary>
        /// Internal variable, used as backend of the 'Product' DomObject Property
        /// </summary>
        private Product _product;

        /// <summary>
        /// Internal variable, used as backend of the 'ParentManufacturer' DomObject Property
        /// </summary>
        private Manufacturer _parentManufacturer;

        /// <summary>
        /// Initializes a new instance of the <see cref="CatalogItem" /> class.
        /// </summary>
        /// <param name="deagleObject">The Dom object that is wrapped by the new CatalogItem instance</param>
        /// <param name="parentCollection">>The CatalogItemCollection the new CatalogItem object belongs to</param>
        internal CatalogItem(Cyteza.Ets.ObjectModel.Product.CatalogItem deagleObject, CatalogItemCollection parentCollection)
            : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }

        /// <summary>
        /// Gets the DomObject which is the parent of the given DomObject. 
        /// </summary>
        /// <value>
        /// The DomObject parent of the given DomObject. 
        /// </value>
        public CatalogSection Parent
        {
            get { return (CatalogSection)this.ParentInternal; }
        }
        
        /// <summary>
        /// Gets the DomObjectCollection to which the given DomObject belongs to. 
        /// </summary>
        /// <value>
        /// The DomObjectCollection the given DomObject belongs to. 
        /// </value>
        public CatalogItemCollection ParentCollection
        {
            get { return (CatalogItemCollection)this.ParentCollectionInternal; }
        }
        
        /// <summary>
        /// Gets an IEnumerable collection of MediumTypes. 
        /// Defines the media type, CatalogItem (Product) can be used to download settings into the device. 
        /// Dependant on the media type, predefined kind of RF ranges, power levels, modulations, etc. can be used. 
        /// (e.g. Cable, Radio, Fieldbus) 
        /// </summary>
        /// <value>
        /// An IEnumerable collection of MediumTypes. 
        /// </value>
        public IEnumerable<MediumType> MediumTypes
        {
            get
            {
                IList<MediumType> medTypes = new List<MediumType>();
                var medTypeColl = this.ParentManufacturer.Parent.CytezaMasterData.MediumTypes;
                foreach (var medType in this.TypedDeagleObject.MediumTypes)
                {
                    medTypes.Add(new MediumType(medType, medTypeColl));
                }

                return medTypes;
            }
        }

        /// <summary>
        /// Gets the Hardware2Program. 
        /// </summary>
        /// <value>
        /// The Hardware2Program. 
        /// </value>
        public Hardware2Program Hardware2Program
        {
            get
            {
                if (this._hardware2Program == null)
                {
                    Hardware hwObj =
                        this.ParentManufacturer.Hardware.Where(c => c.DeagleObject == this.TypedDeagleObject.Hardware2Program.Parent)
                            .FirstOrDefault();
                    this._hardware2Program = hwObj.Hardware2Programs.Where(c => c.DeagleObject == this.TypedDeagleObject.Hardware2Program).FirstOrDefault();
                }

                return this._hardware2Program;
            }
        }
		
        /// <summary>
        /// Gets the Product. 
        /// </summary>
        /// <value>
        /// The Product. 
        /// </value>
        public Product Product
        {
            get
            {
                if (this._product == null)
                {
                    Hardware hwObj =
                        this.ParentManufacturer.Hardware.Where(c => c.DeagleObject == this.TypedDeagleObject.Hardware2Program.Parent)
                            .FirstOrDefault();
                    this._product = hwObj.Products.Where(c => c.DeagleObject == this.TypedDeagleObject.Product).FirstOrDefault();
                }

                return this._product;
            }
        }
		
        /// <summary>
        /// Gets the Manufacturer on the root of the given DomObject. 
        /// </summary>
        /// <value>
        /// The Manufacturer on the root of the given DomObject. 
        /// </value>
        public Manufacturer ParentManufacturer
        {
            get
            {
                if (this._parentManufacturer == null)
                {
                    DomObject par = this.Parent;
                    while (!(par is Manufacturer))
                    {
                        par = (par as CatalogSection).Parent;
                    }

                    this._parentManufacturer = (Manufacturer)par;
                }

                return this._parentManufacturer;
            }
        }
        
        /// <summary>
        /// Gets the unambiguous name for the catalogue item. 
        /// </summary>
        /// <value>
        /// The unambiguous name for the catalogue item. 
        /// </value>
        public string Name
        {
            get { return this.TypedDeagleObject.Name; }
        }
		
        /// <summary>
        /// Gets an ascending number to search for the catalogue item inside a catalogue section and ordering of catalogue items. 
        /// </summary>
        /// <value>
        /// An ascending number to search for the catalogue item inside a catalogue section and ordering of catalogue items. 
        /// </value>
        public int Number
        {
            get { return this.TypedDeagleObject.Number; }
        }
		
        /// <summary>
        /// Gets the text displayed in the ETS catalogue tool. 
        /// </summary>
        /// <value>
        /// The text displayed in the ETS catalogue tool. 
        /// </value>
        public string VisibleDescription
        {
            get { return this.TypedDeagleObject.VisibleDescription; }
        }
		
        /// <summary>
        /// Gets the nonRegRelevantDataVersion. 
        /// This property determines the version of the Non RegRelevant Data of a datum. 
        /// It is necessary because the set of Non RegRelevant Data can (and does for ETS4), deviate from ETS3 
        /// and we need to be able to tell the difference. This property always denotes the latest version. 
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
		
        private Cyteza.Ets.ObjectModel.Product.CatalogItem TypedDeagleObject { get { return (ObjectModel.Product.CatalogItem)this.DeagleObject; } }
    }
}
#pragma warning restore 1591
