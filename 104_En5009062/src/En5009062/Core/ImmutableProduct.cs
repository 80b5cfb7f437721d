using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace En5009062.Core
{
    using static Cyteza.Kim.Common.NullableHelper;

    [Iri( "http://schema.cyteza.org/2023/en50090-6-2/core#Product" )]
    public class ImmutableProduct : UniqueKimInstance, IImmutableProduct
    {

        /// <summary>
        /// ctor
        /// </summary>
        public ImmutableProduct( IReadOnlyCollection<(string property, VDS.RDF.INode type)> additionalproperties, string iri, string certificationStatus, IReadOnlyCollection<ILanguageTaggedString> description, string manufacturer, IReadOnlyCollection<string> mediaType, string orderNumber, IReadOnlyCollection<ILanguageTaggedString> title )
        {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.certificationStatus = certificationStatus;
            this.description = description;
            this.manufacturer = manufacturer;
            this.mediaType = mediaType;
            this.orderNumber = orderNumber;
            this.title = title;
        }

        /// <summary>
        /// ctor for CopyToIImmutableProduct
        /// </summary>
        private ImmutableProduct()
        {
        }

        [Order(70)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, VDS.RDF.INode)> _additionalProperties
        {
            get
            {
                return additionalproperties.Required();
            }
            private set
            {
                additionalproperties = value;
            }
        }
        IReadOnlyCollection<(string property, VDS.RDF.INode type)> additionalproperties;
        [Order(79)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get
            {
                return iri.Required();
            }
            private set
            {
                iri = value;
            }
        }
        string iri;
        /// <summary>
        /// Can be added to a product in case the device has been vetted by CYTEZA. Valid values are CYTEZA tested, CYTEZA certified, Unknown, Test not required 
        /// </summary>
        [Order(88)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#certificationStatus")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string CertificationStatus
        {
            get
            {
                return certificationStatus.Required();
            }
            private set
            {
                certificationStatus = value;
            }
        }
        string certificationStatus;
        /// <summary>
        /// This property contains a textual description of a resource.
        /// </summary>
        [Order(98)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Description
        {
            get
            {
                return description.Required();
            }
            private set
            {
                description = value;
            }
        }
        IReadOnlyCollection<ILanguageTaggedString> description;
        /// <summary>
        /// Specific CYTEZA FB property for Product: Manufacturer (company name)
        /// </summary>
        [Order(108)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#manufacturer")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string Manufacturer
        {
            get
            {
                return manufacturer.Required();
            }
            private set
            {
                manufacturer = value;
            }
        }
        string manufacturer;
        /// <summary>
        /// Media Type for use and Commissioning Functional Block: e.g. Power Supply, Sensor, Final element (e.g. actuator), Collector 
        /// </summary>
        [Order(118)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#mediaType")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public IReadOnlyCollection<string> MediaType
        {
            get
            {
                return mediaType.Required();
            }
            private set
            {
                mediaType = value;
            }
        }
        IReadOnlyCollection<string> mediaType;
        /// <summary>
        /// Specific CYTEZA FB property for Product: Model Number 
        /// </summary>
        [Order(128)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#orderNumber")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string OrderNumber
        {
            get
            {
                return orderNumber;
            }
            private set
            {
                orderNumber = value;
            }
        }
        string orderNumber;
        /// <summary>
        /// This property contains a name given to the resource.
        /// </summary>
        [Order(138)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Title
        {
            get
            {
                return title.Required();
            }
            private set
            {
                title = value;
            }
        }
        IReadOnlyCollection<ILanguageTaggedString> title;
        /// <summary>
        /// Creates a copy of this instance and casts it to a corresponding immutable interface.
        /// </summary>
        /// <returns>the copied instance as a corresponding immutable interface</returns>
        public IImmutableProduct CopyToIImmutableProduct()
        {
            var sourceInstance = this;
            var copiedInstance = new ImmutableProduct();
            using ( var scope = CopyToEntityScope.GetOrCreateScope() )
            {
                scope.RegisterCopy( (object)sourceInstance, (object)copiedInstance );

                // copy additionalProperties to new datatype
                var additionalProperties_DataType = new ReadOnlyCollection<(string, VDS.RDF.INode)> ( sourceInstance._additionalProperties.ToList() );
                // copy iri to new datatype
                var iri_DataType = sourceInstance._iri;
                // copy certificationStatus to new datatype
                var certificationStatus_DataType = sourceInstance.CertificationStatus;
                // copy description to new datatype
                var description_DataType = new ReadOnlyCollection<ILanguageTaggedString> ( sourceInstance.Description.ToList() );
                // copy manufacturer to new datatype
                var manufacturer_DataType = sourceInstance.Manufacturer;
                // copy mediaType to new datatype
                var mediaType_DataType = new ReadOnlyCollection<string> ( sourceInstance.MediaType.ToList() );
                // copy orderNumber to new datatype
                var orderNumber_DataType = sourceInstance.OrderNumber;
                // copy title to new datatype
                var title_DataType = new ReadOnlyCollection<ILanguageTaggedString> ( sourceInstance.Title.ToList() );
                copiedInstance._additionalProperties = additionalProperties_DataType;
                copiedInstance._iri = iri_DataType;
                copiedInstance.CertificationStatus = certificationStatus_DataType;
                copiedInstance.Description = description_DataType;
                copiedInstance.Manufacturer = manufacturer_DataType;
                copiedInstance.MediaType = mediaType_DataType;
                copiedInstance.OrderNumber = orderNumber_DataType;
                copiedInstance.Title = title_DataType;

                return copiedInstance;
            }
        }

        /// <summary>
        /// Creates a copy of this instance and casts it to a corresponding mutable interface.
        /// </summary>
        /// <returns>the copied instance as a corresponding mutable interface</returns>
        public IMutableProduct CopyToIMutableProduct()
        {
            return MutableProduct.CopyFromIImmutableProduct( this );
        }

        /// <summary>
        /// Creates a copy of this instance and casts it to a corresponding immutable interface.
        /// </summary>
        /// <returns>the copied instance as a corresponding immutable interface</returns>
        IImmutableThing IImmutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableProduct();
        }
        /// <summary>
        /// Creates a copy of this instance and casts it to a corresponding mutable interface.
        /// </summary>
        /// <returns>the copied instance as a corresponding mutable interface</returns>
        IMutableThing IImmutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableProduct();
        }

        /// <summary>
        /// Creates a copy of this instance and casts it to a corresponding immutable interface.
        /// </summary>
        /// <returns>the copied instance as a corresponding immutable interface</returns>
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableProduct();
        }
        /// <summary>
        /// Creates a copy of this instance and casts it to a corresponding mutable interface.
        /// </summary>
        /// <returns>the copied instance as a corresponding mutable interface</returns>
        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableProduct();
        }


        /// <summary>
        /// Creates a copy of this instance and casts it to a corresponding immutable interface.
        /// </summary>
        /// <returns>the copied instance as a corresponding immutable interface</returns>
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
        {
            return this.CopyToIImmutableProduct();
        }
        /// <summary>
        /// Creates a copy of this instance and casts it to a corresponding mutable interface.
        /// </summary>
        /// <returns>the copied instance as a corresponding mutable interface</returns>
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutableProduct();
        }

        /// <summary>
        /// Creates a copy of this instance as a class of type ImmutableProduct.
        /// </summary>
        /// <returns>typed copy of this instance as an immutable class</returns>
        internal static IImmutableProduct CopyFromIMutableProduct( IMutableProduct copyFrom )
        {
            var copiedInstance = new ImmutableProduct();
            using ( var scope = CopyToEntityScope.GetOrCreateScope() )
            {
                scope.RegisterCopy( (object)copyFrom, copiedInstance );

                // copy additionalProperties to new datatype
                var additionalProperties_DataType = new ReadOnlyCollection<(string, VDS.RDF.INode)> ( new List<(string, VDS.RDF.INode)>(copyFrom._additionalProperties) );
                // copy iri to new datatype
                var iri_DataType = copyFrom._iri;
                // copy certificationStatus to new datatype
                var certificationStatus_DataType = copyFrom.CertificationStatus;
                // copy description to new datatype
                var description_DataType = new ReadOnlyCollection<ILanguageTaggedString> ( new List<ILanguageTaggedString>(copyFrom.Description) );
                // copy manufacturer to new datatype
                var manufacturer_DataType = copyFrom.Manufacturer;
                // copy mediaType to new datatype
                var mediaType_DataType = new ReadOnlyCollection<string> ( new List<string>(copyFrom.MediaType) );
                // copy orderNumber to new datatype
                var orderNumber_DataType = copyFrom.OrderNumber;
                // copy title to new datatype
                var title_DataType = new ReadOnlyCollection<ILanguageTaggedString> ( new List<ILanguageTaggedString>(copyFrom.Title) );
                copiedInstance._additionalProperties = additionalProperties_DataType;
                copiedInstance._iri = iri_DataType;
                copiedInstance.CertificationStatus = certificationStatus_DataType;
                copiedInstance.Description = description_DataType;
                copiedInstance.Manufacturer = manufacturer_DataType;
                copiedInstance.MediaType = mediaType_DataType;
                copiedInstance.OrderNumber = orderNumber_DataType;
                copiedInstance.Title = title_DataType;

                return copiedInstance;
            }
        }
    }
}
