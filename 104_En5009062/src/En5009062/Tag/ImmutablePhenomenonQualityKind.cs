/*
 * Immutable RDF-mapped entity for a phenomenon quality kind: a few literal collections and an IRI,
 * optional single references to an equipment type, phenomenon type and quantity kind, and
 * collections of localities and union-typed tags, with deep-copy routines into immutable and
 * mutable forms. The public constructor stores what it is given. The copy methods build an empty
 * instance with the private constructor, register it with a CopyToEntityScope, copy every member
 * through that scope, then fill the empty instance through the private setters. Every explicit
 * interface copy member forwards to one of the two typed copy methods.
 */
using En5009062.Core;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using Unions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using VDS.RDF;
using static Cyteza.Kim.Common.NullableHelper;

namespace En5009062.Tag
{
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#PhenomenonQualityKind")]
    public class ImmutablePhenomenonQualityKind : UniqueKimInstance, IImmutablePhenomenonQualityKind
    {
        // FrozenValueBackings
        private IReadOnlyCollection<(string Predicate, INode Value)> additionalproperties;
        private string iri;
        private IReadOnlyCollection<ILanguageTaggedString> description;
        private IReadOnlyCollection<ILanguageTaggedString> title;

        /// <summary>
        /// The three single references are returned without NullableHelper.Required, unlike the
        /// collections and _iri, and both copy methods keep a null reference as null.
        /// </summary>
        private IImmutableEquipmentType hasEquipmentType;
        private IReadOnlyCollection<IImmutableLocality> hasLocality;
        private IImmutablePhenomenonType hasPhenomenonType;
        private IImmutableQuantityKind hasQuantityKind;
        /// <summary>
        /// Each element is typed as a union of the immutable equipment type, locality, phenomenon
        /// type and quantity kind interfaces, and is copied through the union's own copy method.
        /// </summary>
        private IReadOnlyCollection<IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind> hasTag;

