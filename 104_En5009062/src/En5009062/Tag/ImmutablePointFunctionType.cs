/*
 * Holds a point-function-type tag as extra RDF property pairs, an IRI string, and language-tagged
 * descriptions and titles, and produces detached copies of it. The copy routines create an empty
 * instance, register it with the source in a CopyToEntityScope, and then fill it through private
 * setters with fresh read-only list snapshots. Conversion to the mutable form is handed to
 * MutablePointFunctionType. The explicit interface members for tag, thing and generated-entity
 * interfaces simply forward to the two typed copy methods; unlike the phenomenon-type class, no
 * union interface is implemented.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Common.TaggedString;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Common;

namespace En5009062.Tag
{
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#PointFunctionType")]
    public class ImmutablePointFunctionType : UniqueKimInstance, IImmutablePointFunctionType
    {
        /// <summary>
        /// Pairs of a string and a dotNetRDF node, kept and copied as whole entries without being
        /// inspected.
        /// </summary>
        private IReadOnlyCollection<(string, VDS.RDF.INode)> additionalproperties;
        private string iri;
        private IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> description;
        private IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> title;

        public ImmutablePointFunctionType(IReadOnlyCollection<(string, VDS.RDF.INode)> additionalproperties, string iri, IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> description, IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> title)
        {
            // No defensive copy is taken: the instance holds whatever collection objects the
            // caller passed, including any later changes made to them through other references.
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.description = description;
            this.title = title;
        }

        /// <summary>
        /// Leaves all four fields null; callers must assign every property before the instance is
        /// handed out, as both copy methods do.
        /// </summary>
        private ImmutablePointFunctionType() { /* required for Copy-Ctor, because private fields are initialized outside of the constructor */ }
        
        /// <summary>
        /// The getter wraps the field in Required with null and a number; the private setter is the
        /// only way the copy methods write the value.
        /// </summary>
        [Order(54)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, VDS.RDF.INode)> _additionalProperties 
            { get => this.additionalproperties.Required(null, 58); private set => this.additionalproperties = value; }

        [Order(63)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri 
            { get => this.iri.Required(null, 67); private set => this.iri = value; }

        [Order(72)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description 
            { get => this.description.Required(null, 77); private set => this.description = value; }

        [Order(82)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title 
            { get => this.title.Required(null, 87); private set => this.title = value; }


        /// <summary>
        /// Creates the target first so it can be registered against this instance before the fields
        /// are copied; Dispose is called on the scope when the method returns.
        /// </summary>
        public IImmutablePointFunctionType CopyToIImmutablePointFunctionType()
        {
            var from = this;
            var to = new ImmutablePointFunctionType();
            using(var scope = CopyToEntityScope.GetOrCreateScope())
            {
                scope.RegisterCopy(from, to);
                // A new list per collection keeps the copy's containers separate from the
                // source's, while the elements themselves are shared references.
                var _additionalProperties = new ReadOnlyCollection<(string, VDS.RDF.INode)>(from._additionalProperties.ToList());
                var _iri = @from._iri;
                var Description = new ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(@from.Description.ToList());
                var Title = new ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(@from.Title.ToList());

                to._additionalProperties = _additionalProperties;
                // Order of assignment does not matter, since each setter writes only its own
                // field.
                to._iri = _iri;
                to.Description = Description;
                to.Title = Title;
                return to;
            }
        }

        /// <summary>
        /// Delegates to the mutable class's static factory, which receives this instance as the
        /// source.
        /// </summary>
        public IMutablePointFunctionType CopyToIMutablePointFunctionType()
        {
            return MutablePointFunctionType.CopyFromIImmutablePointFunctionType(this);
        }

        /// <summary>
        /// This explicit implementation and the ones that follow route each interface's copy
        /// request to CopyToIImmutablePointFunctionType or CopyToIMutablePointFunctionType,
        /// depending on the return type.
        /// </summary>
        IImmutableTag IImmutableTag.CopyToIImmutableTag()
        {
            return this.CopyToIImmutablePointFunctionType();
        }

        IMutableTag IImmutableTag.CopyToIMutableTag()
        {
            return this.CopyToIMutablePointFunctionType();
        }

        Core.IImmutableThing Core.IImmutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutablePointFunctionType();
        }

        Core.IMutableThing Core.IImmutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutablePointFunctionType();
        }

        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutablePointFunctionType();
        }

        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutablePointFunctionType();
        }

        ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
        {
            return this.CopyToIImmutablePointFunctionType();
        }

        ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutablePointFunctionType();
        }

        /// <summary>
        /// Static entry point used when freezing a mutable point-function type; its steps match
        /// CopyToIImmutablePointFunctionType, reading the source through its interface properties.
        /// </summary>
        internal static IImmutablePointFunctionType CopyFromIMutablePointFunctionType(IMutablePointFunctionType copyFrom)
        {
            var to = new ImmutablePointFunctionType();
            using(var scope = CopyToEntityScope.GetOrCreateScope())
            {
                scope.RegisterCopy(copyFrom, to);
                // new List over the source collection snapshots its current entries, so later
                // membership changes in the mutable source do not reach this copy.
                var additionalproperties = new ReadOnlyCollection<(string, VDS.RDF.INode)>(new List<(string, VDS.RDF.INode)>(copyFrom._additionalProperties));
                var iri = copyFrom._iri;
                var description = new ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description));
                var title = new ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title));

                to._additionalProperties = additionalproperties;
                to._iri = iri;
                to.Description = description;
                to.Title = title;
                return to;
            }
        }


    }
}
