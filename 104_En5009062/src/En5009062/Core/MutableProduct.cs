/*
 * Holds a product entity as a set of settable properties, each tagged with an RDF predicate IRI
 * and, for literals, a datatype IRI. The public getters pass the stored values through Required,
 * while the explicit interface getters return fresh List snapshots, so callers of the read-only
 * views cannot alter the stored lists. Copies in either direction create an empty instance through
 * the private constructor, register the source and target pair with a CopyToEntityScope, and then
 * fill every field from the source's getters. All of the interface copy methods lead into
 * CopyToIMutableProduct or CopyToIImmutableProduct.
 */
namespace En5009062.Core
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Cyteza.Kim.Common;
    using Cyteza.Kim.Common.TaggedString.Interfaces;
    using En5009062.Core;
    using Cyteza.Kim.Kim.Predefined;
    using VDS.RDF;

    /// <summary>
    /// <div class="knxdocs">
    /// <pre class="syntax-template">
    /// <span class="token prefix">p:</span><span class="token localname">Product</span> <span class="token keyword">rdf</span><span class="token punctuation">:</span><span class="token keyword">type</span> <span class="token prefix">owl:</span><span class="token localname">Class</span> ;
    /// 	<span class="token prefix">rdfs:</span><span class="token localname">subClassOf</span> <span class="token prefix">owl:</span><span class="token localname">Thing</span> .
    /// </pre>
    /// <p class="normative">
    /// Representation of a product sold on the market.
    /// </p>
    /// </div>
    /// </summary>
    /// <namespace>http://schema.cyteza.org/2023/en50090-6-2/core#</namespace>
    /// <name>Product</name>
    [Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Product")]
    public class MutableProduct : UniqueKimInstance, IMutableProduct
    {

        /// <summary>
        /// Stores each argument reference exactly as given, with no copying and no Required call,
        /// so lists passed in stay shared with the caller. For example, adding to the mediaType
        /// list after construction also changes MediaType here. A null argument is accepted here
        /// and only meets Required when the matching public getter is later read. The one exception
        /// is orderNumber, which never goes through Required.
        /// </summary>
        public MutableProduct(
		IList<(string, INode)> additionalproperties, 
		string iri, 
		string certificationStatus, 
		IList<ILanguageTaggedString> description, 
		string manufacturer, 
		IList<string> mediaType, 
		string orderNumber, 
		IList<ILanguageTaggedString> title)
            : base()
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
        /// Used only by the two copy methods, which set every field right after construction. Until
        /// then, all fields are null.
        /// </summary>
        private MutableProduct() : base() { }


        /// <summary>
        /// Backing list for _additionalProperties. Each entry pairs a string with an RDF node from
        /// VDS.RDF.
        /// </summary>
        private IList<(string, INode)> additionalproperties;

        [Cyteza.Kim.Kim.AttributeAnnotations.Order(70)]
        [Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://iot.cyteza.org/_additionalProperties")]
        public IList<(string, INode)> _additionalProperties
        {
            get
            {
                // Returns the stored list itself, so changes made through this getter alter the
                // entity. The read-only interface view below is the copying path.
                return this.additionalproperties.Required(sourceLineNumber:74);
            }
            set
            {

                this.additionalproperties = value;
            }
        }
        /// <summary>
        /// Builds a new List on every read, so two reads give two separate snapshots. The tuples
        /// are copied by value, but the INode objects inside them are shared.
        /// </summary>
        IReadOnlyCollection<(string, INode)> IThing._additionalProperties
        {
            get => new List<(string, INode)>(this._additionalProperties);
        }

        private string iri;

        [Cyteza.Kim.Kim.AttributeAnnotations.Order(82)]
        [Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get
            {
                return this.iri.Required(sourceLineNumber:86);
            }
            set
            {

                this.iri = value;
            }
        }
        string IThing._iri
        {
            get => this._iri;
        }

        private string certificationStatus;

        /// <summary>
        /// <div class="knxdocs">
        /// <p>Indicates certification status in that country or region.</p>
        /// </div>
        /// </summary>
        [Cyteza.Kim.Kim.AttributeAnnotations.Order(94)]
        [Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2020/ontology/cyteza#certificationStatus")]
        [Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string CertificationStatus
        {
            get
            {
                return this.certificationStatus.Required(sourceLineNumber:99);
            }
            set
            {

                this.certificationStatus = value;
            }
        }
        /// <summary>
        /// Strings are immutable, so the scalar members are returned directly, while the list
        /// members are snapshotted.
        /// </summary>
        string IProduct.CertificationStatus
        {
            get => this.CertificationStatus;
        }

        private IList<ILanguageTaggedString> description;

        /// <summary>
        /// <div class="knxdocs">
        /// <p>A textual description of the entity explaining its role or concept, from definitions or CYTEZA specifications 
        /// like AS and others. </p>
        /// </div>
        /// </summary>
        [Cyteza.Kim.Kim.AttributeAnnotations.Order(107)]
        [Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://purl.org/dc/terms/description")]
        [Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Description
        {
            get
            {
                return this.description.Required(sourceLineNumber:112);
            }
            set
            {

                this.description = value;
            }
        }
        IReadOnlyCollection<ILanguageTaggedString> IThing.Description
        {
            get => new List<ILanguageTaggedString>(this.Description);
        }

        private string manufacturer;

        /// <summary>
        /// <div class="knxdocs">
        /// <p>Indicates manufacturer</p>
        /// </div>
        /// </summary>
        [Cyteza.Kim.Kim.AttributeAnnotations.Order(120)]
        [Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#manufacturer")]
        [Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string Manufacturer
        {
            get
            {
                return this.manufacturer.Required(sourceLineNumber:125);
            }
            set
            {

                this.manufacturer = value;
            }
        }
        string IProduct.Manufacturer
        {
            get => this.Manufacturer;
        }

        private IList<string> mediaType;

        /// <summary>
        /// <div class="knxdocs">
        /// <p>Indicates media type</p>
        /// </div>
        /// </summary>
        [Cyteza.Kim.Kim.AttributeAnnotations.Order(133)]
        [Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#mediaType")]
        [Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public IList<string> MediaType
        {
            get
            {
                return this.mediaType.Required(sourceLineNumber:138);
            }
            set
            {

                this.mediaType = value;
            }
        }
        /// <summary>
        /// Snapshot of MediaType. If the list holds "a" and "b", the returned collection has Count
        /// 2 and stays at 2 even if a third type is later added to the entity.
        /// </summary>
        IReadOnlyCollection<string> IProduct.MediaType
        {
            get => new List<string>(this.MediaType);
        }

        private string orderNumber;

        /// <summary>
        /// <div class="knxdocs">
        /// <p>Indicates order number</p>
        /// </div>
        /// </summary>
        [Cyteza.Kim.Kim.AttributeAnnotations.Order(146)]
        [Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#orderNumber")]
        [Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string OrderNumber
        {
            get
            {
                // Unlike the other getters, this one returns the field without Required. A null
                // order number is therefore handed back as null, both here and in the copy
                // methods, which read it through this getter.
                return this.orderNumber;
            }
            set
            {

                this.orderNumber = value;
            }
        }
        string IProduct.OrderNumber
        {
            get => this.OrderNumber;
        }

        private IList<ILanguageTaggedString> title;

        /// <summary>
        /// <div class="knxdocs">
        /// <p>A human readable name for the entity.</p>
        /// </div>
        /// </summary>
        [Cyteza.Kim.Kim.AttributeAnnotations.Order(159)]
        [Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://purl.org/dc/terms/title")]
        [Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Title
        {
            get
            {
                return this.title.Required(sourceLineNumber:164);
            }
            set
            {

                this.title = value;
            }
        }
        IReadOnlyCollection<ILanguageTaggedString> IThing.Title
        {
            get => new List<ILanguageTaggedString>(this.Title);
        }

        /// <summary>
        /// Produces a separate mutable copy. List members get new lists holding the same elements,
        /// and scalars share their immutable strings. Adding to or removing from either instance's
        /// lists does not reach the other, but element objects such as ILanguageTaggedString
        /// instances remain the same references in both.
        /// </summary>
        public IMutableProduct CopyToIMutableProduct()
        {
            var copyFrom = this;
            var copyTo = new MutableProduct();
            // The using declaration keeps the scope until the method exits, whether by return or
            // by exception. It therefore covers the registration and all the field reads below.
            using var scope = CopyToEntityScope.GetOrCreateScope();

            // The pair is registered before any source field is read, so the scope knows the
            // target from the start of the copy.
            scope.RegisterCopy(copyFrom, copyTo);

            // All source values are read into locals before any target property is set. If a read
            // throws, the half-built target is never returned.
            IList<(string, INode)> _additionalPropertiesCopy = new List<(string, INode)>(this._additionalProperties);

            string _iriCopy = this._iri;

            string certificationStatusCopy = this.CertificationStatus;

            IList<ILanguageTaggedString> descriptionCopy = new List<ILanguageTaggedString>(this.Description);

            string manufacturerCopy = this.Manufacturer;

            IList<string> mediaTypeCopy = new List<string>(this.MediaType);

            string orderNumberCopy = this.OrderNumber;

            IList<ILanguageTaggedString> titleCopy = new List<ILanguageTaggedString>(this.Title);

            copyTo._additionalProperties = _additionalPropertiesCopy;
            copyTo._iri = _iriCopy;
            copyTo.CertificationStatus = certificationStatusCopy;
            copyTo.Description = descriptionCopy;
            copyTo.Manufacturer = manufacturerCopy;
            copyTo.MediaType = mediaTypeCopy;
            copyTo.OrderNumber = orderNumberCopy;
            copyTo.Title = titleCopy;

            return copyTo;
        }
        /// <summary>
        /// Delegates entirely to ImmutableProduct.CopyFromIMutableProduct, passing this instance as
        /// the source.
        /// </summary>
        public IImmutableProduct CopyToIImmutableProduct()
        {
            return ImmutableProduct.CopyFromIMutableProduct(this);
        }
        /// <summary>
        /// Each of the six explicit interface copy methods returns the result of one of the two
        /// typed copy methods. Changes to copy behaviour belong in those typed methods, not in
        /// these wrappers.
        /// </summary>
        IImmutableThing IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableProduct();
        }
        IMutableThing IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableProduct();
        }
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableProduct();
        }
        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableProduct();
        }
        ICodeGeneratedImmutableEntity ICodeGeneratedMutableEntity.CopyToImmutableEntity()
        {
            return this.CopyToIImmutableProduct();
        }
        ICodeGeneratedMutableEntity ICodeGeneratedMutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutableProduct();
        }
        /// <summary>
        /// Mirrors CopyToIMutableProduct but reads through the IImmutableProduct interface instead
        /// of this instance. Because it is internal and static, it builds a new mutable product
        /// from any immutable product without needing an existing mutable instance.
        /// </summary>
        internal static IMutableProduct CopyFromIImmutableProduct(IImmutableProduct copyFrom)
        {
            var copyTo = new MutableProduct();
            using var scope = CopyToEntityScope.GetOrCreateScope();

            scope.RegisterCopy(copyFrom, copyTo);

            // Wrapping the interface's collection in a new List gives the new mutable product a
            // list of its own, which it can change without touching the source.
            IList<(string, INode)> _additionalPropertiesCopy = new List<(string, INode)>(copyFrom._additionalProperties);

            string _iriCopy = copyFrom._iri;

            string certificationStatusCopy = copyFrom.CertificationStatus;

            IList<ILanguageTaggedString> descriptionCopy = new List<ILanguageTaggedString>(copyFrom.Description);

            string manufacturerCopy = copyFrom.Manufacturer;

            IList<string> mediaTypeCopy = new List<string>(copyFrom.MediaType);

            string orderNumberCopy = copyFrom.OrderNumber;

            IList<ILanguageTaggedString> titleCopy = new List<ILanguageTaggedString>(copyFrom.Title);

            // The setters store values without checks, so the fresh lists built above become the
            // target's own storage.
            copyTo._additionalProperties = _additionalPropertiesCopy;
            copyTo._iri = _iriCopy;
            copyTo.CertificationStatus = certificationStatusCopy;
            copyTo.Description = descriptionCopy;
            copyTo.Manufacturer = manufacturerCopy;
            copyTo.MediaType = mediaTypeCopy;
            copyTo.OrderNumber = orderNumberCopy;
            copyTo.Title = titleCopy;

            return copyTo;
        }

    } //Class_End
} // Namespace_End
