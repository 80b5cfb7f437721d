/*
 * Represents one ontology individual as an object whose ontology data has no public setter:
 * literal values (strings, language-tagged strings, integers, booleans, RDF nodes) and links to
 * other ontology entities, each exposed through a property tagged with an ordering number and an
 * IRI. Values are set either all at once by the public constructor or by one of two copy methods,
 * which create a blank instance with the private constructor and fill it through private setters.
 * Both copy methods share a CopyToEntityScope, register the new instance in it first, and then
 * copy every linked entity through that scope. Explicit interface members re-expose the same data
 * and copy operations under the wider interfaces.
 */
using Cyteza.Kim.Common.TaggedString.Interfaces;
using En5009062.Core;
using En5009062.Tag;
using Cyteza.Kim.Kim.AttributeAnnotations;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Kim.Predefined;
using VDS.RDF;
using System;


namespace Ontology.Cyteza {

    /// <summary>
    /// Marks the class with the ontology IRI of the RDF class it stands for, and it derives from
    /// UniqueKimInstance. Only the Template property has a public setter; every other value is
    /// fixed once the constructor or a copy method has run.
    /// </summary>
    [Iri("http://schema.cyteza.org/2020/ontology/cyteza#FunctionPoint")]

    public class ImmutableFunctionPoint : UniqueKimInstance, IImmutableFunctionPoint {
        #region ImplicitProperties

        /// <summary>
        /// Extra (name, INode) pairs, where INode is a dotNetRDF graph node, for values that have
        /// no typed property of their own. The Order numbers rise from here to OperatesOnProtocol,
        /// giving the properties a fixed sequence.
        /// </summary>
        [Order(130)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, INode)> _additionalProperties {
            get {
                // Most getters pass the backing field through
                // KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked; the getters of
                // Ipv6Multicast, Readable, Writable, DatapointType and OperatesOnProtocol return
                // their field directly instead.
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(additionalproperties);
            }

            // Private setters like this one are written only by the two copy methods in this
            // class; the public constructor assigns the fields directly.
            private set {
                additionalproperties = value;
            }
        }


