#pragma warning disable 1591

namespace Cyteza.Ets.Sdk.Product
{
	using System.Linq;

    using Cyteza.Ets.ObjectModel.Product;
    using Cyteza.Ets.Sdk.Product;



    /// <summary>
    /// This class represents a Hardware DomObject
    /// </summary>
    public sealed class Hardware : DomObject
    {
        /// <summary>
        /// Internal variable, used as backend of the 'Hardware2Programs' DomCollection Property
        /// </summary>
        private Hardware2ProgramCollection _hardware2ProgramCollection;

        /// <summary>
        /// Internal variable, used as backend of the 'OriginalManufacturer' DomObject Property
        /// </summary>
        private Manufacturer _originalManufacturer;

        /// <summary>
        /// Internal variable, used as backend of the 'ProductCollection' DomCollection Property
        /// </summary>
        private ProductCollection _productCollection;

        /// <summary>
        /// Initializes a new instance of the <see cref="Hardware" /> class.
        /// </summary>
        /// <param name="deagleObject">The Dom object that is wrapped by the new Hardware instance</param>
        /// <param name="parentCollection">>The HardwareCollection the new Hardware object belongs to</param>
        internal Hardware(Cyteza.Ets.ObjectModel.Product.Hardware deagleObject, HardwareCollection parentCollection)
            : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }

        /// <summary>
        /// Gets the DomObject which is the parent of the given DomObject. 
        /// </summary>
        /// <value>
        /// The DomObject parent of the given DomObject. 
        /// </value>
        public Manufacturer Parent
        {
            get { return (Manufacturer)this.ParentInternal; }
        }
        
        /// <summary>
        /// Gets the DomObjectCollection to which the given DomObject belongs to. 
        /// </summary>
        /// <value>
        /// The DomObjectCollection the given DomObject belongs to. 
        /// </value>
        public HardwareCollection ParentCollection
        {
            get { return (HardwareCollection)this.ParentCollectionInternal; }
        }
        
        /// <summary>
        /// Gets the unambiguous name for the given device. 
        /// </summary>
        /// <value>
        /// The unambiguous name for the given device. 
        /// </value>
        public string Name
        {
            get { return this.TypedDeagleObject.Name; }
        }
		
        /// <summary>
        /// Gets the mandatory value for the Bus Current, the device takes from CYTEZA bus. The value has to be more than 0. The unit is mA. 
        /// </summary>
        /// <value>
        /// The mandatory value for the Bus Current, the device takes from CYTEZA bus. The value has to be more than 0. The unit is mA. 
        /// </value>
        public float BusCurrent
        {
            get { return this.TypedDeagleObject.BusCurrent; }
        }
		
        /// <summary>
        /// Gets a collection of Hardware2Program DomObjects, where the property's parent is this Hardware DomObject 
        /// </summary>
        /// <value>
        /// A collection of Hardware2Program DomObjects, where the property's parent is this Hardware DomObject 
        /// </value>
        public Hardware2ProgramCollection Hardware2Programs
        {
            get
            {
                if (this._hardware2ProgramCollection == null)
                {
                    this._hardware2ProgramCollection = new Hardware2ProgramCollection(this.TypedDeagleObject.Hardware2Programs, this);
                }

                return this._hardware2ProgramCollection;
            }
        }

        /// <summary>
        /// Gets determines the existence of an application program interface for the IAp interface. In the context of code generation or data import/export, this property must be set to TRUE. HARDWARE can refer maximally to 254 APPLICATIONPROGRAM interfaces. 
        /// </summary>
        /// <value>
        /// Determines the existence of an application program interface for the IAp interface. In the context of code generation or data import/export, this property must be set to TRUE. HARDWARE can refer maximally to 254 APPLICATIONPROGRAM interfaces. 
        /// </value>
        public bool HasApplicationProgram
        {
            get { return this.TypedDeagleObject.HasApplicationProgram; }
        }
		
        /// <summary>
        /// Gets determines the existence of an application program interface for the IApRef interface. HARDWARE can refer maximally to 254 APPLICATIONPROGRAM interfaces. 
        /// </summary>
        /// <value>
        /// Determines the existence of an application program interface for the IApRef interface. HARDWARE can refer maximally to 254 APPLICATIONPROGRAM interfaces. 
        /// </value>
        public bool HasApplicationProgram2
        {
            get { return this.TypedDeagleObject.HasApplicationProgram2; }
        }
		
        /// <summary>
        /// Gets determines the existence of an individual address for the given hardware. 
        /// </summary>
        /// <value>
        /// Determines the existence of an individual address for the given hardware. 
        /// </value>
        public bool HasIndividualAddress
        {
            get { return this.TypedDeagleObject.HasIndividualAddress; }
        }
		
        /// <summary>
        /// Gets determines whether this device is considered to be an accessory. 
        /// 
        /// If this property is set to TRUE, ETS will not warn about the fact that the device is not contained in 
        /// any system object. The export function of ETS will not include accessories. 
        /// </summary>
        /// <value>
        /// Determines whether this device is considered to be an accessory. 
        /// 
        /// If this property is set to TRUE, ETS will not warn about the fact that the device is not contained in 
        /// any system object. The export function of ETS will not include accessories. 
        /// </value>
        public bool IsAccessory
        {
            get { return this.TypedDeagleObject.IsAccessory; }
        }
		
        /// <summary>
        /// Gets determines whether the device is a bus cable. 
        /// 
        /// If this property is set to TRUE, ETS will list this device even if no individual address 
        /// (for different VersionNumber) is assigned by the installer. In this case, ETS assigns automatically 
        /// the single existing individual address for this device. 
        /// </summary>
        /// <value>
        /// Determines whether the device is a bus cable. 
        /// 
        /// If this property is set to TRUE, ETS will list this device even if no individual address 
        /// (for different VersionNumber) is assigned by the installer. In this case, ETS assigns automatically 
        /// the single existing individual address for this device. 
        /// </value>
        public bool IsCable
        {
            get { return this.TypedDeagleObject.IsCable; }
        }
		
