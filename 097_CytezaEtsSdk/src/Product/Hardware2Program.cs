#pragma warning disable 1591

namespace Cyteza.Ets.Sdk.Product
{
	using System.Collections.Generic;

    using Cyteza.Ets.ObjectModel.Product;
    using Cyteza.Ets.Sdk.MasterData;
    using Cyteza.Ets.Sdk.Product;



    /// <summary>
    /// This class represents a Hardware2Program DomObject
    /// </summary>
    public sealed class Hardware2Program : DomObject
    {
        /// <summary>
        /// Internal variable, used as backend of the 'ApplicationProgram' DomObject Property
        /// </summary>
        private ApplicationProgram _applicationProgram;

        /// <summary>
        /// Internal variable, used as backend of the 'ApplicationProgram2' DomObject Property
        /// </summary>
        private ApplicationProgram _applicationProgram2;

        /// <summary>
        /// Initializes a new instance of the <see cref="Hardware2Program" /> class.
        /// </summary>
        /// <param name="deagleObject">The Dom object that is wrapped by the new Hardware2Program instance</param>
        /// <param name="parentCollection">>The Hardware2ProgramCollection the new Hardware2Program object belongs to</param>
        internal Hardware2Program(Cyteza.Ets.ObjectModel.Product.Hardware2Program deagleObject, Hardware2ProgramCollection parentCollection)
            : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }

        /// <summary>
        /// Gets the DomObject which is the parent of the given DomObject. 
        /// </summary>
        /// <value>
        /// The DomObject parent of the given DomObject. 
        /// </value>
        public Hardware Parent
        {
            get { return (Hardware)this.ParentInternal; }
        }
        
        /// <summary>
        /// Gets the DomObjectCollection to which the given DomObject belongs to. 
        /// </summary>
        /// <value>
        /// The DomObjectCollection the given DomObject belongs to. 
        /// </value>
        public Hardware2ProgramCollection ParentCollection
        {
            get { return (Hardware2ProgramCollection)this.ParentCollectionInternal; }
        }
        
        /// <summary>
        /// Gets the ApplicationProgram DomObject, where the property's parent is this Hardware2Program DomObject 
        /// </summary>
        /// <value>
        /// The ApplicationProgram DomObject, where the property's parent is this Hardware2Program DomObject 
        /// </value>
        public ApplicationProgram ApplicationProgram
        {
            get
            {
                if (this._applicationProgram == null)
                {
                    var apProg = this.TypedDeagleObject.ApplicationProgram;
                    if (apProg != null)
                    {
                        this._applicationProgram =
                            (ApplicationProgram)this.Parent.Parent.ApplicationPrograms[apProg];
                    }
                }

                return this._applicationProgram;
            }
        }

        /// <summary>
        /// Gets specifys whether the product can't be used in ETS without an installed plug in. 
        /// </summary>
        /// <value>
        /// Specifys whether the product can't be used in ETS without an installed plug in. 
        /// </value>
        public bool NoDownloadWithoutPlugin
        {
            get { return this.TypedDeagleObject.NoDownloadWithoutPlugin; }
        }
		
        /// <summary>
        /// Gets determines whether the product needs a reimport into ETS. 
        /// </summary>
        /// <value>
        /// Determines whether the product needs a reimport into ETS. 
        /// </value>
        public bool RequiresReImport
        {
            get { return this.TypedDeagleObject.RequiresReImport; }
        }
		
        /// <summary>
        /// Gets determines whether the standard ETS import is able to correctly load APs for editing. 
        /// </summary>
        /// <value>
        /// Determines whether the standard ETS import is able to correctly load APs for editing. 
        /// </value>
        public bool IsBrokenForEditing
        {
            get { return this.TypedDeagleObject.IsBrokenForEditing; }
        }
		
        /// <summary>
        /// Gets the ApplicationProgram2 DomObject, where the property's parent is this Hardware2Program DomObject. 
        /// </summary>
        /// <value>
        /// The ApplicationProgram2 DomObject, where the property's parent is this Hardware2Program DomObject. 
        /// </value>
        public ApplicationProgram ApplicationProgram2
        {
            get
            {
                if (this._applicationProgram2 == null)
                {
                    var apProg = this.TypedDeagleObject.ApplicationProgram2;
                    if (apProg != null)
                    {
                        this._applicationProgram2 =
                            (ApplicationProgram)this.Parent.Parent.ApplicationPrograms[apProg];
                    }
                }

                return this._applicationProgram2;
            }
        }

        /// <summary>
        /// Gets an IEnumerable collection of MediumTypes 
        /// </summary>
        /// <value>
        /// An IEnumerable collection of MediumTypes 
        /// </value>
        public IEnumerable<MediumType> MediumTypes
        {
            get
            {
                IList<MediumType> medTypes = new List<MediumType>();
                var medTypeColl = this.Parent.Parent.Parent.CytezaMasterData.MediumTypes;
                foreach (var medType in this.TypedDeagleObject.MediumTypes)
                {
                    medTypes.Add(new MediumType(medType, medTypeColl));
                }

                return medTypes;
            }
        }

        /// <summary>
        /// Gets the checksum of the application program onto this device. This may be null. 
        /// </summary>
        /// <value>
        /// The checksum of the application program onto this device. This may be null. 
        /// </value>
        public byte[] CheckSums
        {
            get { return this.TypedDeagleObject.CheckSums; }
        }
		
        /// <summary>
        /// Gets the loaded image of the application program onto this device. This may be null. 
        /// </summary>
        /// <value>
        /// The loaded image of the application program onto this device. This may be null. 
        /// </value>
        public byte[] LoadedImage
        {
            get { return this.TypedDeagleObject.LoadedImage; }
        }

        private ObjectModel.Product.Hardware2Program TypedDeagleObject { get { return (Cyteza.Ets.ObjectModel.Product.Hardware2Program)this.DeagleObject; } }
    }
}
#pragma warning restore 1591
