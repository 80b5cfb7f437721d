using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using DO = Cyteza.Ets.ObjectModel;
using DOProduct = Cyteza.Ets.ObjectModel.Product;
using CytezaEnum = Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.Sdk.MasterData;

namespace Cyteza.Ets.Sdk.Product
{
    /// <summary>
    /// Represents an ETS-Application-program.
    /// </summary>
    public sealed class ApplicationProgram : DomObject
    {
        ApplicationSegmentCollection _absoluteSegmentCollection;
        AddressTable _addressTable;
        ApplicationBinaryDataCollection _applicationBinaryData;
        ApplicationOptions _applicationProgramOptions;
        AssociationTable _associationTable;
        ComObjectRefCollection _comObjectRefs;
        ComObjectCollection _comObjects;
        ApplicationAbsoluteSegment _communicationObjectTableSegment;
        ApplicationExtension _extension;
        Manufacturer _manufacturer;
        MaskVersion _maskVersion;
        Manufacturer _originalManufacturer;
        ParameterCalculationCollection _parameterCalculationCollection;
        ParameterRefCollection _parameterRefCollection;
        ApplicationParameter _parameterCollection;
        ParameterTypeCollection _parameterTypeCollection;
        ApplicationSegmentCollection _relativeSegmentCollection;

        internal ApplicationProgram(DOProduct.ApplicationProgram deagleObject, 
            ApplicationProgramCollection parentCollection)
            : base(deagleObject, parentCollection.ParentInternal, parentCollection)
        {
        }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public Manufacturer Parent
        {
            get { return (Manufacturer) ParentInternal; }
        }

        /// <summary>
        /// Gets the parent collection.
        /// </summary>
        /// <value>The parent collection.</value>
        public new ApplicationProgramCollection ParentCollection
        {
            get { return (ApplicationProgramCollection) ParentCollectionInternal; }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get { return TypedDeagleObject.Name; }
        }

        /// <summary>
        /// Gets the abolute segments.
        /// </summary>
        /// <value>The abolute segments.</value>
        public ApplicationSegmentCollection AbsoluteSegments
        {
            get
            {
                if (_absoluteSegmentCollection == null)
                {
                    _absoluteSegmentCollection = new ApplicationSegmentCollection(
                        TypedDeagleObject.AbsoluteSegments, this);
                }
                return _absoluteSegmentCollection;
            }
        }

        /// <summary>
        /// Gets the additional addresses count.
        /// </summary>
        /// <value>The additional addresses count.</value>
        public int AdditionalAddressesCount
        {
            get { return TypedDeagleObject.AdditionalAddressesCount; }
        }

        /// <summary>
        /// Gets the address table.
        /// </summary>
        /// <value>The address table.</value>
        public AddressTable AddressTable
        {
            get
            {
                if (_addressTable == null && TypedDeagleObject.AddressTable != null)
                {
                    _addressTable = new AddressTable(TypedDeagleObject, this);
                }
                return _addressTable;
            }
        }

        /// <summary>
        /// Gets the application binary datas.
        /// </summary>
        /// <value>The application binary datas.</value>
        public ApplicationBinaryDataCollection ApplicationBinaryDatas
        {
            get
            {
                if (_applicationBinaryData == null)
                {
                    _applicationBinaryData = new ApplicationBinaryDataCollection(TypedDeagleObject.ApplicationBinaryDatas,
                                                                                 this);
                }
                return _applicationBinaryData;
            }
        }

        /// <summary>
        /// Gets the application number.
        /// </summary>
        /// <value>The application number.</value>
        public ushort ApplicationNumber
        {
            get { return TypedDeagleObject.ApplicationNumber; }
        }

        /// <summary>
        /// Gets the application program.
        /// </summary>
        /// <value>The application program.</value>
        public ApplicationOptions ApplicationProgramOptions
        {
            get
            {
                if (_applicationProgramOptions == null && TypedDeagleObject.ApplicationProgramOptions != null)
                {
                    _applicationProgramOptions = new ApplicationOptions(TypedDeagleObject);
                }
                return _applicationProgramOptions;
            }
        }