        /// <summary>
        /// The arguments are stored as given, with no checks and no copying, so the caller's
        /// collection instances are shared with this object. Checks on the collections and _iri are
        /// made only when their getters pass the field through NullableHelper.Required.
        /// </summary>
        public ImmutablePhenomenonQualityKind(IReadOnlyCollection<(string Predicate, INode Value)> additionalproperties, string iri, IReadOnlyCollection<ILanguageTaggedString> description, IReadOnlyCollection<ILanguageTaggedString> title, IImmutableEquipmentType hasEquipmentType, IReadOnlyCollection<IImmutableLocality> hasLocality, IImmutablePhenomenonType hasPhenomenonType, IImmutableQuantityKind hasQuantityKind, IReadOnlyCollection<IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind> hasTag)
        {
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
        /// Used only by the copy methods in this class, which assign every field through the
        /// private setters before returning the instance. Between creation and those assignments
        /// the fields are null, and no getter on the instance is read.
        /// </summary>
        private ImmutablePhenomenonQualityKind() { }

        [Order(74)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, INode)> _additionalProperties
        {
            get => NullableHelper.Required(additionalproperties, null, 78);
            // The private setters exist so the copy methods can fill an instance built by the
            // parameterless constructor; nothing outside this class can change a value.
            private set => additionalproperties = value;
        }

        [Order(83)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get => NullableHelper.Required(iri, null, 87);
            private set => iri = value;
        }

        [Order(92)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Description
        {
            get => NullableHelper.Required(description, null, 97);
            private set => description = value;
        }

        [Order(102)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Title
        {
            get => NullableHelper.Required(title, null, 107);
            private set => title = value;
        }

        [Order(112)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasEquipmentType")]
        public IImmutableEquipmentType HasEquipmentType
        {
            get => hasEquipmentType;
            private set => hasEquipmentType = value;
        }
        /// <summary>
        /// The explicit IQualityKind member returns the same object as HasEquipmentType, only typed
        /// as the wider IEquipmentType.
        /// </summary>
        IEquipmentType IQualityKind.HasEquipmentType => HasEquipmentType;

        [Order(124)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocality")]
        public IReadOnlyCollection<IImmutableLocality> HasLocality
        {
            get => NullableHelper.Required(hasLocality, null, 128);
            private set => hasLocality = value;
        }
        /// <summary>
        /// Returning the IImmutableLocality collection as IReadOnlyCollection&lt;ILocality&gt;
        /// relies on IReadOnlyCollection&lt;T&gt; being covariant; the same collection instance is
        /// returned and no new list is made.
        /// </summary>
        IReadOnlyCollection<ILocality> IQualityKind.HasLocality => HasLocality;

        [Order(136)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasPhenomenonType")]
        public IImmutablePhenomenonType HasPhenomenonType
        {
            get => hasPhenomenonType;
            private set => hasPhenomenonType = value;
        }
        IPhenomenonType IQualityKind.HasPhenomenonType => HasPhenomenonType;

        [Order(148)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasQuantityKind")]
        public IImmutableQuantityKind HasQuantityKind
        {
            get => hasQuantityKind;
            private set => hasQuantityKind = value;
        }
        IQuantityKind IQualityKind.HasQuantityKind => HasQuantityKind;

        [Order(160)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasTag")]
        public IReadOnlyCollection<IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind> HasTag
        {
            get => NullableHelper.Required(hasTag, null, 164);
            private set => hasTag = value;
        }
        /// <summary>
        /// As with HasLocality, covariance lets the immutable union collection be returned as the
        /// wider union collection without building a new one.
        /// </summary>
        IReadOnlyCollection<IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind> IQualityKind.HasTag => HasTag;

        /// <summary>
        /// Makes a deep copy: the collections become new lists, and the referenced entities are
        /// copied through the shared scope instead of being shared with this instance.
        /// </summary>
        public IImmutablePhenomenonQualityKind CopyToIImmutablePhenomenonQualityKind()
        {
            var original = this;
            var copy = new ImmutablePhenomenonQualityKind();
            // The scope is disposed when the method returns because of the using declaration.
            // Nested copy calls made while it is open go through GetOrCreateScope as well.
            using var context = CopyToEntityScope.GetOrCreateScope();
            // The pair is registered before any member is copied, so the scope already holds this
            // original and its still-empty copy when the nested CopyOrReturnExistingCopy calls
            // below run.
            context.RegisterCopy(original, copy);

            // ToList takes a snapshot, so later changes to the source collection do not reach the
            // copy. The tuples, INode values and language-tagged strings inside are not copied
            // themselves.
            var _additionalProperties = new ReadOnlyCollection<(string Predicate, INode Value)>(original._additionalProperties.ToList());
            var _iri = original._iri;
            var Description = new ReadOnlyCollection<ILanguageTaggedString>(original.Description.ToList());
            var Title = new ReadOnlyCollection<ILanguageTaggedString>(original.Title.ToList());
            // Null stays null. Otherwise the original reference and its
            // CopyToIImmutableEquipmentType method group are handed to the scope, which decides
            // whether that method is called.
            var HasEquipmentType = original.HasEquipmentType == null ? null : context.CopyOrReturnExistingCopy(original.HasEquipmentType, original.HasEquipmentType.CopyToIImmutableEquipmentType);
            // Select and ToList keep the element order. Each locality is looked up in the scope by
            // its own original reference.
            var HasLocality = new ReadOnlyCollection<IImmutableLocality>(original.HasLocality.Select(propertyToCopy => context.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableLocality)).ToList());
            var HasPhenomenonType = original.HasPhenomenonType == null ? null : context.CopyOrReturnExistingCopy(original.HasPhenomenonType, original.HasPhenomenonType.CopyToIImmutablePhenomenonType);
            var HasQuantityKind = original.HasQuantityKind == null ? null : context.CopyOrReturnExistingCopy(original.HasQuantityKind, original.HasQuantityKind.CopyToIImmutableQuantityKind);
            // Tags go through the same scope as the single references, so a tag that is also, for
            // example, the HasPhenomenonType value is passed to the scope with the same original
            // object in both places.
            var HasTag = new ReadOnlyCollection<IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind>(original.HasTag.Select(propertyToCopy => context.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind)).ToList());

            // The copy receives its values only after every nested copy above has been produced.
            // Until this point, anything that reached the registered copy during nesting saw
            // unassigned fields.
            copy._additionalProperties = _additionalProperties;
            copy._iri = _iri;
            copy.Description = Description;
            copy.Title = Title;
            copy.HasEquipmentType = HasEquipmentType;
            copy.HasLocality = HasLocality;
            copy.HasPhenomenonType = HasPhenomenonType;
            copy.HasQuantityKind = HasQuantityKind;
            copy.HasTag = HasTag;

            return copy;
        }

        /// <summary>
        /// The conversion to a mutable entity is carried out entirely by
        /// MutablePhenomenonQualityKind.CopyFromIImmutablePhenomenonQualityKind, which receives
        /// this instance.
        /// </summary>
        public IMutablePhenomenonQualityKind CopyToIMutablePhenomenonQualityKind()
        {
            return MutablePhenomenonQualityKind.CopyFromIImmutablePhenomenonQualityKind(this);
        }

        /// <summary>
        /// This and the following explicit interface members return the result of the matching
        /// typed copy method, so callers that see the entity through any base or union interface
        /// get the same deep copy.
        /// </summary>
        IImmutableQualityKind IImmutableQualityKind.CopyToIImmutableQualityKind()
        {
            return CopyToIImmutablePhenomenonQualityKind();
        }

        IMutableQualityKind IImmutableQualityKind.CopyToIMutableQualityKind()
        {
            return CopyToIMutablePhenomenonQualityKind();
        }

        IImmutableTagSet IImmutableTagSet.CopyToIImmutableTagSet()
        {
            return CopyToIImmutablePhenomenonQualityKind();
        }

        IMutableTagSet IImmutableTagSet.CopyToIMutableTagSet()
        {
            return CopyToIMutablePhenomenonQualityKind();
        }

        IImmutableOperationKindOrIImmutableQualityKind IImmutableOperationKindOrIImmutableQualityKind.CopyToIImmutableOperationKindOrIImmutableQualityKind()
        {
            return CopyToIImmutablePhenomenonQualityKind();
        }

        IMutableOperationKindOrIMutableQualityKind IImmutableOperationKindOrIImmutableQualityKind.CopyToIMutableOperationKindOrIMutableQualityKind()
        {
            return CopyToIMutablePhenomenonQualityKind();
        }

        En5009062.Core.IImmutableThing En5009062.Core.IImmutableThing.CopyToIImmutableThing()
        {
            return CopyToIImmutablePhenomenonQualityKind();
        }

        En5009062.Core.IMutableThing En5009062.Core.IImmutableThing.CopyToIMutableThing()
        {
            return CopyToIMutablePhenomenonQualityKind();
        }

        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
        {
            return CopyToIImmutablePhenomenonQualityKind();
        }

        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
        {
            return CopyToIMutablePhenomenonQualityKind();
        }

        ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
        {
            return CopyToIImmutablePhenomenonQualityKind();
        }

        ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity()
        {
            return CopyToIMutablePhenomenonQualityKind();
        }

        /// <summary>
        /// Builds an immutable copy from a mutable source using the same register-first scope
        /// pattern. Because a mutable entity's members may be either mutable or immutable, each
        /// reference is checked for which copy method to use.
        /// </summary>
        internal static IImmutablePhenomenonQualityKind CopyFromIMutablePhenomenonQualityKind(IMutablePhenomenonQualityKind copyFrom)
        {
            var copy = new ImmutablePhenomenonQualityKind();
            using var context = CopyToEntityScope.GetOrCreateScope();
            // The mutable source object is the key registered here, matching the original
            // references used as keys in the nested calls below.
            context.RegisterCopy(copyFrom, copy);

            // Collections are snapshotted the same way as in
            // CopyToIImmutablePhenomenonQualityKind, so the new immutable entity does not share
            // lists with the mutable source.
            var _additionalProperties = new ReadOnlyCollection<(string Predicate, INode Value)>(copyFrom._additionalProperties.ToList());
            var _iri = copyFrom._iri;
            var Description = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Description.ToList());
            var Title = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Title.ToList());
            // Null stays null. If the value implements IMutableEquipmentType, that interface's
            // CopyToIImmutableEquipmentType is used. Otherwise it is cast to
            // IImmutableEquipmentType and passed through NullableHelper.InvalidOperationWhenNull,
            // which receives null when the value implements neither interface. Either branch uses
            // the original reference as the scope key.
            var HasEquipmentType = copyFrom.HasEquipmentType == null ? null : copyFrom.HasEquipmentType as IMutableEquipmentType == null ? context.CopyOrReturnExistingCopy(copyFrom.HasEquipmentType, NullableHelper.InvalidOperationWhenNull(copyFrom.HasEquipmentType as IImmutableEquipmentType, null, 311).CopyToIImmutableEquipmentType) : context.CopyOrReturnExistingCopy(copyFrom.HasEquipmentType, (copyFrom.HasEquipmentType as IMutableEquipmentType).CopyToIImmutableEquipmentType);
            // The element is first checked against IMutableLocality. For an element that
            // implements only IImmutableLocality, that check gives null, so the first branch is
            // taken, the cast to IImmutableLocality succeeds, and its own CopyToIImmutableLocality
            // is passed to the scope.
            var HasLocality = new ReadOnlyCollection<IImmutableLocality>(copyFrom.HasLocality.Select(propertyToCopy => propertyToCopy as IMutableLocality == null ? context.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableLocality, null, 317).CopyToIImmutableLocality) : context.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableLocality).CopyToIImmutableLocality)).ToList());
            var HasPhenomenonType = copyFrom.HasPhenomenonType == null ? null : copyFrom.HasPhenomenonType as IMutablePhenomenonType == null ? context.CopyOrReturnExistingCopy(copyFrom.HasPhenomenonType, NullableHelper.InvalidOperationWhenNull(copyFrom.HasPhenomenonType as IImmutablePhenomenonType, null, 326).CopyToIImmutablePhenomenonType) : context.CopyOrReturnExistingCopy(copyFrom.HasPhenomenonType, (copyFrom.HasPhenomenonType as IMutablePhenomenonType).CopyToIImmutablePhenomenonType);
            var HasQuantityKind = copyFrom.HasQuantityKind == null ? null : copyFrom.HasQuantityKind as IMutableQuantityKind == null ? context.CopyOrReturnExistingCopy(copyFrom.HasQuantityKind, NullableHelper.InvalidOperationWhenNull(copyFrom.HasQuantityKind as IImmutableQuantityKind, null, 333).CopyToIImmutableQuantityKind) : context.CopyOrReturnExistingCopy(copyFrom.HasQuantityKind, (copyFrom.HasQuantityKind as IMutableQuantityKind).CopyToIImmutableQuantityKind);
            // Each tag follows the same two-branch choice, checked against the mutable union
            // interface first and the immutable union interface second.
            var HasTag = new ReadOnlyCollection<IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind>(copyFrom.HasTag.Select(propertyToCopy => propertyToCopy as IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind == null ? context.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind, null, 339).CopyToIImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind) : context.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind).CopyToIImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind)).ToList());

            // As in the immutable copy, fields are assigned only after all nested copies exist.
            copy._additionalProperties = _additionalProperties;
            copy._iri = _iri;
            copy.Description = Description;
            copy.Title = Title;
            copy.HasEquipmentType = HasEquipmentType;
            copy.HasLocality = HasLocality;
            copy.HasPhenomenonType = HasPhenomenonType;
            copy.HasQuantityKind = HasQuantityKind;
            copy.HasTag = HasTag;

            return copy;
        }
    }
}
