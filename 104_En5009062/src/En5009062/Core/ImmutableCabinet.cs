/*
 * Holds one cabinet entity as a set of read-only properties, each tagged with an IRI and an order
 * number by attribute, and builds independent immutable or mutable copies of it. Values come
 * either from the public constructor or, on the copy paths, through private setters on an instance
 * made by the private parameterless constructor. Both CopyToIImmutableCabinet and
 * CopyFromIMutableCabinet open a CopyToEntityScope and register the source and the empty copy.
 * They then build every new collection and only afterwards assign them. Every base-interface copy
 * method funnels into these cabinet-level copies, so the result is a cabinet whichever interface
 * the caller goes through.
 */
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Common;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using VDS.RDF;

namespace En5009062.Core
{
    /// <summary>
    /// Immutable cabinet entity; its public surface has no setters, and the explicit interface
    /// members below expose the same data under the wider equipment, asset and thing contracts.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#Cabinet")]
    public class ImmutableCabinet : UniqueKimInstance, IImmutableCabinet
    {
        /// <summary>
        /// Stores each argument exactly as passed, with no null checks and no snapshot of the
        /// collections; hasProduct may be null, and the HasProduct getter returns it unchanged.
        /// </summary>
        public ImmutableCabinet(
            IReadOnlyCollection<(string Name, INode Value)> additionalproperties,
            string iri,
            IReadOnlyCollection<string> comment,
            IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> description,
            IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> title,
            IReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind> actsOnPhenomenonQualityKind,
            IReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind> adjustsEquipmentQualityKind,
            IReadOnlyCollection<IImmutableAsset> containsAsset,
            IReadOnlyCollection<IImmutableEquipment> hasPart,
            IImmutableProduct hasProduct,
            IReadOnlyCollection<En5009062.Tag.IImmutableQualityKind> hasQualityKind,
            IReadOnlyCollection<En5009062.Loc.IImmutableLocation> isEquipmentOf,
            IReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind> measuresEquipmentQualityKind,
            IReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind> observesPhenomenonQualityKind)
        {
            // Only references are kept, so if a caller passes a collection it can still change,
            // later changes show through this instance's getters.
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.comment = comment;
            this.description = description;
            this.title = title;
            this.actsOnPhenomenonQualityKind = actsOnPhenomenonQualityKind;
            this.adjustsEquipmentQualityKind = adjustsEquipmentQualityKind;
            this.containsAsset = containsAsset;
            this.hasPart = hasPart;
            this.hasProduct = hasProduct;
            this.hasQualityKind = hasQualityKind;
            this.isEquipmentOf = isEquipmentOf;
            this.measuresEquipmentQualityKind = measuresEquipmentQualityKind;
            this.observesPhenomenonQualityKind = observesPhenomenonQualityKind;
        }

        /// <summary>
        /// Leaves every field null; the two copy methods use it and assign all fourteen properties
        /// before they return the instance.
        /// </summary>
        private ImmutableCabinet()
        {
        }

        /// <summary>
        /// Extra name/value pairs, with values as RDF nodes, kept alongside the typed properties.
        /// </summary>
        private IReadOnlyCollection<(string Name, INode Value)>? additionalproperties;

        [Order(94)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, INode)> _additionalProperties
        {
            // Goes through Required(null) rather than returning the field directly; every
            // collection and string property below follows this pattern except HasProduct.
            get => this.additionalproperties.Required(null);
            private set => this.additionalproperties = value;
        }

        private string? iri;

        /// <summary>
        /// The Order and Iri attributes pair this property with its IRI and an order number; the
        /// other properties carry the same pair with their own values.
        /// </summary>
        [Order(103)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            // The entity's own IRI, backed by a nullable field like the collections.
            get => this.iri.Required(null);
            private set => this.iri = value;
        }

        private IReadOnlyCollection<string>? comment;

