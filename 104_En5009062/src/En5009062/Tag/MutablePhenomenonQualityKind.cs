/*
 * Holds a phenomenon quality kind as an editable record: an identifying string, language-tagged
 * description and title texts, optional single links to an equipment type, a phenomenon type and a
 * quantity kind, and lists of localities, tags and extra name/node pairs. The list getters and the
 * string getter pass their fields through Required, while the three single links are returned as
 * stored and may be null. The read-only interface views hand out fresh list snapshots. Copying
 * runs inside a CopyToEntityScope, and every inherited copy method in the class funnels into the
 * two typed copy methods.
 */
using En5009062.Core;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using System;
using System.Collections.Generic;
using System.Linq;
using Unions;


namespace En5009062.Tag
{
    /// <summary>
    /// This is a MutablePhenomenonQualityKind.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#PhenomenonQualityKind")]
    public class MutablePhenomenonQualityKind : UniqueKimInstance, IMutablePhenomenonQualityKind
    {
        /// <summary>
        /// Fields are null when the private constructor is used and get filled only through the
        /// property setters; the public constructor stores the given references unchanged.
        /// </summary>
        private IList<(string, global::VDS.RDF.INode)> additionalproperties;
        private string iri;
        private IList<ILanguageTaggedString> description;
        private IList<ILanguageTaggedString> title;
        private IEquipmentType hasEquipmentType;
        private IList<ILocality> hasLocality;
        private IPhenomenonType hasPhenomenonType;
        private IQuantityKind hasQuantityKind;
        private IList<IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind> hasTag;

