/*
 * Holds a read-only Software entity and makes copies of it. Its data is a set of extra RDF
 * property pairs, an IRI, language-tagged descriptions and titles, and the assets it contains.
 * Values come in either through the public constructor or through the private constructor followed
 * by the private setters inside the copy methods. Copying from this instance, or from a mutable
 * one, opens a CopyToEntityScope, registers the source/target pair first, then builds new
 * read-only lists and fills the fresh instance. Contained assets are copied through the scope,
 * while text and RDF values are carried over as the same items in a new list. The
 * interface-specific copy methods at the end all forward to the two Software copy methods.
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
    /// Software. (EN 50090-6-2)
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Software")]
    public class ImmutableSoftware : UniqueKimInstance, IImmutableSoftware
    {
        /// <summary>
        /// Backing fields stay null on an instance made by the private constructor until a copy
        /// method assigns them; every getter reads its field through NullableHelper.Required.
        /// </summary>
        private IReadOnlyCollection<(string, INode)> additionalproperties;
        private string iri;
        private IReadOnlyCollection<ILanguageTaggedString> description;
        private IReadOnlyCollection<ILanguageTaggedString> title;
        private IReadOnlyCollection<IImmutableAsset> containsAsset;
        /// <summary>
        /// Stores the given collections as passed, with no copy and no null check here; a null
        /// argument only reaches NullableHelper.Required when the matching property is read.
        /// </summary>
        public ImmutableSoftware(
            IReadOnlyCollection<(string, INode)> additionalproperties,
            string iri,
            IReadOnlyCollection<ILanguageTaggedString> description,
            IReadOnlyCollection<ILanguageTaggedString> title,
            IReadOnlyCollection<IImmutableAsset> containsAsset
        )
        {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.description = description;
            this.title = title;
            this.containsAsset = containsAsset;
        }

        /// <summary>
        /// Used by the copy methods, which create the empty target first so it can be registered
        /// with the scope before any property is filled.
        /// </summary>
        private ImmutableSoftware()
        { }
        /// <summary>
        /// _additionalProperties. (.Net Codegen)
        /// </summary>
        [Order(58)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, INode)> _additionalProperties
        {
            // Each property below follows this pattern, passing its own backing field and its own
            // numeric argument to NullableHelper.Required on every read.
            get =>
	            NullableHelper.Required(additionalproperties, null, 62);
			private set =>
                additionalproperties = value;
        }

        /// <summary>
        /// _iri. (.Net Codegen)
        /// </summary>
        [Order(67)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
		{
            get =>
                NullableHelper.Required(iri, null, 71);
            private set =>
                iri = value;
        }

        /// <summary>
        /// description. (EN 50090-6-2)
        /// </summary>
        [Order(76)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Description
		{
            get =>
                NullableHelper.Required(description, null, 81);
			private set =>
                description = value;
        }

        /// <summary>
        /// title. (EN 50090-6-2)
        /// </summary>
        [Order(86)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Title
        {
            get =>
                NullableHelper.Required(title, null, 91);
            private set =>
                title = value;
        }

        /// <summary>
        /// containsAsset. (EN 50090-6-2)
        /// </summary>
        [Order(96)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
        public IReadOnlyCollection<IImmutableAsset> ContainsAsset
        {
            get =>
                NullableHelper.Required(containsAsset, null, 100);
            private set =>
                containsAsset = value;
        }

        /// <summary>
        /// IReadOnlyCollection&lt;T&gt; is covariant, so the same IImmutableAsset collection is
        /// handed out as IReadOnlyCollection&lt;IAsset&gt; without building a new one.
        /// </summary>
        IReadOnlyCollection<IAsset> IAsset.ContainsAsset => ContainsAsset;
        public IImmutableSoftware CopyToIImmutableSoftware()
        {
            ImmutableSoftware copyFrom = this;
            ImmutableSoftware copyTo = new ImmutableSoftware();

            // The scope is created or reused here and disposed when the block ends, so every
            // nested asset copy below runs while it is open.
            using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
            {
                // Registered before any contained asset is copied, so the scope already maps this
                // source to copyTo while those nested copies run.
                scope.RegisterCopy(copyFrom, copyTo);

                // ToList makes a new list holding the same pairs, so later changes to the source's
                // underlying collection do not reach the copy; a source with two pairs gives a new
                // two-item read-only list with those same two entries.
                IReadOnlyCollection<(string CytezaSubject, INode CytezaObject)> _additionalPropertiesForCopyToClone = new ReadOnlyCollection<(string CytezaSubject, INode CytezaObject)>(
                    copyFrom._additionalProperties.ToList())
                ;

                // Strings are immutable, so the IRI is shared as is.
                string _iriForCopyToClone =
                    copyFrom._iri
                ;

                IReadOnlyCollection<ILanguageTaggedString> DescriptionForCopyToClone = new ReadOnlyCollection<ILanguageTaggedString>(
                    copyFrom.Description.ToList())
                ;

                IReadOnlyCollection<ILanguageTaggedString> TitleForCopyToClone = new ReadOnlyCollection<ILanguageTaggedString>(
                    copyFrom.Title.ToList())
                ;

                // Each asset goes through scope.CopyOrReturnExistingCopy with a factory that calls
                // the asset's own CopyToIImmutableAsset; ToList forces every copy to run here
                // inside the open scope, since Select alone would defer them until the list was
                // enumerated.
                IReadOnlyCollection<IImmutableAsset> ContainsAssetForCopyToClone = new ReadOnlyCollection<IImmutableAsset>(
                    copyFrom.ContainsAsset.Select(
                        propertyToCopy =>
                            scope.CopyOrReturnExistingCopy(propertyToCopy, () =>
                                propertyToCopy.CopyToIImmutableAsset())).ToList())
                ;

                // Values are assigned only after all of them are built, through the private
                // setters that the public constructor does not use.
                copyTo._additionalProperties =
                    _additionalPropertiesForCopyToClone;

                copyTo._iri =
                    _iriForCopyToClone;

                copyTo.Description =
                    DescriptionForCopyToClone;

                copyTo.Title =
                    TitleForCopyToClone;

                copyTo.ContainsAsset =
                    ContainsAssetForCopyToClone;

                return copyTo;
            }
        }

        /// <summary>
        /// Forwards to MutableSoftware.CopyFromIImmutableSoftware with this instance as the source.
        /// </summary>
        public IMutableSoftware CopyToIMutableSoftware()
        {
            return MutableSoftware.CopyFromIImmutableSoftware(this);
        }

        /// <summary>
        /// Copies the content of a <see cref="IMutableSoftware"/> into a new instance
        /// of <see cref="ImmutableSoftware"/>.
        /// </summary>
        /// <param name="copyFrom">Instance to copy from.</param>
        /// <returns>
        /// An read-only instance of type <see cref="ImmutableSoftware"/> containing the copied values.
        /// </returns>
        internal static IImmutableSoftware CopyFromIMutableSoftware(IMutableSoftware copyFrom)
        {
            // The target is created empty so it can be registered with the scope before any value
            // is read from the mutable source.
            ImmutableSoftware copyTo = new ImmutableSoftware();

            using (CopyToEntityScope scope = CopyToEntityScope.GetOrCreateScope())
            {
                scope.RegisterCopy(copyFrom, copyTo);

                // new List takes the source's current items into a fresh list, so the immutable
                // copy keeps them even if the mutable source is changed afterwards.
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
                // Each entry is handled by its runtime type: a mutable asset supplies its own
                // CopyToIImmutableAsset as the factory; any other entry is cast to IImmutableAsset
                // and passed through NullableHelper.InvalidOperationWhenNull before its
                // CopyToIImmutableAsset is taken. That method group is bound when the delegate is
                // created, so the cast and check run for each non-mutable entry even when the
                // scope already holds a copy.
                IReadOnlyCollection<IImmutableAsset> ContainsAssetForCopyToClone = new ReadOnlyCollection<IImmutableAsset>(
                                                    copyFrom.ContainsAsset.Select(
                                                        propertyToCopy =>
                                                            propertyToCopy is IMutableAsset mutable ?
                                                                scope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableAsset) :
                                                                scope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableAsset, null, 205).CopyToIImmutableAsset)).ToList())
                ;

                copyTo._additionalProperties = _additionalPropertiesForCopyToClone;
                copyTo._iri = _iriForCopyToClone;
                copyTo.Description = DescriptionForCopyToClone;
                copyTo.Title = TitleForCopyToClone;
                copyTo.ContainsAsset = ContainsAssetForCopyToClone;

                return copyTo;
            }
        }

        /// <summary>
        /// These explicit implementations route each interface's generic copy calls to the
        /// Software-specific methods, so a caller holding this as an asset, thing, OWL thing or
        /// generated entity still gets a full Software copy, contained assets included.
        /// </summary>
        IImmutableAsset IImmutableAsset.CopyToIImmutableAsset() =>
                       CopyToIImmutableSoftware();

        IMutableAsset IImmutableAsset.CopyToIMutableAsset() =>
            CopyToIMutableSoftware();

        IImmutableThing IImmutableThing.CopyToIImmutableThing() =>
            CopyToIImmutableSoftware();

        IMutableThing IImmutableThing.CopyToIMutableThing() =>
            CopyToIMutableSoftware();

        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing() =>
            CopyToIImmutableSoftware();

        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing() =>
            CopyToIMutableSoftware();

        ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity() =>
            CopyToIImmutableSoftware();

        ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity() =>
            CopyToIMutableSoftware();
    }
}
