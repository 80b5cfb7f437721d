/*
 * Holds an immutable quality kind: an identifier string, Dublin Core title and description texts,
 * optional links to one equipment type, phenomenon type and quantity kind, collections of
 * localities and mixed tags, and extra RDF property/node pairs. Values arrive either through the
 * full constructor or through the private parameterless constructor followed by private setters,
 * which is how both copy routines build their result. Each copy runs inside a CopyToEntityScope:
 * the new empty instance is registered first, every linked entity is copied through that scope,
 * and the fields are assigned last. The explicit interface copy methods route to the two public
 * copy methods, and MutableQualityKind builds the mutable form.
 */
namespace En5009062.Tag
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using En5009062.Core;
    using Cyteza.Kim.Common;
    using Cyteza.Kim.Common.TaggedString.Interfaces;
    using Cyteza.Kim.Kim.AttributeAnnotations;
    using Cyteza.Kim.Kim.Predefined;
    using Cyteza.Kim.Kim.Predefined.Owl;
    using Unions;
    using VDS.RDF;

    /// <summary>
    /// Maps the class to the tag vocabulary's QualityKind IRI; each property below carries its own
    /// property IRI, with title and description using the Dublin Core terms.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#QualityKind")]
    public class ImmutableQualityKind : UniqueKimInstance, IImmutableQualityKind
    {
        /// <summary>
        /// Extra statements about this entity, kept as raw pairs of a property IRI and a dotNetRDF
        /// node, for properties that have no typed member in this class.
        /// </summary>
        private IReadOnlyCollection<(string propertyIri, INode propertyNode)> additionalproperties;

        private string iri;

        private IReadOnlyCollection<ILanguageTaggedString> description;

        private IReadOnlyCollection<ILanguageTaggedString> title;

        /// <summary>
        /// This link and the phenomenon type and quantity kind links are returned without
        /// Required(), and both copy routines test them for null, so null is an accepted value for
        /// these three.
        /// </summary>
        private IImmutableEquipmentType hasEquipmentType;

        private IReadOnlyCollection<IImmutableLocality> hasLocality;

        private IImmutablePhenomenonType hasPhenomenonType;

        private IImmutableQuantityKind hasQuantityKind;

        private IReadOnlyCollection<IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind> hasTag;

        public ImmutableQualityKind(IReadOnlyCollection<(string propertyIri, INode propertyNode)> additionalproperties, string iri, IReadOnlyCollection<ILanguageTaggedString> description, IReadOnlyCollection<ILanguageTaggedString> title,
            IImmutableEquipmentType hasEquipmentType, IReadOnlyCollection<IImmutableLocality> hasLocality, IImmutablePhenomenonType hasPhenomenonType, IImmutableQuantityKind hasQuantityKind,
            IReadOnlyCollection<IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind> hasTag)
        {
            // Arguments are stored as given, with no copying and no null checks; a collection
            // passed in stays shared, so changes made to it through another reference show through
            // this instance.
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.description = description;
            this.title = title;
            this.hasEquipmentType = hasEquipmentType;
            this.hasLocality = hasLocality;
            this.hasPhenomenonType = hasPhenomenonType;
            this.hasQuantityKind = hasQuantityKind;
            this.hasTag = hasTag;
        }

        /// <summary>
        /// Prevent public access to the constructor. This doesn't
        /// prevent use of the constructor via reflection.
        /// </summary>
        private ImmutableQualityKind() { }

        [Order(74)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, INode)> _additionalProperties
        {
            // Like the other collection and IRI getters, this one passes its field through
            // Required() before returning it, unlike the three single-valued links.
            get => this.additionalproperties.Required();
            private set => this.additionalproperties = value;
        }

        [Order(83)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get => this.iri.Required();
            private set => this.iri = value;
        }

        [Order(92)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Description
        {
            get => this.description.Required();
            private set => this.description = value;
        }

        [Order(102)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Title
        {
            get => this.title.Required();
            private set => this.title = value;
        }

        [Order(112)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasEquipmentType")]
        public IImmutableEquipmentType HasEquipmentType
        {
            get => this.hasEquipmentType;
            private set => this.hasEquipmentType = value;
        }

        /// <summary>
        /// The interface asks for the base IEquipmentType, and the immutable value converts to it
        /// implicitly; null passes through unchanged.
        /// </summary>
        IEquipmentType IQualityKind.HasEquipmentType => this.HasEquipmentType;

        [Order(124)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocality")]
        public IReadOnlyCollection<IImmutableLocality> HasLocality
        {
            get => this.hasLocality.Required();
            private set => this.hasLocality = value;
        }

        /// <summary>
        /// This compiles without building a new list because IReadOnlyCollection&lt;T&gt; is
        /// covariant, so the same collection of immutable localities is returned typed as a
        /// collection of ILocality.
        /// </summary>
        IReadOnlyCollection<ILocality> IQualityKind.HasLocality => this.HasLocality;

        [Order(136)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasPhenomenonType")]
        public IImmutablePhenomenonType HasPhenomenonType
        {
            get => this.hasPhenomenonType;
            private set => this.hasPhenomenonType = value;
        }

        IPhenomenonType IQualityKind.HasPhenomenonType => this.HasPhenomenonType;

        [Order(148)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasQuantityKind")]
        public IImmutableQuantityKind HasQuantityKind
        {
            get => this.hasQuantityKind;
            private set => this.hasQuantityKind = value;
        }

        IQuantityKind IQualityKind.HasQuantityKind => this.HasQuantityKind;

        [Order(160)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasTag")]
        public IReadOnlyCollection<IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind> HasTag
        {
            get => this.hasTag.Required();
            private set => this.hasTag = value;
        }

        IReadOnlyCollection<IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind> IQualityKind.HasTag => this.HasTag;

        /// <summary>
        /// Builds a deep copy: linked entities are copied through the shared scope, while strings,
        /// tagged strings and RDF nodes are reused by reference inside new lists.
        /// </summary>
        public IImmutableQualityKind CopyToIImmutableQualityKind()
        {
            var copiedFrom = this;

            var toCopy = new ImmutableQualityKind();

            // Every nested copy below runs while this scope is open, and the using block disposes
            // it whether the method returns normally or throws.
            using (var copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
            {
                // Registration happens before any linked entity is copied, while toCopy is still
                // empty; its fields are filled only after every link has been copied.
                copyToEntityScope.RegisterCopy(copiedFrom, toCopy);

                // ToList makes a new list, so the copy shares no list storage with the source, but
                // the tuples and their nodes are the same values.
                var additionalpropertiesToCopy = new ReadOnlyCollection<(string propertyIri, INode propertyNode)>(copiedFrom._additionalProperties.ToList());

                var iriToCopy = copiedFrom._iri;

                var descriptionToCopy = new ReadOnlyCollection<ILanguageTaggedString>(copiedFrom.Description.ToList());

                var titleToCopy = new ReadOnlyCollection<ILanguageTaggedString>(copiedFrom.Title.ToList());

                // A null link stays null; otherwise the factory lambda is handed to the scope
                // rather than called here.
                var hasEquipmentTypeToCopy = copiedFrom.HasEquipmentType == null ? null
                    : copyToEntityScope.CopyOrReturnExistingCopy<IImmutableEquipmentType, IImmutableEquipmentType>(copiedFrom.HasEquipmentType, () =>
                    {
                        var copiedFromAsIImmutableEquipmentType = copiedFrom.HasEquipmentType;

                        return copiedFromAsIImmutableEquipmentType.CopyToIImmutableEquipmentType();
                    });

                // ToList runs the Select at once; without it the lambdas would run lazily on first
                // enumeration, after the scope had been disposed. Order is kept, so localities A
                // then B yield copies of A then B.
                var hasLocalityToCopy = new ReadOnlyCollection<IImmutableLocality>(copiedFrom.HasLocality.Select((propertyToCopy) =>
                {
                    return copyToEntityScope.CopyOrReturnExistingCopy<IImmutableLocality, IImmutableLocality>(propertyToCopy, () =>
                    {
                        return propertyToCopy.CopyToIImmutableLocality();
                    });
                }).ToList());

                var hasPhenomenonTypeToCopy = copiedFrom.HasPhenomenonType == null ? null
                    : copyToEntityScope.CopyOrReturnExistingCopy<IImmutablePhenomenonType, IImmutablePhenomenonType>(copiedFrom.HasPhenomenonType, () =>
                    {
                        var copiedFromAsIImmutablePhenomenonType = copiedFrom.HasPhenomenonType;

                        return copiedFromAsIImmutablePhenomenonType.CopyToIImmutablePhenomenonType();
                    });

                var hasQuantityKindToCopy = copiedFrom.HasQuantityKind == null ? null
                    : copyToEntityScope.CopyOrReturnExistingCopy<IImmutableQuantityKind, IImmutableQuantityKind>(copiedFrom.HasQuantityKind, () =>
                    {
                        var copiedFromAsIImmutableQuantityKind = copiedFrom.HasQuantityKind;

                        return copiedFromAsIImmutableQuantityKind.CopyToIImmutableQuantityKind();
                    });

                // Tags are copied one by one through the union interface's own copy method, with
                // ToList again forcing the work to happen inside the open scope.
                var hasTagToCopy = new ReadOnlyCollection<IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind>(copiedFrom.HasTag.Select((propertyToCopy) =>
                {
                    return copyToEntityScope.CopyOrReturnExistingCopy<IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind, IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind>(propertyToCopy, () =>
                    {
                        return propertyToCopy.CopyToIImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind();
                    });
                }).ToList());

                // Assignments come last so toCopy is complete before it is returned; the private
                // setters are reachable because this code is inside the class.
                toCopy._additionalProperties = additionalpropertiesToCopy;
                toCopy._iri = iriToCopy;
                toCopy.Description = descriptionToCopy;
                toCopy.Title = titleToCopy;
                toCopy.HasEquipmentType = hasEquipmentTypeToCopy;
                toCopy.HasLocality = hasLocalityToCopy;
                toCopy.HasPhenomenonType = hasPhenomenonTypeToCopy;
                toCopy.HasQuantityKind = hasQuantityKindToCopy;
                toCopy.HasTag = hasTagToCopy;

                return toCopy;
            }
        }

        /// <summary>
        /// The mutable copy is built by MutableQualityKind, with this instance passed as its
        /// source.
        /// </summary>
        public IMutableQualityKind CopyToIMutableQualityKind()
        {
            return MutableQualityKind.CopyFromIImmutableQualityKind(this);
        }

        /// <summary>
        /// Each explicit copy method from here on forwards to one of the two public ones, so every
        /// interface view yields an ImmutableQualityKind for immutable requests and whatever
        /// MutableQualityKind builds for mutable ones.
        /// </summary>
        IImmutableTagSet IImmutableTagSet.CopyToIImmutableTagSet()
        {
            return this.CopyToIImmutableQualityKind();
        }

        IMutableTagSet IImmutableTagSet.CopyToIMutableTagSet()
        {
            return this.CopyToIMutableQualityKind();
        }

        IImmutableOperationKindOrIImmutableQualityKind IImmutableOperationKindOrIImmutableQualityKind.CopyToIImmutableOperationKindOrIImmutableQualityKind()
        {
            return this.CopyToIImmutableQualityKind();
        }

        IMutableOperationKindOrIMutableQualityKind IImmutableOperationKindOrIImmutableQualityKind.CopyToIMutableOperationKindOrIMutableQualityKind()
        {
            return this.CopyToIMutableQualityKind();
        }

        /// <summary>
        /// Two distinct IImmutableThing interfaces, one in this model's Core namespace and one in
        /// the predefined Owl namespace, are implemented separately, hence the fully qualified
        /// names here and below.
        /// </summary>
        En5009062.Core.IImmutableThing En5009062.Core.IImmutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableQualityKind();
        }

        En5009062.Core.IMutableThing En5009062.Core.IImmutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableQualityKind();
        }

        global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableQualityKind();
        }

        global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableQualityKind();
        }

        ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
        {
            return this.CopyToIImmutableQualityKind();
        }

        ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutableQualityKind();
        }

        /// <summary>
        /// Builds an immutable instance from a mutable source; being internal, only code in this
        /// assembly can call it.
        /// </summary>
        internal static IImmutableQualityKind CopyFromIMutableQualityKind(IMutableQualityKind copyFrom)
        {
            var toCopy = new ImmutableQualityKind();

            using (var copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
            {
                copyToEntityScope.RegisterCopy(copyFrom, toCopy);

                // new List<T>(source) snapshots the collection at this moment, so later edits to
                // the source's collections do not reach the new instance.
                var additionalpropertiesToCopy = new ReadOnlyCollection<(string propertyIri, INode propertyNode)>(new List<(string propertyIri, INode propertyNode)>(copyFrom._additionalProperties));

                var iriToCopy = copyFrom._iri;

                var descriptionToCopy = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Description));

                var titleToCopy = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Title));

                // Source links are typed by their base interfaces, so the factory first tries the
                // mutable implementation and otherwise treats the value as immutable; both
                // branches end in an immutable copy.
                var hasEquipmentTypeToCopy = copyFrom.HasEquipmentType == null ? null
                    : copyToEntityScope.CopyOrReturnExistingCopy<IEquipmentType, IImmutableEquipmentType>(copyFrom.HasEquipmentType, () =>
                    {
                        var copiedFromAsIMutableEquipmentType = copyFrom.HasEquipmentType as IMutableEquipmentType;

                        if (copiedFromAsIMutableEquipmentType == null)
                        {
                            // The as cast yields null when the value implements neither the
                            // mutable nor the immutable interface, and InvalidOperationWhenNull is
                            // applied to that result.
                            var copiedFromAsIImmutableEquipmentType = ((copyFrom.HasEquipmentType as IImmutableEquipmentType).InvalidOperationWhenNull());

                            return copiedFromAsIImmutableEquipmentType.CopyToIImmutableEquipmentType();
                        }

                        return copiedFromAsIMutableEquipmentType.CopyToIImmutableEquipmentType();
                    });

                // Each locality gets the same mutable-first test, and ToList keeps the work inside
                // the open scope.
                var hasLocalityToCopy = new ReadOnlyCollection<IImmutableLocality>(copyFrom.HasLocality.Select((propertyToCopy) =>
                {
                    return copyToEntityScope.CopyOrReturnExistingCopy<ILocality, IImmutableLocality>(propertyToCopy, () =>
                    {
                        var copiedFromAsIMutableLocality = propertyToCopy as IMutableLocality;

                        if (copiedFromAsIMutableLocality == null)
                        {
                            var copiedFromAsIImmutableLocality = ((propertyToCopy as IImmutableLocality).InvalidOperationWhenNull());

                            return copiedFromAsIImmutableLocality.CopyToIImmutableLocality();
                        }

                        return copiedFromAsIMutableLocality.CopyToIImmutableLocality();
                    });
                }).ToList());

                // Same pattern as the equipment type: null stays null, and the factory prefers the
                // mutable cast.
                var hasPhenomenonTypeToCopy = copyFrom.HasPhenomenonType == null ? null
                    : copyToEntityScope.CopyOrReturnExistingCopy<IPhenomenonType, IImmutablePhenomenonType>(copyFrom.HasPhenomenonType, () =>
                    {
                        var copiedFromAsIMutablePhenomenonType = copyFrom.HasPhenomenonType as IMutablePhenomenonType;

                        if (copiedFromAsIMutablePhenomenonType == null)
                        {
                            var copiedFromAsIImmutablePhenomenonType = ((copyFrom.HasPhenomenonType as IImmutablePhenomenonType).InvalidOperationWhenNull());

                            return copiedFromAsIImmutablePhenomenonType.CopyToIImmutablePhenomenonType();
                        }

                        return copiedFromAsIMutablePhenomenonType.CopyToIImmutablePhenomenonType();
                    });

                var hasQuantityKindToCopy = copyFrom.HasQuantityKind == null ? null
                    : copyToEntityScope.CopyOrReturnExistingCopy<IQuantityKind, IImmutableQuantityKind>(copyFrom.HasQuantityKind, () =>
                    {
                        var copiedFromAsIMutableQuantityKind = copyFrom.HasQuantityKind as IMutableQuantityKind;

                        if (copiedFromAsIMutableQuantityKind == null)
                        {
                            var copiedFromAsIImmutableQuantityKind = ((copyFrom.HasQuantityKind as IImmutableQuantityKind).InvalidOperationWhenNull());

                            return copiedFromAsIImmutableQuantityKind.CopyToIImmutableQuantityKind();
                        }

                        return copiedFromAsIMutableQuantityKind.CopyToIImmutableQuantityKind();
                    });

                // Each tag is tested against the mutable union interface first and then the
                // immutable one, and either branch produces an immutable union copy.
                var hasTagToCopy = new ReadOnlyCollection<IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind>(copyFrom.HasTag.Select((propertyToCopy) =>
                {
                    return copyToEntityScope.CopyOrReturnExistingCopy<IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind, IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind>(propertyToCopy, () =>
                    {
                        var copiedFromAsIMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind = propertyToCopy as IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind;

                        if (copiedFromAsIMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind == null)
                        {
                            var copiedFromAsIImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind = ((propertyToCopy as IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind).InvalidOperationWhenNull());

                            return copiedFromAsIImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind.CopyToIImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind();
                        }

                        return copiedFromAsIMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind.CopyToIImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind();
                    });
                }).ToList());

                // As in the other copy, fields are set only after every linked copy exists, and
                // the result is returned inside the using block, so the scope is disposed
                // afterward.
                toCopy._additionalProperties = additionalpropertiesToCopy;
                toCopy._iri = iriToCopy;
                toCopy.Description = descriptionToCopy;
                toCopy.Title = titleToCopy;
                toCopy.HasEquipmentType = hasEquipmentTypeToCopy;
                toCopy.HasLocality = hasLocalityToCopy;
                toCopy.HasPhenomenonType = hasPhenomenonTypeToCopy;
                toCopy.HasQuantityKind = hasQuantityKindToCopy;
                toCopy.HasTag = hasTagToCopy;

                return toCopy;
            }
        }
    }
}