        /// <summary>
        /// Constructs a new instance of <see cref="MutablePhenomenonQualityKind" />.
        /// </summary>
        /// <param name="additionalproperties">_AdditionalProperties</param>
        /// <param name="iri">_Iri</param>
        /// <param name="description">Description</param>
        /// <param name="title">Title</param>
        /// <param name="hasEquipmentType">HasEquipmentType</param>
        /// <param name="hasLocality">HasLocality</param>
        /// <param name="hasPhenomenonType">HasPhenomenonType</param>
        /// <param name="hasQuantityKind">HasQuantityKind</param>
        /// <param name="hasTag">HasTag</param>
        public MutablePhenomenonQualityKind(
            IList<(string, global::VDS.RDF.INode)> additionalproperties,
            string iri,
            IList<ILanguageTaggedString> description,
            IList<ILanguageTaggedString> title,
            IEquipmentType hasEquipmentType,
            IList<ILocality> hasLocality,
            IPhenomenonType hasPhenomenonType,
            IQuantityKind hasQuantityKind,
            IList<IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind> hasTag
        )
        {
            // Lists are kept by reference, not copied, so a caller that later edits a list it
            // passed in also changes this instance.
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
        /// Called only by the two copy methods in this class, which create an empty instance,
        /// register it with the scope and set its properties afterwards.
        /// </summary>
        private MutablePhenomenonQualityKind() { }

        /// <summary>
        /// Gets or sets _AdditionalProperties for this MutablePhenomenonQualityKind.
        /// </summary>
        [Order(74)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IList<ValueTuple<string, global::VDS.RDF.INode>> _additionalProperties
        {
            // Reads pass through Required with fixed arguments; writes store the list as given, so
            // callers holding the returned list can edit this instance in place.
            get => this.additionalproperties.Required(null, 78);
            set => this.additionalproperties = value;
        }
        /// <summary>
        /// Builds a new List on every read, so a snapshot taken before a later Add or Remove keeps
        /// its old entries; the tuples are copied as values, but the INode references inside them
        /// are shared.
        /// </summary>
        IReadOnlyCollection<ValueTuple<string, global::VDS.RDF.INode>> IThing._additionalProperties => new List<ValueTuple<string, global::VDS.RDF.INode>>(this._additionalProperties);

        /// <summary>
        /// Gets or sets _Iri for this MutablePhenomenonQualityKind.
        /// </summary>
        [Order(86)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get => this.iri.Required(null, 90);
            set => this.iri = value;
        }
        /// <summary>
        /// Returns the same value as the public getter, including its Required check; a string
        /// needs no snapshot.
        /// </summary>
        string IThing._iri => _iri;

        /// <summary>
        /// Gets or sets Description for this MutablePhenomenonQualityKind.
        /// </summary>
        [Order(98)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Description
        {
            get => this.description.Required(null, 103);
            set => this.description = value;
        }
        /// <summary>
        /// Each read allocates a new snapshot list, while the tagged-string objects in it are the
        /// same ones this instance holds.
        /// </summary>
        IReadOnlyCollection<ILanguageTaggedString> IThing.Description => new List<ILanguageTaggedString>(this.Description);

        /// <summary>
        /// Gets or sets Title for this MutablePhenomenonQualityKind.
        /// </summary>
        [Order(111)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Title
        {
            get => this.title.Required(null, 116);
            set => this.title = value;
        }
        /// <summary>
        /// Works like the Description view: a fresh list per read, with elements shared with this
        /// instance.
        /// </summary>
        IReadOnlyCollection<ILanguageTaggedString> IThing.Title => new List<ILanguageTaggedString>(this.Title);

        /// <summary>
        /// Gets or sets HasEquipmentType for this MutablePhenomenonQualityKind.
        /// </summary>
        [Order(124)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasEquipmentType")]
        public IEquipmentType HasEquipmentType
        {
            // Unlike the list getters, this one skips Required, so null is a valid stored value;
            // both copy methods test for it before copying.
            get => this.hasEquipmentType;
            set => this.hasEquipmentType = value;
        }
        IEquipmentType IQualityKind.HasEquipmentType => HasEquipmentType;

        /// <summary>
        /// Gets or sets HasLocality for this MutablePhenomenonQualityKind.
        /// </summary>
        [Order(136)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocality")]
        public IList<ILocality> HasLocality
        {
            get => this.hasLocality.Required(null, 140);
            set => this.hasLocality = value;
        }
        /// <summary>
        /// Snapshot of the localities at the time of the read; later changes to HasLocality do not
        /// show up in it.
        /// </summary>
        IReadOnlyCollection<ILocality> IQualityKind.HasLocality => new List<ILocality>(this.HasLocality);

        /// <summary>
        /// Gets or sets HasPhenomenonType for this MutablePhenomenonQualityKind.
        /// </summary>
        [Order(148)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasPhenomenonType")]
        public IPhenomenonType HasPhenomenonType
        {
            // Like HasEquipmentType, this link may be null and is returned without a check.
            get => this.hasPhenomenonType;
            set => this.hasPhenomenonType = value;
        }
        IPhenomenonType IQualityKind.HasPhenomenonType => HasPhenomenonType;

        /// <summary>
        /// Gets or sets HasQuantityKind for this MutablePhenomenonQualityKind.
        /// </summary>
        [Order(160)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasQuantityKind")]
        public IQuantityKind HasQuantityKind
        {
            // Optional link with the same null handling as the other two single links.
            get => this.hasQuantityKind;
            set => this.hasQuantityKind = value;
        }
        IQuantityKind IQualityKind.HasQuantityKind => HasQuantityKind;

        /// <summary>
        /// Gets or sets HasTag for this MutablePhenomenonQualityKind.
        /// </summary>
        [Order(172)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasTag")]
        public IList<IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind> HasTag
        {
            get => this.hasTag.Required(null, 176);
            set => this.hasTag = value;
        }
        /// <summary>
        /// Snapshot of the union-typed tag entries, built fresh on each read like the other list
        /// views.
        /// </summary>
        IReadOnlyCollection<IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind> IQualityKind.HasTag => new List<IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind>(this.HasTag);

        /// <inheritdoc />
        public IMutablePhenomenonQualityKind CopyToIMutablePhenomenonQualityKind()
        {
            // All reads below go through the public getters, so the Required checks apply to the
            // source values before anything is copied.
            var copyFrom = this;

            // Starts with every field null and stays that way until the setters at the end run,
            // even while nested copies below execute with this object already registered.
            var copy = new MutablePhenomenonQualityKind();

            // The using declaration disposes the scope when this method returns, after every
            // nested copy made through it has finished.
            using var scope = CopyToEntityScope.GetOrCreateScope();
            // register new copy before evaluating any further properties to be sure we return the respective instance and not create new ones
            scope.RegisterCopy(copyFrom, copy);

            // The lists are rebuilt so the copy can be edited without touching the source; tuple
            // entries are duplicated as values, and the tagged strings in description and title
            // are shared.
            IList<(string, global::VDS.RDF.INode)> additionalproperties = new List<(string, global::VDS.RDF.INode)>(copyFrom._additionalProperties);
            // Strings are immutable, so sharing the reference is enough.
            string iri = copyFrom._iri;
            IList<ILanguageTaggedString> description = new List<ILanguageTaggedString>(copyFrom.Description);
            IList<ILanguageTaggedString> title = new List<ILanguageTaggedString>(copyFrom.Title);
            // Three cases: a null link stays null; a link implemented as mutable is copied with
            // its own mutable-to-mutable method; anything else is cast to the immutable interface,
            // passed through InvalidOperationWhenNull, and copied with its immutable-to-mutable
            // method. Both paths go through CopyOrReturnExistingCopy with the source object as the
            // first argument.
            IEquipmentType hasEquipmentType = copyFrom.HasEquipmentType == null ? null : copyFrom.HasEquipmentType is IMutableEquipmentType m2 ? scope.CopyOrReturnExistingCopy(copyFrom.HasEquipmentType, m2.CopyToIMutableEquipmentType) : scope.CopyOrReturnExistingCopy(copyFrom.HasEquipmentType, (copyFrom.HasEquipmentType as IImmutableEquipmentType).InvalidOperationWhenNull(null, 208).CopyToIMutableEquipmentType);
            // Applies the same mutable-or-immutable split to each locality, without a null test
            // per element; the elements are copied right here, while the scope is still open.
            IList<ILocality> hasLocality = new List<ILocality>(copyFrom.HasLocality.Select(propertyToCopy => propertyToCopy is IMutableLocality m5 ? scope.CopyOrReturnExistingCopy(propertyToCopy, m5.CopyToIMutableLocality) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableLocality).InvalidOperationWhenNull(null, 214).CopyToIMutableLocality)).ToList());
            // Same three-way choice as for the equipment type, applied to the phenomenon type
            // link.
            IPhenomenonType hasPhenomenonType = copyFrom.HasPhenomenonType == null ? null : copyFrom.HasPhenomenonType is IMutablePhenomenonType m3 ? scope.CopyOrReturnExistingCopy(copyFrom.HasPhenomenonType, m3.CopyToIMutablePhenomenonType) : scope.CopyOrReturnExistingCopy(copyFrom.HasPhenomenonType, (copyFrom.HasPhenomenonType as IImmutablePhenomenonType).InvalidOperationWhenNull(null, 223).CopyToIMutablePhenomenonType);
            // Same three-way choice again, this time for the quantity kind link.
            IQuantityKind hasQuantityKind = copyFrom.HasQuantityKind == null ? null : copyFrom.HasQuantityKind is IMutableQuantityKind m4 ? scope.CopyOrReturnExistingCopy(copyFrom.HasQuantityKind, m4.CopyToIMutableQuantityKind) : scope.CopyOrReturnExistingCopy(copyFrom.HasQuantityKind, (copyFrom.HasQuantityKind as IImmutableQuantityKind).InvalidOperationWhenNull(null, 230).CopyToIMutableQuantityKind);
            // Tags are union-typed, so the test is against the mutable union interface; entries
            // that fail it go through the immutable union interface and InvalidOperationWhenNull
            // before being copied.
            IList<IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind> hasTag = new List<IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind>(copyFrom.HasTag.Select(propertyToCopy => propertyToCopy is IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind m6 ? scope.CopyOrReturnExistingCopy(propertyToCopy, m6.CopyToIMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind) : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind).InvalidOperationWhenNull(null, 236).CopyToIMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind)).ToList());

            // The setters run only after every value has been computed, so the copy is filled in
            // one block at the end.
            copy._additionalProperties = additionalproperties;
            copy._iri = iri;
            copy.Description = description;
            copy.Title = title;
            copy.HasEquipmentType = hasEquipmentType;
            copy.HasLocality = hasLocality;
            copy.HasPhenomenonType = hasPhenomenonType;
            copy.HasQuantityKind = hasQuantityKind;
            copy.HasTag = hasTag;

            // The result is the instance that was registered with the scope as the copy of this
            // object.
            return copy;
        }

        /// <inheritdoc />
        public IImmutablePhenomenonQualityKind CopyToIImmutablePhenomenonQualityKind()
        {
            // Conversion to the immutable form is handled by ImmutablePhenomenonQualityKind;
            // CopyFromIImmutablePhenomenonQualityKind at the end of this class handles the reverse
            // direction.
            return ImmutablePhenomenonQualityKind.CopyFromIMutablePhenomenonQualityKind(this);
        }


        /// <inheritdoc />
        IImmutableQualityKind IMutableQualityKind.CopyToIImmutableQualityKind()
        {
            // This method and the explicit ones below all forward to the two typed copy methods,
            // so a caller that reaches this object through a base or union interface still gets a
            // phenomenon-quality-kind copy.
            return this.CopyToIImmutablePhenomenonQualityKind();
        }

        /// <summary>
        /// Returns a full mutable phenomenon quality kind copy, typed as its base quality kind
        /// interface.
        /// </summary>
        IMutableQualityKind IMutableQualityKind.CopyToIMutableQualityKind()
        {
            return this.CopyToIMutablePhenomenonQualityKind();
        }

        /// <summary>
        /// The tag-set view forwards to the same immutable conversion.
        /// </summary>
        IImmutableTagSet IMutableTagSet.CopyToIImmutableTagSet()
        {
            return this.CopyToIImmutablePhenomenonQualityKind();
        }

        /// <summary>
        /// Mutable tag-set copy, produced by the full mutable copy above.
        /// </summary>
        IMutableTagSet IMutableTagSet.CopyToIMutableTagSet()
        {
            return this.CopyToIMutablePhenomenonQualityKind();
        }

        /// <summary>
        /// The union interface's immutable copy resolves to the quality-kind side of the union.
        /// </summary>
        Unions.IImmutableOperationKindOrIImmutableQualityKind Unions.IMutableOperationKindOrIMutableQualityKind.CopyToIImmutableOperationKindOrIImmutableQualityKind()
        {
            return this.CopyToIImmutablePhenomenonQualityKind();
        }

        /// <summary>
        /// Mutable union copy, produced by the same typed mutable copy.
        /// </summary>
        Unions.IMutableOperationKindOrIMutableQualityKind Unions.IMutableOperationKindOrIMutableQualityKind.CopyToIMutableOperationKindOrIMutableQualityKind()
        {
            return this.CopyToIMutablePhenomenonQualityKind();
        }

        /// <summary>
        /// Implements the IThing-side copy contract from the imported namespaces by forwarding to
        /// the typed immutable copy.
        /// </summary>
        IImmutableThing IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutablePhenomenonQualityKind();
        }

        IMutableThing IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutablePhenomenonQualityKind();
        }

        /// <summary>
        /// The Owl IThing interfaces are separate from the ones above and need their own explicit
        /// implementations, though the result is the same.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutablePhenomenonQualityKind();
        }

        /// <summary>
        /// Mutable Owl thing copy, produced by the same typed method.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutablePhenomenonQualityKind();
        }

        /// <summary>
        /// The generic entity contract is met by the same immutable conversion.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity()
        {
            return this.CopyToIImmutablePhenomenonQualityKind();
        }

        /// <summary>
        /// Generic mutable entity copy, forwarded to the typed mutable copy.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutablePhenomenonQualityKind();
        }