        /// <summary>
        /// Plain string literals, unlike Description and Title, which hold language-tagged strings.
        /// </summary>
        [Order(112)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public IReadOnlyCollection<string> Comment
        {
            get => this.comment.Required(null);
            private set => this.comment = value;
        }

        private IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>? description;

        [Order(122)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description
        {
            get => this.description.Required(null);
            private set => this.description = value;
        }

        private IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>? title;

        [Order(132)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title
        {
            get => this.title.Required(null);
            private set => this.title = value;
        }

        private IReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind>? actsOnPhenomenonQualityKind;

        [Order(142)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind")]
        public IReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind> ActsOnPhenomenonQualityKind
        {
            // Returns the immutable-typed collection; the explicit interface member after it
            // reuses this same getter.
            get => this.actsOnPhenomenonQualityKind.Required(null);
            private set => this.actsOnPhenomenonQualityKind = value;
        }

        /// <summary>
        /// IReadOnlyCollection is covariant, so the collection of immutable kinds is returned as a
        /// collection of the base kind interface without copying or wrapping.
        /// </summary>
        IReadOnlyCollection<En5009062.Tag.IPhenomenonQualityKind> IEquipment.ActsOnPhenomenonQualityKind => ActsOnPhenomenonQualityKind;

        private IReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind>? adjustsEquipmentQualityKind;

        [Order(154)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind")]
        public IReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind> AdjustsEquipmentQualityKind
        {
            get => this.adjustsEquipmentQualityKind.Required(null);
            private set => this.adjustsEquipmentQualityKind = value;
        }

        /// <summary>
        /// Same covariant widening for the adjusted equipment quality kinds.
        /// </summary>
        IReadOnlyCollection<En5009062.Tag.IEquipmentQualityKind> IEquipment.AdjustsEquipmentQualityKind => AdjustsEquipmentQualityKind;

        private IReadOnlyCollection<IImmutableAsset>? containsAsset;

        [Order(166)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
        public IReadOnlyCollection<IImmutableAsset> ContainsAsset
        {
            get => this.containsAsset.Required(null);
            private set => this.containsAsset = value;
        }

        /// <summary>
        /// Implements IAsset rather than IEquipment, so the cabinet satisfies both contracts from
        /// one set of fields.
        /// </summary>
        IReadOnlyCollection<IAsset> IAsset.ContainsAsset => ContainsAsset;

        private IReadOnlyCollection<IImmutableEquipment>? hasPart;

        [Order(178)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasPart")]
        public IReadOnlyCollection<IImmutableEquipment> HasPart
        {
            get => this.hasPart.Required(null);
            private set => this.hasPart = value;
        }

        /// <summary>
        /// Parts are widened from IImmutableEquipment to IEquipment the same way.
        /// </summary>
        IReadOnlyCollection<IEquipment> IEquipment.HasPart => HasPart;

        /// <summary>
        /// The only single-valued reference property; it may legitimately be null.
        /// </summary>
        private IImmutableProduct? hasProduct;

        [Order(190)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasProduct")]
        public IImmutableProduct HasProduct
        {
            // The null-forgiving operator only silences the compiler, so this returns null when no
            // product was set; both copy methods test for that case.
            get => hasProduct!;
            private set => hasProduct = value;
        }

        /// <summary>
        /// Returns the same product object under the base interface.
        /// </summary>
        IProduct IEquipment.HasProduct => HasProduct;

        private IReadOnlyCollection<En5009062.Tag.IImmutableQualityKind>? hasQualityKind;

        [Order(202)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]
        public IReadOnlyCollection<En5009062.Tag.IImmutableQualityKind> HasQualityKind
        {
            get => this.hasQualityKind.Required(null);
            private set => this.hasQualityKind = value;
        }

        /// <summary>
        /// Widens the quality kinds to the base interface without a copy.
        /// </summary>
        IReadOnlyCollection<En5009062.Tag.IQualityKind> IEquipment.HasQualityKind => HasQualityKind;

        private IReadOnlyCollection<En5009062.Loc.IImmutableLocation>? isEquipmentOf;

        [Order(214)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#isEquipmentOf")]
        public IReadOnlyCollection<En5009062.Loc.IImmutableLocation> IsEquipmentOf
        {
            get => this.isEquipmentOf.Required(null);
            private set => this.isEquipmentOf = value;
        }

        /// <summary>
        /// Locations are exposed under the base location interface the same way.
        /// </summary>
        IReadOnlyCollection<En5009062.Loc.ILocation> IEquipment.IsEquipmentOf => IsEquipmentOf;

        private IReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind>? measuresEquipmentQualityKind;

        [Order(226)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind")]
        public IReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind> MeasuresEquipmentQualityKind
        {
            get => this.measuresEquipmentQualityKind.Required(null);
            private set => this.measuresEquipmentQualityKind = value;
        }

        /// <summary>
        /// Measured kinds share their element interface with the adjusted kinds but are stored and
        /// copied independently.
        /// </summary>
        IReadOnlyCollection<En5009062.Tag.IEquipmentQualityKind> IEquipment.MeasuresEquipmentQualityKind => MeasuresEquipmentQualityKind;

        private IReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind>? observesPhenomenonQualityKind;

        [Order(238)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind")]
        public IReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind> ObservesPhenomenonQualityKind
        {
            get => this.observesPhenomenonQualityKind.Required(null);
            private set => this.observesPhenomenonQualityKind = value;
        }

        /// <summary>
        /// Last covariant widening; all these explicit members read the public getters, so they
        /// return the same values as those getters.
        /// </summary>
        IReadOnlyCollection<En5009062.Tag.IPhenomenonQualityKind> IEquipment.ObservesPhenomenonQualityKind => ObservesPhenomenonQualityKind;

        /// <summary>
        /// Builds a new immutable cabinet whose collections are new lists; literal values are
        /// shared and related entities are copied through the scope.
        /// </summary>
        public IImmutableCabinet CopyToIImmutableCabinet()
        {
            // Names the source explicitly so this method has the same shape as
            // CopyFromIMutableCabinet.
            ImmutableCabinet copyFrom = this;
            ImmutableCabinet copiedItem = new();
            // The using declaration disposes the scope when the method returns, after every nested
            // entity copy made below has finished.
            using var scope = CopyToEntityScope.GetOrCreateScope();
            // Registration comes before any related entity is copied, so the pair is already in
            // the scope for each CopyOrReturnExistingCopy call below and for any calls made inside
            // those entities' own copy methods.
            scope.RegisterCopy(copyFrom, copiedItem);
            // ToList gives a new list holding the same tuples, so the INode values are shared with
            // the source; two pairs in the source give a new two-element list of those same pairs.
            var copyOfAdditionalProperties = new ReadOnlyCollection<(string Name, INode Value)>(
                copyFrom._additionalProperties.ToList());
            // Strings are immutable in .NET, so sharing the IRI reference is enough.
            var copyOf_iri = copyFrom._iri;
            // Comment, Description and Title are literal collections copied element by element
            // into new lists, not passed through the scope.
            var copyOfComment = new ReadOnlyCollection<string>(
                copyFrom.Comment.ToList());
            var copyOfDescription = new ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(
                copyFrom.Description.ToList());
            var copyOfTitle = new ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(
                copyFrom.Title.ToList());
            // Each element is handed to the scope with its own copy method as a delegate, so the
            // scope decides whether that method runs; an element that appears in both phenomenon
            // collections reaches the scope twice.
            var copyOfActsOnPhenomenonQualityKind = new ReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind>(
                copyFrom.ActsOnPhenomenonQualityKind
                    .Select(
                        propertyToCopy =>
                        {
                            return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutablePhenomenonQualityKind);
                        }).ToList());
            // Adjusted and measured equipment quality kinds use the same element copy method but
            // are copied into two separate lists.
            var copyOfAdjustsEquipmentQualityKind = new ReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind>(
                copyFrom.AdjustsEquipmentQualityKind
                    .Select(
                        propertyToCopy =>
                        {
                            return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableEquipmentQualityKind);
                        }).ToList());
            // Contained assets go through the scope with the asset-level copy method, which the
            // element's runtime type resolves.
            var copyOfContainsAsset = new ReadOnlyCollection<IImmutableAsset>(
                copyFrom.ContainsAsset
                    .Select(
                        propertyToCopy =>
                        {
                            return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableAsset);
                        }).ToList());
            // Parts are copied at the equipment level; a part that is itself a cabinet resolves to
            // its own cabinet copy through its explicit interface method.
            var copyOfHasPart = new ReadOnlyCollection<IImmutableEquipment>(
                copyFrom.HasPart
                    .Select(
                        propertyToCopy =>
                        {
                            return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableEquipment);
                        }).ToList());
            // A missing product stays null instead of going through the scope; a present one is
            // copied or resolved like the collection elements.
            var copyOfHasProduct = copyFrom.HasProduct is null ? null : scope.CopyOrReturnExistingCopy(copyFrom.HasProduct, copyFrom.HasProduct.CopyToIImmutableProduct);
            var copyOfHasQualityKind = new ReadOnlyCollection<En5009062.Tag.IImmutableQualityKind>(
                copyFrom.HasQualityKind
                    .Select(
                        propertyToCopy =>
                        {
                            return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableQualityKind);
                        }).ToList());
            var copyOfIsEquipmentOf = new ReadOnlyCollection<En5009062.Loc.IImmutableLocation>(
                copyFrom.IsEquipmentOf
                    .Select(
                        propertyToCopy =>
                        {
                            return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableLocation);
                        }).ToList());
            var copyOfMeasuresEquipmentQualityKind = new ReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind>(
                copyFrom.MeasuresEquipmentQualityKind
                    .Select(
                        propertyToCopy =>
                        {
                            return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableEquipmentQualityKind);
                        }).ToList());
            var copyOfObservesPhenomenonQualityKind = new ReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind>(
                copyFrom.ObservesPhenomenonQualityKind
                    .Select(
                        propertyToCopy =>
                        {
                            return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutablePhenomenonQualityKind);
                        }).ToList());
            // Assignment is deferred until every collection exists, so during nested copying the
            // registered copiedItem still has all of its fields unset.
            copiedItem._additionalProperties = copyOfAdditionalProperties;
            copiedItem._iri = copyOf_iri;
            copiedItem.Comment = copyOfComment;
            copiedItem.Description = copyOfDescription;
            copiedItem.Title = copyOfTitle;
            copiedItem.ActsOnPhenomenonQualityKind = copyOfActsOnPhenomenonQualityKind;
            copiedItem.AdjustsEquipmentQualityKind = copyOfAdjustsEquipmentQualityKind;
            copiedItem.ContainsAsset = copyOfContainsAsset;
            copiedItem.HasPart = copyOfHasPart;
            copiedItem.HasProduct = copyOfHasProduct;
            copiedItem.HasQualityKind = copyOfHasQualityKind;
            copiedItem.IsEquipmentOf = copyOfIsEquipmentOf;
            copiedItem.MeasuresEquipmentQualityKind = copyOfMeasuresEquipmentQualityKind;
            copiedItem.ObservesPhenomenonQualityKind = copyOfObservesPhenomenonQualityKind;
            // The fully populated copy; the scope is disposed right after this return.
            return copiedItem;
        }

        /// <summary>
        /// Mutable copies are built by MutableCabinet, which reads this instance through the
        /// immutable interface.
        /// </summary>
        public IMutableCabinet CopyToIMutableCabinet()
        {
            return MutableCabinet.CopyFromIImmutableCabinet(this);
        }

        /// <summary>
        /// Copying through the equipment interface still produces a full cabinet, not a bare
        /// equipment object.
        /// </summary>
        IImmutableEquipment IImmutableEquipment.CopyToIImmutableEquipment()
        {
            return this.CopyToIImmutableCabinet();
        }

        IMutableEquipment IImmutableEquipment.CopyToIMutableEquipment()
        {
            return this.CopyToIMutableCabinet();
        }

        /// <summary>
        /// The asset contract routes to the cabinet copies in the same way.
        /// </summary>
        IImmutableAsset IImmutableAsset.CopyToIImmutableAsset()
        {
            return this.CopyToIImmutableCabinet();
        }

        IMutableAsset IImmutableAsset.CopyToIMutableAsset()
        {
            return this.CopyToIMutableCabinet();
        }

        /// <summary>
        /// Both thing interfaces, the local one and the Owl one, map to the same two cabinet
        /// copies.
        /// </summary>
        IImmutableThing IImmutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableCabinet();
        }

        IMutableThing IImmutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableCabinet();
        }

        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableCabinet();
        }

        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableCabinet();
        }