        /// <summary>
        /// Gets the application version.
        /// </summary>
        /// <value>The application version.</value>
        public byte ApplicationVersion
        {
            get { return TypedDeagleObject.ApplicationVersion; }
        }

        /// <summary>
        /// Gets the association table.
        /// </summary>
        /// <value>The association table.</value>
        public AssociationTable AssociationTable
        {
            get
            {
                if (_associationTable == null && TypedDeagleObject.AssociationTable != null)
                {
                    _associationTable = new AssociationTable(TypedDeagleObject, AbsoluteSegments);
                }
                return _associationTable;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ApplicationProgram"/> is broken.
        /// </summary>
        /// <value><c>true</c> if broken; otherwise, <c>false</c>.</value>
        public bool Broken
        {
            get { return TypedDeagleObject.Broken; }
        }

        /// <summary>
        /// Gets the com object refs.
        /// </summary>
        /// <value>The com object refs.</value>
        public ComObjectRefCollection ComObjectRefs
        {
            get
            {
                if (_comObjectRefs == null)
                {
                    _comObjectRefs = new ComObjectRefCollection(TypedDeagleObject.CommunicationObjectReferences, this);
                }
                return _comObjectRefs;
            }
        }

        /// <summary>
        /// Gets the fix up list.
        /// </summary>
        /// <value>The fix up list.</value>
        public IEnumerable<ApplicationFixUp> FixUpList
        {
            get
            {
                IList<ApplicationFixUp> fixUpList = new List<ApplicationFixUp>();
                foreach (var fixup in TypedDeagleObject.FixUpList)
                {
                    fixUpList.Add(new ApplicationFixUp(fixup, this));
                }
                return fixUpList;
            }
        }

        /// <summary>
        /// Gets the com objects.
        /// </summary>
        /// <value>The com objects.</value>
        public ComObjectCollection ComObjects
        {
            get
            {
                if (_comObjects == null)
                {
                    _comObjects = new ComObjectCollection(TypedDeagleObject.CommunicationObjects, this);
                }
                return _comObjects;
            }
        }

        /// <summary>
        /// Gets the communication object table segment.
        /// </summary>
        /// <value>The communication object table segment.</value>
        public ApplicationAbsoluteSegment CommunicationObjectTableSegment
        {
            get
            {
                if (_communicationObjectTableSegment == null
                    && TypedDeagleObject.CommunicationObjectTableSegment != null)
                {
                    _communicationObjectTableSegment =
                        (ApplicationAbsoluteSegment)
                        AbsoluteSegments[TypedDeagleObject.CommunicationObjectTableSegment];
                }
                return _communicationObjectTableSegment;
            }
        }

        /// <summary>
        /// Gets the com object table offset.
        /// </summary>
        /// <value>The com object table offset.</value>
        public uint ComObjectTableOffset
        {
            get { return TypedDeagleObject.ComObjectTableOffset; }
        }

        /// <summary>
        /// Gets the default language.
        /// </summary>
        /// <value>The default language.</value>
        public CultureInfo DefaultLanguage
        {
            get { return TypedDeagleObject.DefaultLanguage; }
        }

        /// <summary>
        /// Gets the device compare.
        /// </summary>
        /// <value>The device compare.</value>
        public XmlDocument DeviceCompare
        {
            get { return TypedDeagleObject.DeviceCompare; }
        }

        /// <summary>
        /// Gets the device compare as string.
        /// </summary>
        /// <value>The device compare as string.</value>
        public string DeviceCompareAsString
        {
            get { return TypedDeagleObject.DeviceCompareAsString; }
        }

        /// <summary>
        /// Gets a value indicating whether [download info incomplete].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [download info incomplete]; otherwise, <c>false</c>.
        /// </value>
        public bool DownloadInfoIncomplete
        {
            get { return TypedDeagleObject.DownloadInfoIncomplete; }
        }

        /// <summary>
        /// Gets the dynamic.
        /// </summary>
        /// <value>The dynamic.</value>
        public XmlDocument Dynamic
        {
            get { return TypedDeagleObject.Dynamic; }
        }

        /// <summary>
        /// Gets the dynamic as string.
        /// </summary>
        /// <value>The dynamic as string.</value>
        public string DynamicAsString
        {
            get { return TypedDeagleObject.DynamicAsString; }
        }

        /// <summary>
        /// Gets a value indicating whether [dynamic table management].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [dynamic table management]; otherwise, <c>false</c>.
        /// </value>
        public bool DynamicTableManagement
        {
            get { return TypedDeagleObject.DynamicTableManagement; }
        }

        /// <summary>
        /// Gets the extension.
        /// </summary>
        /// <value>The extension.</value>
        public ApplicationExtension Extension
        {
            get
            {
                if (_extension == null && TypedDeagleObject.Extension != null)
                {
                    _extension = new ApplicationExtension(TypedDeagleObject, Manufacturer);
                }
                return _extension;
            }
        }

        /// <summary>
        /// Gets the fingerprint.
        /// </summary>
        /// <value>The fingerprint.</value>
        public string Fingerprint
        {
            get { return TypedDeagleObject.Fingerprint; }
        }

        /// <summary>
        /// Gets the help file.
        /// </summary>
        /// <value>The help file.</value>
        public string HelpFile
        {
            get { return TypedDeagleObject.HelpFile; }
        }

        /// <summary>
        /// Gets the help topic.
        /// </summary>
        /// <value>The help topic.</value>
        public uint HelpTopic
        {
            get { return TypedDeagleObject.HelpTopic; }
        }

        /// <summary>
        /// Gets the name of the ip config.
        /// </summary>
        /// <value>The name of the ip config.</value>
        public CytezaEnum.ApplicationProgramIpConfig IpConfig
        {
            get { return TypedDeagleObject.IpConfig; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is registered.
        /// </summary>
        /// <value><c>true</c> if this instance is registered; otherwise, <c>false</c>.</value>
        public bool IsRegistered
        {
            get { return TypedDeagleObject.IsRegistered; }
        }

        DOProduct.ApplicationProgram TypedDeagleObject
        {
            get { return (DOProduct.ApplicationProgram) DeagleObject; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ApplicationProgram"/> is linkable.
        /// </summary>
        /// <value><c>true</c> if linkable; otherwise, <c>false</c>.</value>
        public bool Linkable
        {
            get { return TypedDeagleObject.Linkable; }
        }

        /// <summary>
        /// Gets the load procedures.
        /// </summary>
        /// <value>The load procedures.</value>
        public XmlDocument LoadProcedures
        {
            get { return TypedDeagleObject.LoadProcedures; }
        }

        /// <summary>
        /// Gets the load procedure style.
        /// </summary>
        /// <value>The load procedure style.</value>
        public CytezaEnum.LoadProcedureStyle LoadProcedureStyle
        {
            get { return TypedDeagleObject.LoadProcedureStyle; }
        }

        /// <summary>
        /// Gets the manufacturer.
        /// </summary>
        /// <value>The manufacturer.</value>
        public Manufacturer Manufacturer
        {
            get
            {
                if (this._manufacturer == null)
                {
                    this._manufacturer = new Manufacturer(this.TypedDeagleObject.Manufacturer, Parent.Parent.Manufacturers);
                }
                return this._manufacturer;
            }
        }

        /// <summary>
        /// Gets the mask version.
        /// </summary>
        /// <value>The mask version.</value>
        public MaskVersion MaskVersion
        {
            get
            {
                if (_maskVersion == null)
                {
                    _maskVersion = Parent.Parent.CytezaMasterData.MaskVersions.Where(p => p.DeagleObject == TypedDeagleObject.MaskVersion).FirstOrDefault();
                }
                return _maskVersion;
            }
        }

        /// <summary>
        /// Gets the min ets version.
        /// </summary>
        /// <value>The min ets version.</value>
        public string MinEtsVersion
        {
            get { return TypedDeagleObject.MinEtsVersion; }
        }


        /// <summary>
        /// Gets the non reg relevant data version.
        /// </summary>
        /// <value>The non reg relevant data version.</value>
        public ushort NonRegRelevantDataVersion
        {
            get { return TypedDeagleObject.NonRegRelevantDataVersion; }
        }

        /// <summary>
        /// Gets the original manufacturer.
        /// </summary>
        /// <value>The original manufacturer.</value>
        public Manufacturer OriginalManufacturer
        {
            get
            {
                if (_originalManufacturer == null && TypedDeagleObject.OriginalManufacturer != null)
                {
                    _originalManufacturer =
                        (Manufacturer) Parent.Parent.Manufacturers[TypedDeagleObject.OriginalManufacturer];
                }
                return _originalManufacturer;
            }
        }

        /// <summary>
        /// Gets the parameter calculations.
        /// </summary>
        /// <value>The parameter calculations.</value>
        public ParameterCalculationCollection ParameterCalculations
        {
            get
            {
                if (_parameterCalculationCollection == null)
                {
                    _parameterCalculationCollection = new ParameterCalculationCollection(
                        TypedDeagleObject.ParameterCalculations, this);
                }
                return _parameterCalculationCollection;
            }
        }

        /// <summary>
        /// Gets the parameter refs.
        /// </summary>
        /// <value>The parameter refs.</value>
        public ParameterRefCollection ParameterRefs
        {
            get
            {
                if (_parameterRefCollection == null)
                {
                    _parameterRefCollection = new ParameterRefCollection(TypedDeagleObject.ParameterReferences, this);
                }
                return _parameterRefCollection;
            }
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public ApplicationParameter Parameters
        {
            get
            {
                if (_parameterCollection == null && TypedDeagleObject.Parameters != null)
                {
                    _parameterCollection = new ApplicationParameter(TypedDeagleObject, this);
                }
                return _parameterCollection;
            }
        }

        /// <summary>
        /// Gets the parameter types.
        /// </summary>
        /// <value>The parameter types.</value>
        public ParameterTypeCollection ParameterTypes
        {
            get
            {
                if (_parameterTypeCollection == null)
                {
                    _parameterTypeCollection = new ParameterTypeCollection(TypedDeagleObject.ParameterTypes, this);
                }
                return _parameterTypeCollection;
            }
        }

        /// <summary>
        /// Gets the type of the pei.
        /// </summary>
        /// <value>The type of the pei.</value>
        public byte PeiType
        {
            get { return TypedDeagleObject.PeiType; }
        }

        /// <summary>
        /// Gets a value indicating whether [pre ets4 style].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [pre ets4 style]; otherwise, <c>false</c>.
        /// </value>
        public bool PreEts4Style
        {
            get { return TypedDeagleObject.PreEts4Style; }
        }

        /// <summary>
        /// Gets the type of the program.
        /// </summary>
        /// <value>The type of the program.</value>
        public CytezaEnum.ApplicationProgramType ProgramType
        {
            get { return TypedDeagleObject.ProgramType; }
        }

        /// <summary>
        /// Gets the relative segments.
        /// </summary>
        /// <value>The relative segments.</value>
        public ApplicationSegmentCollection RelativeSegments
        {
            get
            {
                if (_relativeSegmentCollection == null)
                {
                    _relativeSegmentCollection = new ApplicationSegmentCollection(TypedDeagleObject.RelativeSegments,
                                                                                  this);
                }
                return _relativeSegmentCollection;
            }
        }

        /// <summary>
        /// Gets the replaces versions.
        /// </summary>
        /// <value>The replaces versions.</value>
        public IEnumerable<byte> ReplacesVersions
        {
            get { return TypedDeagleObject.ReplacesVersions; }
        }

        /// <summary>
        /// Gets a value indicating whether [requires external software].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [requires external software]; otherwise, <c>false</c>.
        /// </value>
        public bool RequiresExternalSoftware
        {
            get { return TypedDeagleObject.RequiresExternalSoftware; }
        }

        /// <summary>
        /// Gets the visible description.
        /// </summary>
        /// <value>The visible description.</value>
        public string VisibleDescription
        {
            get { return TypedDeagleObject.VisibleDescription; }
        }
    }
}