        /// <summary>
        /// Builds a mutable instance from an immutable one inside the scope from GetOrCreateScope,
        /// registering the new instance before reading any properties, just as the mutable copy
        /// does.
        /// </summary>
        internal static IMutablePhenomenonQualityKind CopyFromIImmutablePhenomenonQualityKind(IImmutablePhenomenonQualityKind copyFrom)
        {
            var copy = new MutablePhenomenonQualityKind();

            using var scope = CopyToEntityScope.GetOrCreateScope();
            // register new copy before evaluating any further properties to be sure we return the respective instance and not create new ones
            scope.RegisterCopy(copyFrom, copy);

            // New lists are built here too, so the mutable result never holds the immutable
            // source's collections.
            IList<(string, global::VDS.RDF.INode)> additionalproperties = new List<(string, global::VDS.RDF.INode)>(copyFrom._additionalProperties);
            string iri = copyFrom._iri;
            IList<ILanguageTaggedString> description = new List<ILanguageTaggedString>(copyFrom.Description);
            IList<ILanguageTaggedString> title = new List<ILanguageTaggedString>(copyFrom.Title);
            // No type test is needed: the immutable side's link already exposes
            // CopyToIMutableEquipmentType, so only the null check remains.
            IEquipmentType hasEquipmentType = copyFrom.HasEquipmentType == null ? null : scope.CopyOrReturnExistingCopy(copyFrom.HasEquipmentType, copyFrom.HasEquipmentType.CopyToIMutableEquipmentType);
            // Each locality is copied through the scope with its own mutable-copy method, without
            // a per-element null test.
            IList<ILocality> hasLocality = new List<ILocality>(copyFrom.HasLocality.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableLocality)).ToList());
            // Null stays null; otherwise the immutable phenomenon type is copied to its mutable
            // form through the scope.
            IPhenomenonType hasPhenomenonType = copyFrom.HasPhenomenonType == null ? null : scope.CopyOrReturnExistingCopy(copyFrom.HasPhenomenonType, copyFrom.HasPhenomenonType.CopyToIMutablePhenomenonType);
            // Same single-link handling as above, for the quantity kind.
            IQuantityKind hasQuantityKind = copyFrom.HasQuantityKind == null ? null : scope.CopyOrReturnExistingCopy(copyFrom.HasQuantityKind, copyFrom.HasQuantityKind.CopyToIMutableQuantityKind);
            // Each union-typed tag is copied with the union's own method for turning it into the
            // mutable union.
            IList<IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind> hasTag = new List<IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind>(copyFrom.HasTag.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind)).ToList());

            // As in the mutable copy, the properties are set only after all nested copies are
            // done.
            copy._additionalProperties = additionalproperties;
            copy._iri = iri;
            copy.Description = description;
            copy.Title = title;
            copy.HasEquipmentType = hasEquipmentType;
            copy.HasLocality = hasLocality;
            copy.HasPhenomenonType = hasPhenomenonType;
            copy.HasQuantityKind = hasQuantityKind;
            copy.HasTag = hasTag;

            // Returns the instance that was registered with the scope for this source.
            return copy;
        }
    }
}