        /// <summary>
        /// The generic code-generated entity contract also resolves to the cabinet-specific copies.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
        {
            return this.CopyToIImmutableCabinet();
        }

        Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutableCabinet();
        }

        /// <summary>
        /// Converts a mutable cabinet into an immutable one; it has the same structure as
        /// CopyToIImmutableCabinet, but related elements may be either mutable or immutable.
        /// </summary>
        internal static IImmutableCabinet CopyFromIMutableCabinet(IMutableCabinet copyFrom)
        {
            // The copy starts empty and is filled only after all parts are built.
            ImmutableCabinet copiedItem = new();
            using var scope = CopyToEntityScope.GetOrCreateScope();
            // The mutable source is the registered key, so nested lookups through the scope see
            // the mutable instance paired with this new immutable one.
            scope.RegisterCopy(copyFrom, copiedItem);
            // new List over the source collection snapshots the current tuples, so later edits to
            // the mutable cabinet do not reach the copy, while the INode values themselves are
            // shared.
            var copyOfAdditionalProperties = new ReadOnlyCollection<(string Name, INode Value)>(
                new List<(string Name, INode Value)>(copyFrom._additionalProperties));
            // The IRI string is taken as it is at the moment of copying.
            var copyOf_iri = copyFrom._iri;
            var copyOfComment = new ReadOnlyCollection<string>(
                new List<string>(copyFrom.Comment));
            var copyOfDescription = new ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(
                new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description));
            var copyOfTitle = new ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(
                new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title));
            var copyOfActsOnPhenomenonQualityKind = new ReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind>(
                copyFrom.ActsOnPhenomenonQualityKind
                    .Select(
                        propertyToCopy =>
                        {
                            // A mutable element is converted with its own CopyToIImmutable method;
                            // any other element is cast with as, which yields null when the
                            // element implements neither interface, and passed through
                            // InvalidOperationWhenNull before its method is bound; the Func cast
                            // gives both branches of the conditional one delegate type.
                            return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy is En5009062.Tag.IMutablePhenomenonQualityKind mutable ? (Func<En5009062.Tag.IImmutablePhenomenonQualityKind>)mutable.CopyToIImmutablePhenomenonQualityKind : (propertyToCopy as En5009062.Tag.IImmutablePhenomenonQualityKind).InvalidOperationWhenNull().CopyToIImmutablePhenomenonQualityKind);
                        }).ToList());
            var copyOfAdjustsEquipmentQualityKind = new ReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind>(
                copyFrom.AdjustsEquipmentQualityKind
                    .Select(
                        propertyToCopy =>
                        {
                            // Same two-way choice for adjusted equipment quality kinds; the source
                            // element, not the branch taken, is what the scope receives as the
                            // key.
                            return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy is En5009062.Tag.IMutableEquipmentQualityKind mutable ? (Func<En5009062.Tag.IImmutableEquipmentQualityKind>)mutable.CopyToIImmutableEquipmentQualityKind : (propertyToCopy as En5009062.Tag.IImmutableEquipmentQualityKind).InvalidOperationWhenNull().CopyToIImmutableEquipmentQualityKind);
                        }).ToList());
            var copyOfContainsAsset = new ReadOnlyCollection<IImmutableAsset>(
                copyFrom.ContainsAsset
                    .Select(
                        propertyToCopy =>
                        {
                            // Assets follow the same mutable-or-immutable choice at the asset
                            // interface level.
                            return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy is IMutableAsset mutable ? (Func<IImmutableAsset>)mutable.CopyToIImmutableAsset : (propertyToCopy as IImmutableAsset).InvalidOperationWhenNull().CopyToIImmutableAsset);
                        }).ToList());
            var copyOfHasPart = new ReadOnlyCollection<IImmutableEquipment>(
                copyFrom.HasPart
                    .Select(
                        propertyToCopy =>
                        {
                            // Parts are tested against the mutable equipment interface, so a
                            // mutable cabinet part goes through its equipment-level copy method.
                            return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy is IMutableEquipment mutable ? (Func<IImmutableEquipment>)mutable.CopyToIImmutableEquipment : (propertyToCopy as IImmutableEquipment).InvalidOperationWhenNull().CopyToIImmutableEquipment);
                        }).ToList());
            // A null product stays null; otherwise the product is tested once for the mutable
            // interface and the matching copy method is chosen as for the collection elements.
            var copyOfHasProduct = copyFrom.HasProduct is null ? null : scope.CopyOrReturnExistingCopy(copyFrom.HasProduct, copyFrom.HasProduct is IMutableProduct mutable ? (Func<IImmutableProduct>)mutable.CopyToIImmutableProduct : (copyFrom.HasProduct as IImmutableProduct).InvalidOperationWhenNull().CopyToIImmutableProduct);
            var copyOfHasQualityKind = new ReadOnlyCollection<En5009062.Tag.IImmutableQualityKind>(
                copyFrom.HasQualityKind
                    .Select(
                        propertyToCopy =>
                        {
                            // Quality kinds use the base quality-kind interfaces for both the type
                            // test and the copy method.
                            return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy is En5009062.Tag.IMutableQualityKind mutable ? (Func<En5009062.Tag.IImmutableQualityKind>)mutable.CopyToIImmutableQualityKind : (propertyToCopy as En5009062.Tag.IImmutableQualityKind).InvalidOperationWhenNull().CopyToIImmutableQualityKind);
                        }).ToList());
            var copyOfIsEquipmentOf = new ReadOnlyCollection<En5009062.Loc.IImmutableLocation>(
                copyFrom.IsEquipmentOf
                    .Select(
                        propertyToCopy =>
                        {
                            // Locations follow the same pattern using the location interfaces.
                            return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy is En5009062.Loc.IMutableLocation mutable ? (Func<En5009062.Loc.IImmutableLocation>)mutable.CopyToIImmutableLocation : (propertyToCopy as En5009062.Loc.IImmutableLocation).InvalidOperationWhenNull().CopyToIImmutableLocation);
                        }).ToList());
            var copyOfMeasuresEquipmentQualityKind = new ReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind>(
                copyFrom.MeasuresEquipmentQualityKind
                    .Select(
                        propertyToCopy =>
                        {
                            return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy is En5009062.Tag.IMutableEquipmentQualityKind mutable ? (Func<En5009062.Tag.IImmutableEquipmentQualityKind>)mutable.CopyToIImmutableEquipmentQualityKind : (propertyToCopy as En5009062.Tag.IImmutableEquipmentQualityKind).InvalidOperationWhenNull().CopyToIImmutableEquipmentQualityKind);
                        }).ToList());
            // Observed kinds reuse the phenomenon-kind conversion used for
            // ActsOnPhenomenonQualityKind, again through the shared scope.
            var copyOfObservesPhenomenonQualityKind = new ReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind>(
                copyFrom.ObservesPhenomenonQualityKind
                    .Select(
                        propertyToCopy =>
                        {
                            return scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy is En5009062.Tag.IMutablePhenomenonQualityKind mutable ? (Func<En5009062.Tag.IImmutablePhenomenonQualityKind>)mutable.CopyToIImmutablePhenomenonQualityKind : (propertyToCopy as En5009062.Tag.IImmutablePhenomenonQualityKind).InvalidOperationWhenNull().CopyToIImmutablePhenomenonQualityKind);
                        }).ToList());
            // Fields are set only here, matching the immutable-to-immutable copy, so the
            // registered copy stays empty until every nested conversion has returned.
            copiedItem._additionalProperties = copyOfAdditionalProperties;
            copiedItem._iri = copyOf_iri;
            copiedItem.Comment = copyOfComment;
            copiedItem.Description = copyOfDescription;
            copiedItem.Title = copyOfTitle;
            copiedItem.ActsOnPhenomenonQualityKind = copyOfActsOnPhenomenonQualityKind;
            copiedItem.AdjustsEquipmentQualityKind = copyOfAdjustsEquipmentQualityKind;
            copiedItem.ContainsAsset = copyOfContainsAsset;
            copiedItem.HasPart = copyOfHasPart;
            copiedItem.HasProduct = copyOfHasProduct;
            copiedItem.HasQualityKind = copyOfHasQualityKind;
            copiedItem.IsEquipmentOf = copyOfIsEquipmentOf;
            copiedItem.MeasuresEquipmentQualityKind = copyOfMeasuresEquipmentQualityKind;
            copiedItem.ObservesPhenomenonQualityKind = copyOfObservesPhenomenonQualityKind;
            // Returns the filled copy, typed as the immutable cabinet interface.
            return copiedItem;
        }
    }
}
