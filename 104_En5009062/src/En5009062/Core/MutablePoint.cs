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
    /// <span class="token prefix">p:</span><span class="token localname">Point</span> <span class="token keyword">rdf</span><span class="token punctuation">:</span><span class="token keyword">type</span> <span class="token prefix">owl:</span><span class="token localname">Class</span> ;
    /// 	<span class="token prefix">rdfs:</span><span class="token localname">subClassOf</span> <span class="token prefix">owl:</span><span class="token localname">Thing</span> .
    /// </pre>
    /// <p class="normative">
    /// A geometric and/or a logical 3D-Point as it is used in several areas of BIM.
    /// </p>
    /// </div>
    /// <div class="knxdocs">
    /// <p>A <a data-cite="p:Point" data-cite-element="class" 
    /// class="internalDFN" href="#Point.en">Point</a>  can refer to a single BIM object such by referring to the BIM 
    /// object by IFCGUID (which is a geometric point) or reference an area within a building to the connected area 
    /// object by the IfcSpace GUID (which is a logical point).</p>
    /// </div>
    /// </summary>
    /// <namespace>http://schema.cyteza.org/2023/en50090-6-2/core#</namespace>
    /// <name>Point</name>
    [Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Point")]
    public class MutablePoint : UniqueKimInstance, IMutablePoint
    {

        public MutablePoint(
		IList<(string, INode)> additionalproperties, 
		string iri, 
		IList<string> comment, 
		IList<ILanguageTaggedString> description, 
		IList<ILanguageTaggedString> title)
            : base()
        {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.comment = comment;
            this.description = description;
            this.title = title;
        }

        private MutablePoint() : base() { }


        private IList<(string, INode)> additionalproperties;

        [Cyteza.Kim.Kim.AttributeAnnotations.Order(58)]
        [Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://iot.cyteza.org/_additionalProperties")]
        public IList<(string, INode)> _additionalProperties
        {
            get
            {
                return this.additionalproperties.Required(sourceLineNumber:62);
            }
            set
            {

                this.additionalproperties = value;
            }
        }
        IReadOnlyCollection<(string, INode)> IThing._additionalProperties
        {
            get => new List<(string, INode)>(this._additionalProperties);
        }

        private string iri;

        [Cyteza.Kim.Kim.AttributeAnnotations.Order(70)]
        [Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get
            {
                return this.iri.Required(sourceLineNumber:74);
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

        private IList<string> comment;

        /// <summary>
        /// <div class="knxdocs">
        /// <p>A more descriptive comment for the <a data-cite="p:Point" data-cite-element="class" 
        /// class="internalDFN" href="#Point.en">Point</a>, to be presented in a dialog box or similar feature.</p>
        /// </div>
        /// </summary>
        [Cyteza.Kim.Kim.AttributeAnnotations.Order(82)]
        [Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public IList<string> Comment
        {
            get
            {
                return this.comment.Required(sourceLineNumber:87);
            }
            set
            {

                this.comment = value;
            }
        }
        IReadOnlyCollection<string> IPoint.Comment
        {
            get => new List<string>(this.Comment);
        }

        private IList<ILanguageTaggedString> description;

        /// <summary>
        /// <div class="knxdocs">
        /// <p>A textual description of the entity explaining its role or concept, from definitions or CYTEZA specifications 
        /// like AS and others. </p>
        /// </div>
        /// </summary>
        [Cyteza.Kim.Kim.AttributeAnnotations.Order(95)]
        [Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://purl.org/dc/terms/description")]
        [Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Description
        {
            get
            {
                return this.description.Required(sourceLineNumber:100);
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

        private IList<ILanguageTaggedString> title;

        /// <summary>
        /// <div class="knxdocs">
        /// <p>A human readable name for the entity.</p>
        /// </div>
        /// </summary>
        [Cyteza.Kim.Kim.AttributeAnnotations.Order(108)]
        [Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://purl.org/dc/terms/title")]
        [Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Title
        {
            get
            {
                return this.title.Required(sourceLineNumber:113);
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

        public IMutablePoint CopyToIMutablePoint()
        {
            var copyFrom = this;
            var copyTo = new MutablePoint();
            using var scope = CopyToEntityScope.GetOrCreateScope();

            scope.RegisterCopy(copyFrom, copyTo);

            IList<(string, INode)> _additionalPropertiesCopy = new List<(string, INode)>(this._additionalProperties);

            string _iriCopy = this._iri;

            IList<string> commentCopy = new List<string>(this.Comment);

            IList<ILanguageTaggedString> descriptionCopy = new List<ILanguageTaggedString>(this.Description);

            IList<ILanguageTaggedString> titleCopy = new List<ILanguageTaggedString>(this.Title);

            copyTo._additionalProperties = _additionalPropertiesCopy;
            copyTo._iri = _iriCopy;
            copyTo.Comment = commentCopy;
            copyTo.Description = descriptionCopy;
            copyTo.Title = titleCopy;

            return copyTo;
        }
        public IImmutablePoint CopyToIImmutablePoint()
        {
            return ImmutablePoint.CopyFromIMutablePoint(this);
        }
        IImmutableThing IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutablePoint();
        }
        IMutableThing IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutablePoint();
        }
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutablePoint();
        }
        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutablePoint();
        }
        ICodeGeneratedImmutableEntity ICodeGeneratedMutableEntity.CopyToImmutableEntity()
        {
            return this.CopyToIImmutablePoint();
        }
        ICodeGeneratedMutableEntity ICodeGeneratedMutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutablePoint();
        }
        internal static IMutablePoint CopyFromIImmutablePoint(IImmutablePoint copyFrom)
        {
            var copyTo = new MutablePoint();
            using var scope = CopyToEntityScope.GetOrCreateScope();

            scope.RegisterCopy(copyFrom, copyTo);

            IList<(string, INode)> _additionalPropertiesCopy = new List<(string, INode)>(copyFrom._additionalProperties);

            string _iriCopy = copyFrom._iri;

            IList<string> commentCopy = new List<string>(copyFrom.Comment);

            IList<ILanguageTaggedString> descriptionCopy = new List<ILanguageTaggedString>(copyFrom.Description);

            IList<ILanguageTaggedString> titleCopy = new List<ILanguageTaggedString>(copyFrom.Title);

            copyTo._additionalProperties = _additionalPropertiesCopy;
            copyTo._iri = _iriCopy;
            copyTo.Comment = commentCopy;
            copyTo.Description = descriptionCopy;
            copyTo.Title = titleCopy;

            return copyTo;
        }

    } //Class_End
} // Namespace_End
