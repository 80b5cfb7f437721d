/*
 * Holds the state of an immutable actionpoint: five backing fields exposed through properties
 * whose setters are private, so only this class can assign them. The public constructor takes all
 * five values and stores the given references as they are, without copying; the private
 * parameterless one leaves every field unset for copy methods that fill them afterwards. Each
 * getter passes its field through NullableHelper.Required before returning it. Attributes attach
 * an IRI to the class and to each property, along with an order value and, for the literal-valued
 * properties, a literal type.
 */
using System.Collections.Generic;
using VDS.RDF;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;

namespace En5009062.Core
{
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Actionpoint")]
    public partial class ImmutableActionpoint
    {
        private IReadOnlyCollection<(string Key, INode Value)> additionalproperties;
        private string iri;
        private IReadOnlyCollection<string> comment;
        private IReadOnlyCollection<ILanguageTaggedString> description;
        private IReadOnlyCollection<ILanguageTaggedString> title;

        /// <summary>
        /// Used by the copy methods, which assign all five properties before returning the
        /// instance.
        /// </summary>
        private ImmutableActionpoint()
        {
        }

        /// <summary>
        /// Keeps the caller's collections directly, so if the caller later changes a mutable
        /// collection passed here, the change is visible through this instance.
        /// </summary>
        public ImmutableActionpoint(IReadOnlyCollection<(string Key, INode Value)> additionalproperties, string iri, IReadOnlyCollection<string> comment, IReadOnlyCollection<ILanguageTaggedString> description, IReadOnlyCollection<ILanguageTaggedString> title)
        {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.comment = comment;
            this.description = description;
            this.title = title;
        }

        [Order(58)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, INode)> _additionalProperties
        {
            get { return Cyteza.Kim.Common.NullableHelper.Required(additionalproperties); }
            private set { additionalproperties = value; }
        }

        [Order(67)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get { return Cyteza.Kim.Common.NullableHelper.Required(iri); }
            private set { iri = value; }
        }

        [Order(76)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public IReadOnlyCollection<string> Comment
        {
            get { return Cyteza.Kim.Common.NullableHelper.Required(comment); }
            private set { comment = value; }
        }

        [Order(86)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Description
        {
            get { return Cyteza.Kim.Common.NullableHelper.Required(description); }
            private set { description = value; }
        }

        [Order(96)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Title
        {
            get { return Cyteza.Kim.Common.NullableHelper.Required(title); }
            private set { title = value; }
        }
    }
}