        /// <summary>
        /// The instance's own IRI, kept as a plain string and copied unchanged by both copy
        /// methods.
        /// </summary>
        [Order(139)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri {
            get {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(iri);
            }

            private set {
                iri = value;
            }
        }


        #endregion ImplicitProperties


        #region ExplicitProperties


        /// <summary>
        /// Plain string comments; the LiteralType attribute records the XML Schema datatype each
        /// entry maps to in RDF.
        /// </summary>
        [Order(148)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public IReadOnlyCollection<string> Comment {
            get {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(comment);
            }

            private set {
                comment = value;
            }
        }


        /// <summary>
        /// Language-tagged texts, so one description can hold several entries that differ only by
        /// language tag.
        /// </summary>
        [Order(158)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Description {
            get {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(description);
            }

            private set {
                description = value;
            }
        }


        /// <summary>
        /// The property is a non-nullable long while its backing field is Nullable&lt;long&gt;, so
        /// the getter has to turn the nullable field into a long.
        /// </summary>
        [Order(168)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#groupAddress")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#positiveInteger")]
        public long GroupAddress {
            get {
                // Uses the generic overload with long as the type argument, unlike the collection
                // getters, because the field is a nullable value type rather than a reference.
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked<long>(groupAddress);
            }

            private set {
                groupAddress = value;
            }
        }


        [Order(178)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#ipv6Multicast")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string Ipv6Multicast {
            // Returned without the helper, so a null field comes back as null directly.
            get {
                return ipv6Multicast;
            }

            private set {
                ipv6Multicast = value;
            }
        }


        /// <summary>
        /// A collection of integer addresses, unlike GroupAddress, which holds a single value.
        /// </summary>
        [Order(188)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#nonKNXmappingAddress")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#integer")]
        public IReadOnlyCollection<long> NonKNXmappingAddress {
            get {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(nonKNXmappingAddress);
            }

            private set {
                nonKNXmappingAddress = value;
            }
        }


        /// <summary>
        /// Nullable, so there are three states: true, false, and null for not stated.
        /// </summary>
        [Order(198)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#readable")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#boolean")]
        public bool? Readable {
            // Returned directly without the helper, like Writable.
            get {
                return readable;
            }

            private set {
                readable = value;
            }
        }


        /// <summary>
        /// A single string, passed through the helper like the collection getters.
        /// </summary>
        [Order(208)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#securityMode")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string SecurityMode {
            get {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(securityMode);
            }

            private set {
                securityMode = value;
            }
        }


        /// <summary>
        /// Language-tagged titles, handled the same way as Description.
        /// </summary>
        [Order(218)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Title {
            get {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(title);
            }

            private set {
                title = value;
            }
        }


        /// <summary>
        /// Three-state like Readable: true, false, or null when not stated.
        /// </summary>
        [Order(228)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#writable")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#boolean")]
        public bool? Writable {
            get {
                return writable;
            }

            private set {
                writable = value;
            }
        }


        #endregion ExplicitProperties


        #region Properties

        /// <summary>
        /// Link properties hold immutable entity types; each is paired with an explicit interface
        /// member that exposes it under the wider IFunctionPoint type.
        /// </summary>
        [Order(238)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind")]
        public IReadOnlyCollection<IImmutablePhenomenonQualityKind> ActsOnPhenomenonQualityKind {
            get {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(actsOnPhenomenonQualityKind);
            }

            private set {
                actsOnPhenomenonQualityKind = value;
            }
        }

        /// <summary>
        /// Returning IReadOnlyCollection&lt;IImmutablePhenomenonQualityKind&gt; where
        /// IReadOnlyCollection&lt;IPhenomenonQualityKind&gt; is expected compiles because
        /// IReadOnlyCollection&lt;out T&gt; is covariant; the same collection object is handed out,
        /// not a converted copy.
        /// </summary>
        IReadOnlyCollection<IPhenomenonQualityKind> IFunctionPoint.ActsOnPhenomenonQualityKind {
            get {
                return this.ActsOnPhenomenonQualityKind;
            }
        }


        /// <summary>
        /// Holds immutable equipment quality kinds; the explicit member below exposes the same
        /// collection as IEquipmentQualityKind items.
        /// </summary>
        [Order(250)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind")]
        public IReadOnlyCollection<IImmutableEquipmentQualityKind> AdjustsEquipmentQualityKind {
            get {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(adjustsEquipmentQualityKind);
            }

            private set {
                adjustsEquipmentQualityKind = value;
            }
        }

        IReadOnlyCollection<IEquipmentQualityKind> IFunctionPoint.AdjustsEquipmentQualityKind {
            get {
                return this.AdjustsEquipmentQualityKind;
            }
        }


        /// <summary>
        /// A single reference rather than a collection, so a copy keeps it null when it is null
        /// instead of copying an empty list.
        /// </summary>
        [Order(262)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#datapointType")]
        public IImmutableDatapointType DatapointType {
            get {
                return datapointType;
            }

            private set {
                datapointType = value;
            }
        }

        IDatapointType IFunctionPoint.DatapointType {
            get {
                return this.DatapointType;
            }
        }


        /// <summary>
        /// This link belongs to the IAspect interface rather than IFunctionPoint, which is why its
        /// explicit member below is qualified with IAspect.
        /// </summary>
        [Order(274)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#groups")]
        public IReadOnlyCollection<IImmutablePoint> Groups {
            get {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(groups);
            }

            private set {
                groups = value;
            }
        }

        /// <summary>
        /// Same collection returned through covariance, typed as IPoint items.
        /// </summary>
        IReadOnlyCollection<IPoint> IAspect.Groups {
            get {
                return this.Groups;
            }
        }


        /// <summary>
        /// Operation kinds kept separately from HasTagSet, which may mix operation and quality
        /// kinds.
        /// </summary>
        [Order(286)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasOperationKind")]
        public IReadOnlyCollection<IImmutableOperationKind> HasOperationKind {
            get {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(hasOperationKind);
            }

            private set {
                hasOperationKind = value;
            }
        }

        IReadOnlyCollection<IOperationKind> IFunctionPoint.HasOperationKind {
            get {
                return this.HasOperationKind;
            }
        }


        /// <summary>
        /// Quality kinds linked directly; both copy methods copy each entry through the shared
        /// scope.
        /// </summary>
        [Order(298)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]
        public IReadOnlyCollection<IImmutableQualityKind> HasQualityKind {
            get {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(hasQualityKind);
            }

            private set {
                hasQualityKind = value;
            }
        }

        IReadOnlyCollection<IQualityKind> IFunctionPoint.HasQualityKind {
            get {
                return this.HasQualityKind;
            }
        }


        /// <summary>
        /// Entries are union wrappers that can hold either an operation kind or a quality kind;
        /// each copy method copies them through the union's own copy method.
        /// </summary>
        [Order(310)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasTagSet")]
        public IReadOnlyCollection<Unions.IImmutableOperationKindOrIImmutableQualityKind> HasTagSet {
            get {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(hasTagSet);
            }

            private set {
                hasTagSet = value;
            }
        }

        IReadOnlyCollection<Unions.IOperationKindOrIQualityKind> IFunctionPoint.HasTagSet {
            get {
                return this.HasTagSet;
            }
        }


        /// <summary>
        /// Links to other function points of this same type, so copying one function point can
        /// recursively copy others and may lead back to an object already in the scope.
        /// </summary>
        [Order(322)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#isStatusOf")]
        public IReadOnlyCollection<IImmutableFunctionPoint> IsStatusOf {
            get {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(isStatusOf);
            }

            private set {
                isStatusOf = value;
            }
        }

        IReadOnlyCollection<IFunctionPoint> IFunctionPoint.IsStatusOf {
            get {
                return this.IsStatusOf;
            }
        }


        /// <summary>
        /// Equipment quality kinds that are measured, separate from AdjustsEquipmentQualityKind,
        /// although the element types are the same.
        /// </summary>
        [Order(334)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind")]
        public IReadOnlyCollection<IImmutableEquipmentQualityKind> MeasuresEquipmentQualityKind {
            get {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(measuresEquipmentQualityKind);
            }

            private set {
                measuresEquipmentQualityKind = value;
            }
        }

        IReadOnlyCollection<IEquipmentQualityKind> IFunctionPoint.MeasuresEquipmentQualityKind {
            get {
                return this.MeasuresEquipmentQualityKind;
            }
        }


        /// <summary>
        /// Phenomenon quality kinds that are observed, separate from ActsOnPhenomenonQualityKind,
        /// although the element types are the same.
        /// </summary>
        [Order(346)]
        [Iri("http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind")]
        public IReadOnlyCollection<IImmutablePhenomenonQualityKind> ObservesPhenomenonQualityKind {
            get {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(observesPhenomenonQualityKind);
            }

            private set {
                observesPhenomenonQualityKind = value;
            }
        }

        IReadOnlyCollection<IPhenomenonQualityKind> IFunctionPoint.ObservesPhenomenonQualityKind {
            get {
                return this.ObservesPhenomenonQualityKind;
            }
        }


        /// <summary>
        /// Trades linked to this point; the explicit member below exposes them as ITrade.
        /// </summary>
        [Order(358)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#operatesForTrade")]
        public IReadOnlyCollection<IImmutableTrade> OperatesForTrade {
            get {
                return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(operatesForTrade);
            }

            private set {
                operatesForTrade = value;
            }
        }

        IReadOnlyCollection<ITrade> IFunctionPoint.OperatesForTrade {
            get {
                return this.OperatesForTrade;
            }
        }


        /// <summary>
        /// A single protocol reference, returned directly without the helper and kept as null by
        /// both copy methods when it is absent.
        /// </summary>
        [Order(370)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#operatesOnProtocol")]
        public IImmutableProtocol OperatesOnProtocol {
            get {
                return operatesOnProtocol;
            }

            private set {
                operatesOnProtocol = value;
            }
        }

        IProtocol IFunctionPoint.OperatesOnProtocol {
            get {
                return this.OperatesOnProtocol;
            }
        }
        #endregion Properties

        /// <summary>
        /// A public, settable auto-property that neither copy method reads or sets, so a copy
        /// starts with Template unset whatever the source held.
        /// </summary>
        public IKimTemplate Template { get; set; }

        /// <summary>
        /// Builds a new immutable copy of this instance. Literal values are snapshotted, and every
        /// linked entity is copied through the shared scope, so the result holds no reference to
        /// the source's collections.
        /// </summary>
        public IImmutableFunctionPoint CopyToIImmutableFunctionPoint() {
            var copyFrom = this;
            // Uses the private parameterless constructor, so every field stays at its default
            // until the assignment block further down.
            var copyTo = new ImmutableFunctionPoint();

            // A scope obtained here is disposed when this method returns, because of the using
            // declaration; nested copy calls made meanwhile get the scope through the same
            // GetOrCreateScope call.
            using var scope = CopyToEntityScope.GetOrCreateScope();
            // Registration comes before any linked entity is copied, so a nested copy that reaches
            // this source again, for example through IsStatusOf, can be resolved by the scope to
            // copyTo instead of starting another copy of the same object.
            scope.RegisterCopy(copyFrom, copyTo);
            // ToList takes a snapshot, and the ReadOnlyCollection wraps that new list, so later
            // changes to the source collection do not show in the copy. Enumerable.ToList throws
            // ArgumentNullException if the getter returns null.
            var immutable__additionalProperties = new ReadOnlyCollection<(string parameterName, INode value)>(copyFrom._additionalProperties.ToList());
            // Strings, longs and nullable booleans are copied by assignment; strings are
            // immutable, so sharing them is enough.
            var immutable_iri = copyFrom._iri;
            var immutableComment = new ReadOnlyCollection<string>(copyFrom.Comment.ToList());
            var immutableDescription = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Description.ToList());
            var immutableGroupAddress = copyFrom.GroupAddress;
            var immutableIpv6Multicast = copyFrom.Ipv6Multicast;
            var immutableNonKNXmappingAddress = new ReadOnlyCollection<long>(copyFrom.NonKNXmappingAddress.ToList());
            var immutableReadable = copyFrom.Readable;
            var immutableSecurityMode = copyFrom.SecurityMode;
            var immutableTitle = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Title.ToList());
            var immutableWritable = copyFrom.Writable;
            // Each linked item goes through scope.CopyOrReturnExistingCopy with a factory that
            // calls the item's own copy method. If a source item appears twice (for example, the
            // same quality kind listed at positions 0 and 1), the scope is consulted for both
            // positions, and the second lookup can return the copy made for the first.
            var immutableActsOnPhenomenonQualityKind = new ReadOnlyCollection<IImmutablePhenomenonQualityKind>(copyFrom.ActsOnPhenomenonQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutablePhenomenonQualityKind())).ToList());
            var immutableAdjustsEquipmentQualityKind = new ReadOnlyCollection<IImmutableEquipmentQualityKind>(copyFrom.AdjustsEquipmentQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableEquipmentQualityKind())).ToList());
            // Single references are checked for null first, so a missing DatapointType stays null
            // instead of being passed to the scope.
            var immutableDatapointType = copyFrom.DatapointType == null ? null : scope.CopyOrReturnExistingCopy(copyFrom.DatapointType, () => copyFrom.DatapointType.CopyToIImmutableDatapointType());
            var immutableGroups = new ReadOnlyCollection<IImmutablePoint>(copyFrom.Groups.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutablePoint())).ToList());
            var immutableHasOperationKind = new ReadOnlyCollection<IImmutableOperationKind>(copyFrom.HasOperationKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableOperationKind())).ToList());
            var immutableHasQualityKind = new ReadOnlyCollection<IImmutableQualityKind>(copyFrom.HasQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableQualityKind())).ToList());
            // Union entries are copied with the union's own copy method, which keeps whichever of
            // the two kinds the entry holds.
            var immutableHasTagSet = new ReadOnlyCollection<Unions.IImmutableOperationKindOrIImmutableQualityKind>(copyFrom.HasTagSet.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableOperationKindOrIImmutableQualityKind())).ToList());
            // Function points linked here are copied by this same method, recursively, inside the
            // same scope.
            var immutableIsStatusOf = new ReadOnlyCollection<IImmutableFunctionPoint>(copyFrom.IsStatusOf.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableFunctionPoint())).ToList());
            var immutableMeasuresEquipmentQualityKind = new ReadOnlyCollection<IImmutableEquipmentQualityKind>(copyFrom.MeasuresEquipmentQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableEquipmentQualityKind())).ToList());
            var immutableObservesPhenomenonQualityKind = new ReadOnlyCollection<IImmutablePhenomenonQualityKind>(copyFrom.ObservesPhenomenonQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutablePhenomenonQualityKind())).ToList());
            var immutableOperatesForTrade = new ReadOnlyCollection<IImmutableTrade>(copyFrom.OperatesForTrade.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableTrade())).ToList());
            // Same null check as DatapointType, applied to the protocol link.
            var immutableOperatesOnProtocol = copyFrom.OperatesOnProtocol == null ? null : scope.CopyOrReturnExistingCopy(copyFrom.OperatesOnProtocol, () => copyFrom.OperatesOnProtocol.CopyToIImmutableProtocol());
            // All values are computed before any is stored, so nested copies that receive copyTo
            // from the scope see it with its properties still unset until this block runs.
            copyTo._additionalProperties = immutable__additionalProperties;
            copyTo._iri = immutable_iri;
            copyTo.Comment = immutableComment;
            copyTo.Description = immutableDescription;
            copyTo.GroupAddress = immutableGroupAddress;
            copyTo.Ipv6Multicast = immutableIpv6Multicast;
            copyTo.NonKNXmappingAddress = immutableNonKNXmappingAddress;
            copyTo.Readable = immutableReadable;
            copyTo.SecurityMode = immutableSecurityMode;
            copyTo.Title = immutableTitle;
            copyTo.Writable = immutableWritable;
            copyTo.ActsOnPhenomenonQualityKind = immutableActsOnPhenomenonQualityKind;
            copyTo.AdjustsEquipmentQualityKind = immutableAdjustsEquipmentQualityKind;
            copyTo.DatapointType = immutableDatapointType;
            copyTo.Groups = immutableGroups;
            copyTo.HasOperationKind = immutableHasOperationKind;
            copyTo.HasQualityKind = immutableHasQualityKind;
            copyTo.HasTagSet = immutableHasTagSet;
            copyTo.IsStatusOf = immutableIsStatusOf;
            copyTo.MeasuresEquipmentQualityKind = immutableMeasuresEquipmentQualityKind;
            copyTo.ObservesPhenomenonQualityKind = immutableObservesPhenomenonQualityKind;
            copyTo.OperatesForTrade = immutableOperatesForTrade;
            copyTo.OperatesOnProtocol = immutableOperatesOnProtocol;
            // Returned typed as the interface, although the object is always an
            // ImmutableFunctionPoint.
            return copyTo;
        }
        /// <summary>
        /// Delegates to MutableFunctionPoint.CopyFromIImmutableFunctionPoint, which mirrors
        /// CopyFromIMutableFunctionPoint in this class.
        /// </summary>
        public IMutableFunctionPoint CopyToIMutableFunctionPoint() {
            return MutableFunctionPoint.CopyFromIImmutableFunctionPoint(this);
        }
        /// <summary>
        /// This explicit implementation and the ones below satisfy the copy members of the wider
        /// interfaces by returning the function-point copy, so every path produces the same object
        /// type.
        /// </summary>
        IImmutableAspect IImmutableAspect.CopyToIImmutableAspect() {
            return CopyToIImmutableFunctionPoint();
        }
        IMutableAspect IImmutableAspect.CopyToIMutableAspect() {
            return this.CopyToIMutableFunctionPoint();
        }
        IImmutableThing IImmutableThing.CopyToIImmutableThing() {
            return CopyToIImmutableFunctionPoint();
        }
        IMutableThing IImmutableThing.CopyToIMutableThing() {
            return this.CopyToIMutableFunctionPoint();
        }
        /// <summary>
        /// Fully qualified with global:: because the Owl namespace's IImmutableThing has to be told
        /// apart from the IImmutableThing implemented just above.
        /// </summary>
        global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing() {
            return CopyToIImmutableFunctionPoint();
        }
        global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing() {
            return this.CopyToIMutableFunctionPoint();
        }
        /// <summary>
        /// The generic entity copy entry points map onto the same two copy methods.
        /// </summary>
        global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToImmutableEntity() {
            return CopyToIImmutableFunctionPoint();
        }
        global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToMutableEntity() {
            return CopyToIMutableFunctionPoint();
        }
        /// <summary>
        /// Builds an immutable copy from a mutable function point. It is the reverse path of the
        /// mutable class's copy method and uses the same register-then-copy order as
        /// CopyToIImmutableFunctionPoint.
        /// </summary>
        internal static IImmutableFunctionPoint CopyFromIMutableFunctionPoint(IMutableFunctionPoint copyFrom) {
            var copyTo = new ImmutableFunctionPoint();

            using var scope = CopyToEntityScope.GetOrCreateScope();
            scope.RegisterCopy(copyFrom, copyTo);
            // The List<T> constructor copies the source items into a new list, so the result no
            // longer depends on the mutable source; the constructor throws ArgumentNullException
            // if the source collection is null.
            var immutable__additionalProperties = new ReadOnlyCollection<(string parameterName, INode value)>(new List<(string parameterName, INode value)>(copyFrom._additionalProperties));
            var immutable_iri = copyFrom._iri;
            var immutableComment = new ReadOnlyCollection<string>(new List<string>(copyFrom.Comment));
            var immutableDescription = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Description));
            var immutableGroupAddress = copyFrom.GroupAddress;
            var immutableIpv6Multicast = copyFrom.Ipv6Multicast;
            var immutableNonKNXmappingAddress = new ReadOnlyCollection<long>(new List<long>(copyFrom.NonKNXmappingAddress));
            var immutableReadable = copyFrom.Readable;
            var immutableSecurityMode = copyFrom.SecurityMode;
            var immutableTitle = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Title));
            var immutableWritable = copyFrom.Writable;
            // An item from a mutable collection may be a mutable or an immutable entity. The
            // factory first tries the mutable cast and its copy; if that cast gives null, it casts
            // to the immutable interface and passes the result through
            // NullableHelper.InvalidOperationWhenNull before copying, so an item of neither type
            // reaches that helper as null.
            var immutableActsOnPhenomenonQualityKind = new ReadOnlyCollection<IImmutablePhenomenonQualityKind>(copyFrom.ActsOnPhenomenonQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as IMutablePhenomenonQualityKind)?.CopyToIImmutablePhenomenonQualityKind() ?? global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutablePhenomenonQualityKind).CopyToIImmutablePhenomenonQualityKind())).ToList());
            var immutableAdjustsEquipmentQualityKind = new ReadOnlyCollection<IImmutableEquipmentQualityKind>(copyFrom.AdjustsEquipmentQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as IMutableEquipmentQualityKind)?.CopyToIImmutableEquipmentQualityKind() ?? global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableEquipmentQualityKind).CopyToIImmutableEquipmentQualityKind())).ToList());
            // The same mutable-or-immutable cast is used for the single reference, after the null
            // check that keeps an absent DatapointType null.
            var immutableDatapointType = copyFrom.DatapointType == null ? null : scope.CopyOrReturnExistingCopy(copyFrom.DatapointType, () => (copyFrom.DatapointType as IMutableDatapointType)?.CopyToIImmutableDatapointType() ?? global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(copyFrom.DatapointType as IImmutableDatapointType).CopyToIImmutableDatapointType());
            var immutableGroups = new ReadOnlyCollection<IImmutablePoint>(copyFrom.Groups.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as IMutablePoint)?.CopyToIImmutablePoint() ?? global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutablePoint).CopyToIImmutablePoint())).ToList());
            var immutableHasOperationKind = new ReadOnlyCollection<IImmutableOperationKind>(copyFrom.HasOperationKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as IMutableOperationKind)?.CopyToIImmutableOperationKind() ?? global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableOperationKind).CopyToIImmutableOperationKind())).ToList());
            var immutableHasQualityKind = new ReadOnlyCollection<IImmutableQualityKind>(copyFrom.HasQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as IMutableQualityKind)?.CopyToIImmutableQualityKind() ?? global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableQualityKind).CopyToIImmutableQualityKind())).ToList());
            var immutableHasTagSet = new ReadOnlyCollection<Unions.IImmutableOperationKindOrIImmutableQualityKind>(copyFrom.HasTagSet.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as Unions.IMutableOperationKindOrIMutableQualityKind)?.CopyToIImmutableOperationKindOrIImmutableQualityKind() ?? global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as Unions.IImmutableOperationKindOrIImmutableQualityKind).CopyToIImmutableOperationKindOrIImmutableQualityKind())).ToList());
            // Linked function points may themselves be mutable or immutable; either branch ends in
            // CopyToIImmutableFunctionPoint within the shared scope.
            var immutableIsStatusOf = new ReadOnlyCollection<IImmutableFunctionPoint>(copyFrom.IsStatusOf.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as IMutableFunctionPoint)?.CopyToIImmutableFunctionPoint() ?? global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableFunctionPoint).CopyToIImmutableFunctionPoint())).ToList());
            var immutableMeasuresEquipmentQualityKind = new ReadOnlyCollection<IImmutableEquipmentQualityKind>(copyFrom.MeasuresEquipmentQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as IMutableEquipmentQualityKind)?.CopyToIImmutableEquipmentQualityKind() ?? global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableEquipmentQualityKind).CopyToIImmutableEquipmentQualityKind())).ToList());
            var immutableObservesPhenomenonQualityKind = new ReadOnlyCollection<IImmutablePhenomenonQualityKind>(copyFrom.ObservesPhenomenonQualityKind.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as IMutablePhenomenonQualityKind)?.CopyToIImmutablePhenomenonQualityKind() ?? global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutablePhenomenonQualityKind).CopyToIImmutablePhenomenonQualityKind())).ToList());
            var immutableOperatesForTrade = new ReadOnlyCollection<IImmutableTrade>(copyFrom.OperatesForTrade.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as IMutableTrade)?.CopyToIImmutableTrade() ?? global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableTrade).CopyToIImmutableTrade())).ToList());
            var immutableOperatesOnProtocol = copyFrom.OperatesOnProtocol == null ? null : scope.CopyOrReturnExistingCopy(copyFrom.OperatesOnProtocol, () => (copyFrom.OperatesOnProtocol as IMutableProtocol)?.CopyToIImmutableProtocol() ?? global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(copyFrom.OperatesOnProtocol as IImmutableProtocol).CopyToIImmutableProtocol());
            // As in the other copy method, fields are filled only after every linked entity has
            // been copied.
            copyTo._additionalProperties = immutable__additionalProperties;
            copyTo._iri = immutable_iri;
            copyTo.Comment = immutableComment;
            copyTo.Description = immutableDescription;
            copyTo.GroupAddress = immutableGroupAddress;
            copyTo.Ipv6Multicast = immutableIpv6Multicast;
            copyTo.NonKNXmappingAddress = immutableNonKNXmappingAddress;
            copyTo.Readable = immutableReadable;
            copyTo.SecurityMode = immutableSecurityMode;
            copyTo.Title = immutableTitle;
            copyTo.Writable = immutableWritable;
            copyTo.ActsOnPhenomenonQualityKind = immutableActsOnPhenomenonQualityKind;
            copyTo.AdjustsEquipmentQualityKind = immutableAdjustsEquipmentQualityKind;
            copyTo.DatapointType = immutableDatapointType;
            copyTo.Groups = immutableGroups;
            copyTo.HasOperationKind = immutableHasOperationKind;
            copyTo.HasQualityKind = immutableHasQualityKind;
            copyTo.HasTagSet = immutableHasTagSet;
            copyTo.IsStatusOf = immutableIsStatusOf;
            copyTo.MeasuresEquipmentQualityKind = immutableMeasuresEquipmentQualityKind;
            copyTo.ObservesPhenomenonQualityKind = immutableObservesPhenomenonQualityKind;
            copyTo.OperatesForTrade = immutableOperatesForTrade;
            copyTo.OperatesOnProtocol = immutableOperatesOnProtocol;
            return copyTo;
        }
        /// <summary>
        /// Sets every value in one call. The references passed in are stored as given, with no
        /// snapshot and no null checks, so a caller that later changes a collection it passed in
        /// will change what this instance returns.
        /// </summary>
        public ImmutableFunctionPoint(IReadOnlyCollection<(string parameterName, INode value)> additionalproperties, string iri, IReadOnlyCollection<string> comment, IReadOnlyCollection<ILanguageTaggedString> description, long groupAddress, string ipv6Multicast, IReadOnlyCollection<long> nonKNXmappingAddress, bool? readable, string securityMode, IReadOnlyCollection<ILanguageTaggedString> title, bool? writable, IReadOnlyCollection<IImmutablePhenomenonQualityKind> actsOnPhenomenonQualityKind, IReadOnlyCollection<IImmutableEquipmentQualityKind> adjustsEquipmentQualityKind, IImmutableDatapointType datapointType, IReadOnlyCollection<IImmutablePoint> groups, IReadOnlyCollection<IImmutableOperationKind> hasOperationKind, IReadOnlyCollection<IImmutableQualityKind> hasQualityKind, IReadOnlyCollection<Unions.IImmutableOperationKindOrIImmutableQualityKind> hasTagSet, IReadOnlyCollection<IImmutableFunctionPoint> isStatusOf, IReadOnlyCollection<IImmutableEquipmentQualityKind> measuresEquipmentQualityKind, IReadOnlyCollection<IImmutablePhenomenonQualityKind> observesPhenomenonQualityKind, IReadOnlyCollection<IImmutableTrade> operatesForTrade, IImmutableProtocol operatesOnProtocol) {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.comment = comment;
            this.description = description;
            this.groupAddress = groupAddress;
            this.ipv6Multicast = ipv6Multicast;
            this.nonKNXmappingAddress = nonKNXmappingAddress;
            this.readable = readable;
            this.securityMode = securityMode;
            this.title = title;
            this.writable = writable;
            this.actsOnPhenomenonQualityKind = actsOnPhenomenonQualityKind;
            this.adjustsEquipmentQualityKind = adjustsEquipmentQualityKind;
            this.datapointType = datapointType;
            this.groups = groups;
            this.hasOperationKind = hasOperationKind;
            this.hasQualityKind = hasQualityKind;
            this.hasTagSet = hasTagSet;
            this.isStatusOf = isStatusOf;
            this.measuresEquipmentQualityKind = measuresEquipmentQualityKind;
            this.observesPhenomenonQualityKind = observesPhenomenonQualityKind;
            this.operatesForTrade = operatesForTrade;
            this.operatesOnProtocol = operatesOnProtocol;
        }
        /// <summary>
        /// Used only by the copy methods, which fill the fields through the private setters after
        /// construction.
        /// </summary>
        private ImmutableFunctionPoint() { }
        #region ExplicitPropertyMembers

        /// <summary>
        /// Backing fields for the literal properties; the property getters decide whether a field
        /// is passed through KimBakeableHelper or returned as is.
        /// </summary>
        private IReadOnlyCollection<(string parameterName, INode value)> additionalproperties;

        private string iri;

        private IReadOnlyCollection<string> comment;

        private IReadOnlyCollection<ILanguageTaggedString> description;

        /// <summary>
        /// Nullable here while the GroupAddress property is a plain long; the getter's generic
        /// helper call bridges the two types.
        /// </summary>
        private Nullable<long> groupAddress;

        private string ipv6Multicast;

        private IReadOnlyCollection<long> nonKNXmappingAddress;

        /// <summary>
        /// Nullable&lt;bool&gt; is the same type as the bool? exposed by Readable, so the getter
        /// returns it unchanged; the same holds for writable below.
        /// </summary>
        private Nullable<bool> readable;

        private string securityMode;

        private IReadOnlyCollection<ILanguageTaggedString> title;

        private Nullable<bool> writable;

        #endregion ExplicitPropertyMembers

        #region PropertyMembers

        /// <summary>
        /// Backing fields for the entity links, always typed with the immutable interfaces; the
        /// covariant explicit interface members widen them on the way out.
        /// </summary>
        private IReadOnlyCollection<IImmutablePhenomenonQualityKind> actsOnPhenomenonQualityKind;

        private IReadOnlyCollection<IImmutableEquipmentQualityKind> adjustsEquipmentQualityKind;

        /// <summary>
        /// Single-valued link that stays null when absent; both copy methods check it for null
        /// before copying.
        /// </summary>
        private IImmutableDatapointType datapointType;

        private IReadOnlyCollection<IImmutablePoint> groups;

        private IReadOnlyCollection<IImmutableOperationKind> hasOperationKind;

        private IReadOnlyCollection<IImmutableQualityKind> hasQualityKind;

        private IReadOnlyCollection<Unions.IImmutableOperationKindOrIImmutableQualityKind> hasTagSet;

        /// <summary>
        /// Can refer to other ImmutableFunctionPoint instances, and through them possibly back to
        /// this one, which is why registration in the copy scope comes first.
        /// </summary>
        private IReadOnlyCollection<IImmutableFunctionPoint> isStatusOf;

        private IReadOnlyCollection<IImmutableEquipmentQualityKind> measuresEquipmentQualityKind;

        private IReadOnlyCollection<IImmutablePhenomenonQualityKind> observesPhenomenonQualityKind;

        private IReadOnlyCollection<IImmutableTrade> operatesForTrade;

        /// <summary>
        /// Single-valued protocol link that stays null when absent, checked for null in both copy
        /// methods like datapointType.
        /// </summary>
        private IImmutableProtocol operatesOnProtocol;

        #endregion PropertyMembers

    }
}
