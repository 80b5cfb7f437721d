/*
 * Holds a read-only Thing entity and makes copies of it. Its data is a set of extra RDF property
 * pairs, an IRI, and language-tagged descriptions and titles. It follows the same pattern as the
 * Software type but has no contained assets, so its copy methods never call into child entities.
 * Values arrive through the public constructor or through the private constructor plus the private
 * setters used by the copy methods. Each copy opens a CopyToEntityScope, registers the
 * source/target pair, builds new read-only lists and assigns them to a fresh instance.
 */
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VDS.RDF;

namespace En5009062.Core
{
    /// <summary>
    /// Thing. (EN 50090-6-2)
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Thing")]
    public class ImmutableThing : UniqueKimInstance, IImmutableThing
    {
        /// <summary>
        /// These fields stay null on an instance from the private constructor until a copy method
        /// assigns them; the getters read them through NullableHelper.Required.
        /// </summary>
        private IReadOnlyCollection<(string, INode)> additionalproperties;
        private string iri;
        private IReadOnlyCollection<ILanguageTaggedString> description;
        private IReadOnlyCollection<ILanguageTaggedString> title;
        /// <summary>
        /// Keeps the given collections as passed, without copying them; a null argument is only met
        /// when the matching getter calls NullableHelper.Required.
        /// </summary>
        public ImmutableThing(
            IReadOnlyCollection<(string, INode)> additionalproperties,
            string iri,
            IReadOnlyCollection<ILanguageTaggedString> description,
            IReadOnlyCollection<ILanguageTaggedString> title
        )
        {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.description = description;
            this.title = title;
        }

        /// <summary>
        /// Gives the copy methods an empty target that can be registered with the scope before its
        /// values are set.
        /// </summary>
        private ImmutableThing()
        { }
        /// <summary>
        /// _additionalProperties. (.Net Codegen)
        /// </summary>
        [Order(54)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, INode)> _additionalProperties
        {
            // Every getter in this class passes its backing field and its own numeric argument to
            // NullableHelper.Required on each read.
            get =>
	            NullableHelper.Required(additionalproperties, null, 58);
			private set =>
                additionalproperties = value;
        }

        /// <summary>
        /// _iri. (.Net Codegen)
        /// </summary>
        [Order(63)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
		{
            get =>
                NullableHelper.Required(iri, null, 67);
            private set =>
                iri = value;
        }

        /// <summary>
        /// description. (EN 50090-6-2)
        /// </summary>
        [Order(72)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Description
		{
            get =>
                NullableHelper.Required(description, null, 77);
			private set =>
                description = value;
        }

        /// <summary>
        /// title. (EN 50090-6-2)
        /// </summary>
        [Order(82)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Title
        {
            get =>
                NullableHelper.Required(title, null, 87);
            private set =>
                title = value;
        }

        /// <summary>
        /// Opens or reuses a scope and registers this source with its new target before filling it;
        /// with no nested entities here, that registration is the only use of the scope.
        /// </summary>
        public IImmutableThing CopyToIImmutableThing()
        {
            ImmutableThing copyFrom = this;
            ImmutableThing copyTo = new ImmutableThing();

            using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
            {
                scope.RegisterCopy(copyFrom, copyTo);

                // ToList builds a new list with the same pairs; an empty source gives an empty
                // read-only list, and the read itself goes through the Required getter first.
                IReadOnlyCollection<(string CytezaSubject, INode CytezaObject)> _additionalPropertiesForCopyToClone = new ReadOnlyCollection<(string CytezaSubject, INode CytezaObject)>(
                    copyFrom._additionalProperties.ToList())
                ;

                // The IRI string is immutable and is shared between source and copy.
                string _iriForCopyToClone =
                    copyFrom._iri
                ;

                // Descriptions and titles are copied list by list: the tagged strings are the same
                // objects, and only the lists holding them are new.
                IReadOnlyCollection<ILanguageTaggedString> DescriptionForCopyToClone = new ReadOnlyCollection<ILanguageTaggedString>(
                    copyFrom.Description.ToList())
                ;

                IReadOnlyCollection<ILanguageTaggedString> TitleForCopyToClone = new ReadOnlyCollection<ILanguageTaggedString>(
                    copyFrom.Title.ToList())
                ;

                // Assigned through the private setters only after every value has been built.
                copyTo._additionalProperties =
                    _additionalPropertiesForCopyToClone;

                copyTo._iri =
                    _iriForCopyToClone;

                copyTo.Description =
                    DescriptionForCopyToClone;

                copyTo.Title =
                    TitleForCopyToClone;

                return copyTo;
            }
        }

        /// <summary>
        /// Forwards to MutableThing.CopyFromIImmutableThing with this instance as the source.
        /// </summary>
        public IMutableThing CopyToIMutableThing()
        {
            return MutableThing.CopyFromIImmutableThing(this);
        }

        /// <summary>
        /// Copies the content of a <see cref="IMutableThing"/> into a new instance
        /// of <see cref="ImmutableThing"/>.
        /// </summary>
        /// <param name="copyFrom">Instance to copy from.</param>
        /// <returns>
        /// An read-only instance of type <see cref="ImmutableThing"/> containing the copied values.
        /// </returns>
        internal static IImmutableThing CopyFromIMutableThing(IMutableThing copyFrom)
        {
            // Created empty so it is registered with the scope before any value is read from the
            // mutable source.
            ImmutableThing copyTo = new ImmutableThing();

            using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
            {
                scope.RegisterCopy(copyFrom, copyTo);

                // new List takes the mutable source's current pairs into a fresh list, so the
                // immutable copy does not follow later changes to that source.
                IReadOnlyCollection<(string CytezaSubject, INode CytezaObject)> _additionalPropertiesForCopyToClone = new ReadOnlyCollection<(string CytezaSubject, INode CytezaObject)>(
                                                    new List<(string CytezaSubject, INode CytezaObject)>(copyFrom._additionalProperties))
                    ;
                string _iriForCopyToClone =
                    copyFrom._iri
                ;
                IReadOnlyCollection<ILanguageTaggedString> DescriptionForCopyToClone = new ReadOnlyCollection<ILanguageTaggedString>(
                                                    new List<ILanguageTaggedString>(copyFrom.Description))
                    ;
                IReadOnlyCollection<ILanguageTaggedString> TitleForCopyToClone = new ReadOnlyCollection<ILanguageTaggedString>(
                                                    new List<ILanguageTaggedString>(copyFrom.Title))
                    ;

                // The values built above are set in one pass; the returned instance exposes them
                // only through read-only properties.
                copyTo._additionalProperties = _additionalPropertiesForCopyToClone;
                copyTo._iri = _iriForCopyToClone;
                copyTo.Description = DescriptionForCopyToClone;
                copyTo.Title = TitleForCopyToClone;

                return copyTo;
            }
        }

        /// <summary>
        /// These explicit implementations send the OWL thing and generated-entity copy calls to
        /// this type's own copy methods, so they return a Thing copy of the same kind.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing() =>
            CopyToIImmutableThing();

        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing() =>
            CopyToIMutableThing();

        ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity() =>
            CopyToIImmutableThing();

        ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity() =>
            CopyToIMutableThing();
    }
}
