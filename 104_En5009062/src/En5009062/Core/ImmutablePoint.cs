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

    [Iri( "http://schema.cyteza.org/2023/en50090-6-2/core#Point" )]
    public class ImmutablePoint : UniqueKimInstance, IImmutablePoint
    {

        /// <summary>
        /// ctor
        /// </summary>
        public ImmutablePoint( IReadOnlyCollection<(string property, VDS.RDF.INode type)> additionalproperties, string iri, IReadOnlyCollection<string> comment, IReadOnlyCollection<ILanguageTaggedString> description, IReadOnlyCollection<ILanguageTaggedString> title )
        {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.comment = comment;
            this.description = description;
            this.title = title;
        }

        /// <summary>
        /// ctor for CopyToIImmutablePoint
        /// </summary>
        private ImmutablePoint()
        {
        }

        [Order(58)]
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
        [Order(67)]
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
        /// Relevant fact for a group address structure or functional block, in particular constraints. Note: Simple unstructured text without annotations, see also rdfs:comment
        /// </summary>
        [Order(76)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public IReadOnlyCollection<string> Comment
        {
            get
            {
                return comment.Required();
            }
            private set
            {
                comment = value;
            }
        }
        IReadOnlyCollection<string> comment;
        /// <summary>
        /// This property contains a textual description of a resource.
        /// </summary>
        [Order(86)]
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
        /// This property contains a name given to the resource.
        /// </summary>
        [Order(96)]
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
        public IImmutablePoint CopyToIImmutablePoint()
        {
            var sourceInstance = this;
            var copiedInstance = new ImmutablePoint();
            using ( var scope = CopyToEntityScope.GetOrCreateScope() )
            {
                scope.RegisterCopy( (object)sourceInstance, (object)copiedInstance );

                // copy additionalProperties to new datatype
                var additionalProperties_DataType = new ReadOnlyCollection<(string, VDS.RDF.INode)> ( sourceInstance._additionalProperties.ToList() );
                // copy iri to new datatype
                var iri_DataType = sourceInstance._iri;
                // copy comment to new datatype
                var comment_DataType = new ReadOnlyCollection<string> ( sourceInstance.Comment.ToList() );
                // copy description to new datatype
                var description_DataType = new ReadOnlyCollection<ILanguageTaggedString> ( sourceInstance.Description.ToList() );
                // copy title to new datatype
                var title_DataType = new ReadOnlyCollection<ILanguageTaggedString> ( sourceInstance.Title.ToList() );
                copiedInstance._additionalProperties = additionalProperties_DataType;
                copiedInstance._iri = iri_DataType;
                copiedInstance.Comment = comment_DataType;
                copiedInstance.Description = description_DataType;
                copiedInstance.Title = title_DataType;

                return copiedInstance;
            }
        }

        /// <summary>
        /// Creates a copy of this instance and casts it to a corresponding mutable interface.
        /// </summary>
        /// <returns>the copied instance as a corresponding mutable interface</returns>
        public IMutablePoint CopyToIMutablePoint()
        {
            return MutablePoint.CopyFromIImmutablePoint( this );
        }

        /// <summary>
        /// Creates a copy of this instance and casts it to a corresponding immutable interface.
        /// </summary>
        /// <returns>the copied instance as a corresponding immutable interface</returns>
        IImmutableThing IImmutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutablePoint();
        }
        /// <summary>
        /// Creates a copy of this instance and casts it to a corresponding mutable interface.
        /// </summary>
        /// <returns>the copied instance as a corresponding mutable interface</returns>
        IMutableThing IImmutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutablePoint();
        }

        /// <summary>
        /// Creates a copy of this instance and casts it to a corresponding immutable interface.
        /// </summary>
        /// <returns>the copied instance as a corresponding immutable interface</returns>
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutablePoint();
        }
        /// <summary>
        /// Creates a copy of this instance and casts it to a corresponding mutable interface.
        /// </summary>
        /// <returns>the copied instance as a corresponding mutable interface</returns>
        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutablePoint();
        }


        /// <summary>
        /// Creates a copy of this instance and casts it to a corresponding immutable interface.
        /// </summary>
        /// <returns>the copied instance as a corresponding immutable interface</returns>
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
        {
            return this.CopyToIImmutablePoint();
        }
        /// <summary>
        /// Creates a copy of this instance and casts it to a corresponding mutable interface.
        /// </summary>
        /// <returns>the copied instance as a corresponding mutable interface</returns>
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutablePoint();
        }

        /// <summary>
        /// Creates a copy of this instance as a class of type ImmutablePoint.
        /// </summary>
        /// <returns>typed copy of this instance as an immutable class</returns>
        internal static IImmutablePoint CopyFromIMutablePoint( IMutablePoint copyFrom )
        {
            var copiedInstance = new ImmutablePoint();
            using ( var scope = CopyToEntityScope.GetOrCreateScope() )
            {
                scope.RegisterCopy( (object)copyFrom, copiedInstance );

                // copy additionalProperties to new datatype
                var additionalProperties_DataType = new ReadOnlyCollection<(string, VDS.RDF.INode)> ( new List<(string, VDS.RDF.INode)>(copyFrom._additionalProperties) );
                // copy iri to new datatype
                var iri_DataType = copyFrom._iri;
                // copy comment to new datatype
                var comment_DataType = new ReadOnlyCollection<string> ( new List<string>(copyFrom.Comment) );
                // copy description to new datatype
                var description_DataType = new ReadOnlyCollection<ILanguageTaggedString> ( new List<ILanguageTaggedString>(copyFrom.Description) );
                // copy title to new datatype
                var title_DataType = new ReadOnlyCollection<ILanguageTaggedString> ( new List<ILanguageTaggedString>(copyFrom.Title) );
                copiedInstance._additionalProperties = additionalProperties_DataType;
                copiedInstance._iri = iri_DataType;
                copiedInstance.Comment = comment_DataType;
                copiedInstance.Description = description_DataType;
                copiedInstance.Title = title_DataType;

                return copiedInstance;
            }
        }
    }
}