        /// <summary>
        /// Gets determines whether the devices is a bus choke. 
        /// 
        /// If this property is set to TRUE, ETS will list this device even if no individual address 
        /// (for different VersionNumber) is assigned by the installer. In this case, ETS assigns automatically 
        /// the single existing individual address for this device. 
        /// </summary>
        /// <value>
        /// Determines whether the devices is a bus choke. 
        /// 
        /// If this property is set to TRUE, ETS will list this device even if no individual address 
        /// (for different VersionNumber) is assigned by the installer. In this case, ETS assigns automatically 
        /// the single existing individual address for this device. 
        /// </value>
        public bool IsChoke
        {
            get { return this.TypedDeagleObject.IsChoke; }
        }
		
        /// <summary>
        /// Gets determines whether the device is a bus coupler. 
        /// 
        /// If this property is set to TRUE, ETS will list this device even if no individual address 
        /// (for different VersionNumber) is assigned by the installer. In this case, ETS assigns automatically 
        /// the single existing individual address for this device. 
        /// </summary>
        /// <value>
        /// Determines whether the device is a bus coupler. 
        /// 
        /// If this property is set to TRUE, ETS will list this device even if no individual address 
        /// (for different VersionNumber) is assigned by the installer. In this case, ETS assigns automatically 
        /// the single existing individual address for this device. 
        /// </value>
        public bool IsCoupler
        {
            get { return this.TypedDeagleObject.IsCoupler; }
        }
		
        /// <summary>
        /// Gets determines whether this is an ip capable product. 
        /// </summary>
        /// <value>
        /// Determines whether this is an ip capable product. 
        /// </value>
        public bool IsIpEnabled
        {
            get { return this.TypedDeagleObject.IsIpEnabled; }
        }
		
        /// <summary>
        /// Gets determines whether the device is a bus powerline repeater. 
        /// </summary>
        /// <value>
        /// Determines whether the device is a bus powerline repeater. 
        /// </value>
        public bool IsPowerLineRepeater
        {
            get { return this.TypedDeagleObject.IsPowerLineRepeater; }
        }
		
        /// <summary>
        /// Gets determines whether the device is a bus powerline signal filter. 
        /// </summary>
        /// <value>
        /// Determines whether the device is a bus powerline signal filter. 
        /// </value>
        public bool IsPowerLineSignalFilter
        {
            get { return this.TypedDeagleObject.IsPowerLineSignalFilter; }
        }
		
        /// <summary>
        /// Gets determines whether the device is a bus power supply. 
        /// 
        /// If this property is set to TRUE, ETS will list this device even if no individual address 
        /// (for different VersionNumber) is assigned by the installer. In this case, ETS assigns automatically 
        /// the single existing individual address for this device. 
        /// </summary>
        /// <value>
        /// Determines whether the device is a bus power supply. 
        /// 
        /// If this property is set to TRUE, ETS will list this device even if no individual address 
        /// (for different VersionNumber) is assigned by the installer. In this case, ETS assigns automatically 
        /// the single existing individual address for this device. 
        /// </value>
        public bool IsPowerSupply
        {
            get { return this.TypedDeagleObject.IsPowerSupply; }
        }
		
        /// <summary>
        /// Gets specfies, whether the device is downloadable without a plugin. 
        /// </summary>
        /// <value>
        /// Specfies, whether the device is downloadable without a plugin. 
        /// </value>
        public bool NoDownloadWithoutPlugIn
        {
            get { return this.TypedDeagleObject.NoDownloadWithoutPlugIn; }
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
        /// Gets the original Manufacturer DomObject, where the property's parent is this Hardware DomObject 
        /// </summary>
        /// <value>
        /// The original Manufacturer DomObject, where the property's parent is this Hardware DomObject 
        /// </value>
        public Manufacturer OriginalManufacturer
        {
            get
            {
                if (this._originalManufacturer == null && this.TypedDeagleObject.OriginalManufacturer != null)
                {
                    this._originalManufacturer =
                      (Manufacturer)this.Parent.Parent.Manufacturers[this.TypedDeagleObject.OriginalManufacturer];
                }

                return this._originalManufacturer;
            }
        }
		
        /// <summary>
        /// Gets a collection of Product DomObjects, where the property's parent is this Hardware DomObject 
        /// </summary>
        /// <value>
        /// A collection of Product DomObjects, where the property's parent is this Hardware DomObject 
        /// </value>
        public ProductCollection Products
        {
            get
            {
                if (this._productCollection == null)
                {
                    this._productCollection = new ProductCollection(this.TypedDeagleObject.Products, this);
                }

                return this._productCollection;
            }
        }
		
        /// <summary>
        /// Gets the serial number. 
        /// </summary>
        /// <value>
        /// The serial number. 
        /// </value>
        public string SerialNumber
        {
            get { return this.TypedDeagleObject.SerialNumber; }
        }
		
        /// <summary>
        /// Gets the VersionNumber of the current Hardware DomObject 
        /// </summary>
        /// <value>
        /// The VersionNumber of the current Hardware DomObject 
        /// </value>
        public ushort VersionNumber
        {
            get { return this.TypedDeagleObject.VersionNumber; }
        }
		
        private Cyteza.Ets.ObjectModel.Product.Hardware TypedDeagleObject { get { return (Cyteza.Ets.ObjectModel.Product.Hardware)this.DeagleObject; } }
    }
}
#pragma warning restore 1591
