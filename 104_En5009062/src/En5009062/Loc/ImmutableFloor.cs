/*
 * Holds one floor node of a linked-data model as a read-only object: literal values (an IRI,
 * comments, descriptions, titles, a number and a state), extra pairs of a string and a dotNetRDF
 * node, and typed collections of links to other entities such as equipment, rooms, buildings and
 * neighbouring floors. Values are set once, by the public constructor or by one of the two copy
 * routines. After that they are only read, because every setter is private. CopyToIImmutableFloor
 * and the static CopyFromIMutableFloor both build a blank instance and register it with a
 * CopyToEntityScope. They then pass every linked entity through that scope, and only after that do
 * they fill in the fields. Each explicit interface copy method declared here forwards to one of
 * the two floor-specific copies.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Vcard.Ns;
using VDS.RDF;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using En5009062.Core;
using En5009062.Tag;

namespace En5009062.Loc
{
    /// <summary>
    /// The class-level Iri names the RDF class, and each property below carries its own Iri naming
    /// the predicate it stands for. Literal properties also carry a LiteralType giving an XML
    /// Schema or RDF Schema datatype IRI. Links to other entities carry no LiteralType.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#Floor")]
    public class ImmutableFloor : UniqueKimInstance, IImmutableFloor
    {
        /// <summary>
        /// The backing fields are nullable because the private constructor leaves them unset until
        /// a copy routine assigns them. The public getters pass each field through
        /// NullableHelper.Required so callers see non-nullable types. Each field is written only
        /// through its property's private setter.
        /// </summary>
        private IReadOnlyCollection<(string, INode)>? additionalproperties;
        private string? iri;
        private IReadOnlyCollection<string>? comment;
        private IReadOnlyCollection<ILanguageTaggedString>? description;
        private IReadOnlyCollection<ILanguageTaggedString>? title;
        /// <summary>
        /// The link collections hold immutable interface types only. The explicit ILocation and
        /// IFloor members further down re-expose the same objects under the wider read interfaces.
        /// </summary>
        private IReadOnlyCollection<IImmutableEquipment>? containsEquipment;
        private IReadOnlyCollection<IImmutableAddress>? hasAddress;
        private IReadOnlyCollection<IImmutableLocation>? hasAdjacentLocation;
        private IReadOnlyCollection<IImmutableApplicationFunction>? hasApplicationFunction;
        private IReadOnlyCollection<IImmutableBuilding>? hasBuilding;
        private IReadOnlyCollection<IImmutableFloor>? hasFloor;
        private IReadOnlyCollection<IImmutableLocation>? hasLocation;
        private IReadOnlyCollection<IImmutableLocationUsage>? hasLocationUsage;
        /// <summary>
        /// Lower and upper floor links hold other floors, so copying them recurses into the floor
        /// copy routines of those floors.
        /// </summary>
        private IReadOnlyCollection<IImmutableFloor>? hasLowerFloor;
        private IReadOnlyCollection<IImmutableOutside>? hasOutside;
        private IReadOnlyCollection<IImmutableRoom>? hasRoom;
        private IReadOnlyCollection<IImmutableRoomSegment>? hasRoomSegment;
        private IReadOnlyCollection<IImmutableSiteSegment>? hasSiteSegment;
        private IReadOnlyCollection<IImmutableSpace>? hasSpace;
        private IReadOnlyCollection<IImmutableFloor>? hasUpperFloor;

        /// <summary>
        /// The arguments are stored as given. Collections are kept by reference rather than copied,
        /// and nothing is checked for null at run time. If a caller passes a List&lt;T&gt; and
        /// later changes it, this instance shows the change. Number and State sit between
        /// Description and Title, matching the property order.
        /// </summary>
        public ImmutableFloor(
            IReadOnlyCollection<(string, INode)> additionalproperties,
            string iri,
            IReadOnlyCollection<string> comment,
            IReadOnlyCollection<ILanguageTaggedString> description,
            string number,
            string state,
            IReadOnlyCollection<ILanguageTaggedString> title,
            IReadOnlyCollection<IImmutableEquipment> containsEquipment,
            IReadOnlyCollection<IImmutableAddress> hasAddress,
            IReadOnlyCollection<IImmutableLocation> hasAdjacentLocation,
            IReadOnlyCollection<IImmutableApplicationFunction> hasApplicationFunction,
            IReadOnlyCollection<IImmutableBuilding> hasBuilding,
            IReadOnlyCollection<IImmutableFloor> hasFloor,
            IReadOnlyCollection<IImmutableLocation> hasLocation,
            IReadOnlyCollection<IImmutableLocationUsage> hasLocationUsage,
            IReadOnlyCollection<IImmutableFloor> hasLowerFloor,
            IReadOnlyCollection<IImmutableOutside> hasOutside,
            IReadOnlyCollection<IImmutableRoom> hasRoom,
            IReadOnlyCollection<IImmutableRoomSegment> hasRoomSegment,
            IReadOnlyCollection<IImmutableSiteSegment> hasSiteSegment,
            IReadOnlyCollection<IImmutableSpace> hasSpace,
            IReadOnlyCollection<IImmutableFloor> hasUpperFloor)
        {
            // Assignments go through the private setters, which write the nullable backing fields.
            // Number and State are auto-properties, so they have no field declared in this class.
            _additionalProperties = additionalproperties;
            _iri = iri;
            Comment = comment;
            Description = description;
            Number = number;
            State = state;
            Title = title;
            ContainsEquipment = containsEquipment;
            HasAddress = hasAddress;
            HasAdjacentLocation = hasAdjacentLocation;
            HasApplicationFunction = hasApplicationFunction;
            HasBuilding = hasBuilding;
            HasFloor = hasFloor;
            HasLocation = hasLocation;
            HasLocationUsage = hasLocationUsage;
            HasLowerFloor = hasLowerFloor;
            HasOutside = hasOutside;
            HasRoom = hasRoom;
            HasRoomSegment = hasRoomSegment;
            HasSiteSegment = hasSiteSegment;
            HasSpace = hasSpace;
            HasUpperFloor = hasUpperFloor;
        }

        /// <summary>
        /// Used by both copy routines below. They need an instance to register with the copy scope
        /// before any property value exists, so every field starts unset.
        /// </summary>
        private ImmutableFloor()
        {
        }

        [Iri("http://iot.cyteza.org/_additionalProperties")]
        [Order(126)]
        public IReadOnlyCollection<(string, INode)> _additionalProperties
        {
            // The pairs pair a string with a dotNetRDF INode and sit beside the typed properties.
            // The getter uses the same NullableHelper.Required pattern as _iri and every
            // collection property.
            get => NullableHelper.Required(additionalproperties, null, 130);
            private set => additionalproperties = value;
        }

        [Iri("http://iot.cyteza.org/_iri")]
        [Order(135)]
        public string _iri
        {
            // The IRI is a plain string. The copy routines share it with the source rather than
            // building a new one.
            get => NullableHelper.Required(iri, null, 139);
            private set => iri = value;
        }

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        [Order(144)]
        public IReadOnlyCollection<string> Comment
        {
            // Comments are plain strings. Description and Title instead hold ILanguageTaggedString
            // values, under Dublin Core predicate IRIs.
            get => NullableHelper.Required(comment, null, 149);
            private set => comment = value;
        }

        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        [Order(154)]
        public IReadOnlyCollection<ILanguageTaggedString> Description
        {
            get => NullableHelper.Required(description, null, 159);
            private set => description = value;
        }

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        [Order(164)]
        public string Number
        {
            // Number and State are plain auto-properties, so unlike the other properties their
            // getters do not go through NullableHelper.Required. On an instance made by the
            // private constructor they read as null until a copy routine assigns them.
            get;
            private set;
        }

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        [Order(174)]
        public string State
        {
            get;
            private set;
        }

        /// <summary>
        /// Title uses the same language-tagged element type as Description. Both copy routines
        /// build a fresh list for it while sharing the element objects.
        /// </summary>
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        [Order(184)]
        public IReadOnlyCollection<ILanguageTaggedString> Title
        {
            get => NullableHelper.Required(title, null, 189);
            private set => title = value;
        }

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
        [Order(194)]
        public IReadOnlyCollection<IImmutableEquipment> ContainsEquipment
        {
            get => NullableHelper.Required(containsEquipment, null, 198);
            private set => containsEquipment = value;
        }

        /// <summary>
        /// This explicit ILocation member returns the same collection object upcast.
        /// IReadOnlyCollection&lt;T&gt; is covariant in T, so no new list is built. The nullable
        /// return type still receives the non-null value from the Required getter.
        /// </summary>
        IReadOnlyCollection<IEquipment>? ILocation.ContainsEquipment => ContainsEquipment;

        /// <summary>
        /// The address link uses the vCard hasAddress predicate rather than one from the floor's
        /// own vocabulary.
        /// </summary>
        [Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
        [Order(206)]
        public IReadOnlyCollection<IImmutableAddress> HasAddress
        {
            get => NullableHelper.Required(hasAddress, null, 210);
            private set => hasAddress = value;
        }

        IReadOnlyCollection<IAddress>? ILocation.HasAddress => HasAddress;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
        [Order(218)]
        public IReadOnlyCollection<IImmutableLocation> HasAdjacentLocation
        {
            get => NullableHelper.Required(hasAdjacentLocation, null, 222);
            private set => hasAdjacentLocation = value;
        }

        IReadOnlyCollection<ILocation>? ILocation.HasAdjacentLocation => HasAdjacentLocation;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
        [Order(230)]
        public IReadOnlyCollection<IImmutableApplicationFunction> HasApplicationFunction
        {
            get => NullableHelper.Required(hasApplicationFunction, null, 234);
            private set => hasApplicationFunction = value;
        }

        IReadOnlyCollection<IApplicationFunction>? ILocation.HasApplicationFunction => HasApplicationFunction;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
        [Order(242)]
        public IReadOnlyCollection<IImmutableBuilding> HasBuilding
        {
            get => NullableHelper.Required(hasBuilding, null, 246);
            private set => hasBuilding = value;
        }

        IReadOnlyCollection<IBuilding>? ILocation.HasBuilding => HasBuilding;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
        [Order(254)]
        public IReadOnlyCollection<IImmutableFloor> HasFloor
        {
            get => NullableHelper.Required(hasFloor, null, 258);
            private set => hasFloor = value;
        }

        IReadOnlyCollection<IFloor>? ILocation.HasFloor => HasFloor;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
        [Order(266)]
        public IReadOnlyCollection<IImmutableLocation> HasLocation
        {
            get => NullableHelper.Required(hasLocation, null, 270);
            private set => hasLocation = value;
        }

        IReadOnlyCollection<ILocation>? ILocation.HasLocation => HasLocation;

        /// <summary>
        /// The location-usage predicate comes from the tag vocabulary rather than the loc
        /// vocabulary used by the other links.
        /// </summary>
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
        [Order(278)]
        public IReadOnlyCollection<IImmutableLocationUsage> HasLocationUsage
        {
            get => NullableHelper.Required(hasLocationUsage, null, 282);
            private set => hasLocationUsage = value;
        }

        IReadOnlyCollection<ILocationUsage>? ILocation.HasLocationUsage => HasLocationUsage;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLowerFloor")]
        [Order(290)]
        public IReadOnlyCollection<IImmutableFloor> HasLowerFloor
        {
            get => NullableHelper.Required(hasLowerFloor, null, 294);
            private set => hasLowerFloor = value;
        }

        /// <summary>
        /// Lower and upper floor links are re-exposed through IFloor, while every other link
        /// collection is re-exposed through ILocation.
        /// </summary>
        IReadOnlyCollection<IFloor>? IFloor.HasLowerFloor => HasLowerFloor;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
        [Order(302)]
        public IReadOnlyCollection<IImmutableOutside> HasOutside
        {
            get => NullableHelper.Required(hasOutside, null, 306);
            private set => hasOutside = value;
        }

        IReadOnlyCollection<IOutside>? ILocation.HasOutside => HasOutside;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
        [Order(314)]
        public IReadOnlyCollection<IImmutableRoom> HasRoom
        {
            get => NullableHelper.Required(hasRoom, null, 318);
            private set => hasRoom = value;
        }

        IReadOnlyCollection<IRoom>? ILocation.HasRoom => HasRoom;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
        [Order(326)]
        public IReadOnlyCollection<IImmutableRoomSegment> HasRoomSegment
        {
            get => NullableHelper.Required(hasRoomSegment, null, 330);
            private set => hasRoomSegment = value;
        }

        IReadOnlyCollection<IRoomSegment>? ILocation.HasRoomSegment => HasRoomSegment;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
        [Order(338)]
        public IReadOnlyCollection<IImmutableSiteSegment> HasSiteSegment
        {
            get => NullableHelper.Required(hasSiteSegment, null, 342);
            private set => hasSiteSegment = value;
        }

        IReadOnlyCollection<ISiteSegment>? ILocation.HasSiteSegment => HasSiteSegment;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
        [Order(350)]
        public IReadOnlyCollection<IImmutableSpace> HasSpace
        {
            get => NullableHelper.Required(hasSpace, null, 354);
            private set => hasSpace = value;
        }

        IReadOnlyCollection<ISpace>? ILocation.HasSpace => HasSpace;

        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasUpperFloor")]
        [Order(362)]
        public IReadOnlyCollection<IImmutableFloor> HasUpperFloor
        {
            get => NullableHelper.Required(hasUpperFloor, null, 366);
            private set => hasUpperFloor = value;
        }

        IReadOnlyCollection<IFloor>? IFloor.HasUpperFloor => HasUpperFloor;

        /// <summary>
        /// Builds a new immutable floor from this one. Literal collections are snapshotted, strings
        /// are shared, and every linked entity is copied through the shared CopyToEntityScope
        /// before any field of the result is set.
        /// </summary>
        public IImmutableFloor CopyToIImmutableFloor()
        {
            var copyFrom = this;
            // The result is created empty, before the scope is entered, so it can be registered as
            // this floor's copy before its contents exist.
            var res = new ImmutableFloor();
            // The scope is obtained rather than always created. The using block disposes it on
            // every exit, including an exception thrown by a nested copy. Nested floor copies
            // below call GetOrCreateScope again while this block is still open.
            using (var scope = CopyToEntityScope.GetOrCreateScope())
            {
                // Registration happens before any linked entity is copied, while every field of
                // res is still unset. Each factory below is handed to CopyOrReturnExistingCopy
                // only after this pair is registered, so a chain of links that leads back to this
                // floor meets a scope that already holds it.
                scope.RegisterCopy(copyFrom, res);
                // Here we make a lot of copies...
                var _additionalPropertiesCopiedValue = new ReadOnlyCollection<(string, INode)>(copyFrom._additionalProperties.ToList());
                // Strings are immutable, so the IRI, Number and State are shared with the source
                // rather than duplicated.
                var _iriCopiedValue = copyFrom._iri;
                var CommentCopiedValue = new ReadOnlyCollection<string>(copyFrom.Comment.ToList());
                var DescriptionCopiedValue = new ReadOnlyCollection<ILanguageTaggedString?>(copyFrom.Description.ToList());
                var NumberCopiedValue = copyFrom.Number;
                var StateCopiedValue = copyFrom.State;
                var TitleCopiedValue = new ReadOnlyCollection<ILanguageTaggedString?>(copyFrom.Title.ToList());
                // Each link goes to scope.CopyOrReturnExistingCopy with the source object and a
                // lambda that would call that entity's own immutable copy method. The lambda runs
                // only if the scope invokes it. ToList forces the lazy Select here, so every
                // nested copy happens while the scope is still open.
                var ContainsEquipmentCopiedValue = new ReadOnlyCollection<IImmutableEquipment?>(copyFrom.ContainsEquipment.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableEquipment())).ToList());
                var HasAddressCopiedValue = new ReadOnlyCollection<IImmutableAddress?>(copyFrom.HasAddress.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableAddress())).ToList());
                var HasAdjacentLocationCopiedValue = new ReadOnlyCollection<IImmutableLocation?>(copyFrom.HasAdjacentLocation.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableLocation())).ToList());
                var HasApplicationFunctionCopiedValue = new ReadOnlyCollection<IImmutableApplicationFunction?>(copyFrom.HasApplicationFunction.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableApplicationFunction())).ToList());
                var HasBuildingCopiedValue = new ReadOnlyCollection<IImmutableBuilding?>(copyFrom.HasBuilding.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableBuilding())).ToList());
                // Floor links recurse into CopyToIImmutableFloor on other floors. Each of those
                // registers its own result in the same open scope before walking its own links.
                var HasFloorCopiedValue = new ReadOnlyCollection<IImmutableFloor?>(copyFrom.HasFloor.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableFloor())).ToList());
                var HasLocationCopiedValue = new ReadOnlyCollection<IImmutableLocation?>(copyFrom.HasLocation.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableLocation())).ToList());
                var HasLocationUsageCopiedValue = new ReadOnlyCollection<IImmutableLocationUsage?>(copyFrom.HasLocationUsage.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableLocationUsage())).ToList());
                // A floor reachable through several collections, such as both HasFloor and
                // HasLowerFloor, is passed to the scope once per occurrence.
                var HasLowerFloorCopiedValue = new ReadOnlyCollection<IImmutableFloor?>(copyFrom.HasLowerFloor.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableFloor())).ToList());
                var HasOutsideCopiedValue = new ReadOnlyCollection<IImmutableOutside?>(copyFrom.HasOutside.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableOutside())).ToList());
                var HasRoomCopiedValue = new ReadOnlyCollection<IImmutableRoom?>(copyFrom.HasRoom.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableRoom())).ToList());
                var HasRoomSegmentCopiedValue = new ReadOnlyCollection<IImmutableRoomSegment?>(copyFrom.HasRoomSegment.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableRoomSegment())).ToList());
                var HasSiteSegmentCopiedValue = new ReadOnlyCollection<IImmutableSiteSegment?>(copyFrom.HasSiteSegment.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableSiteSegment())).ToList());
                var HasSpaceCopiedValue = new ReadOnlyCollection<IImmutableSpace?>(copyFrom.HasSpace.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableSpace())).ToList());
                var HasUpperFloorCopiedValue = new ReadOnlyCollection<IImmutableFloor?>(copyFrom.HasUpperFloor.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableFloor())).ToList());


                // Every value is computed before any is assigned. If a nested copy throws, res is
                // left with no fields set, and it is never returned.
                res._additionalProperties = _additionalPropertiesCopiedValue;
                res._iri = _iriCopiedValue;
                res.Comment = CommentCopiedValue;
                res.Description = DescriptionCopiedValue;
                res.Number = NumberCopiedValue;
                res.State = StateCopiedValue;
                res.Title = TitleCopiedValue;
                res.ContainsEquipment = ContainsEquipmentCopiedValue;
                res.HasAddress = HasAddressCopiedValue;
                res.HasAdjacentLocation = HasAdjacentLocationCopiedValue;
                res.HasApplicationFunction = HasApplicationFunctionCopiedValue;
                res.HasBuilding = HasBuildingCopiedValue;
                res.HasFloor = HasFloorCopiedValue;
                res.HasLocation = HasLocationCopiedValue;
                res.HasLocationUsage = HasLocationUsageCopiedValue;
                res.HasLowerFloor = HasLowerFloorCopiedValue;
                res.HasOutside = HasOutsideCopiedValue;
                res.HasRoom = HasRoomCopiedValue;
                res.HasRoomSegment = HasRoomSegmentCopiedValue;
                res.HasSiteSegment = HasSiteSegmentCopiedValue;
                res.HasSpace = HasSpaceCopiedValue;
                res.HasUpperFloor = HasUpperFloorCopiedValue;

                // Returning inside the using block disposes the scope after the return value has
                // been computed.
                return res;
            }
        }

        /// <summary>
        /// The mutable copy is delegated to MutableFloor.CopyFromIImmutableFloor, the counterpart
        /// of the static CopyFromIMutableFloor below.
        /// </summary>
        public IMutableFloor CopyToIMutableFloor() => 
            MutableFloor.CopyFromIImmutableFloor(this);

        /// <summary>
        /// This unqualified IImmutableLocation and the En5009062.Core one below are distinct
        /// interfaces, since two explicit implementations of one member would not compile. Both
        /// forward to the floor copy, so a caller holding either interface still gets a floor.
        /// </summary>
        IImmutableLocation IImmutableLocation.CopyToIImmutableLocation() => CopyToIImmutableFloor();

        IMutableLocation IImmutableLocation.CopyToIMutableLocation() => CopyToIMutableFloor();

        /// <summary>
        /// This is the Core location interface pair. Like the unqualified pair above, it returns
        /// floor copies typed down to Core location interfaces.
        /// </summary>
        En5009062.Core.IImmutableLocation En5009062.Core.IImmutableLocation.CopyToIImmutableLocation() => CopyToIImmutableFloor();

        En5009062.Core.IMutableLocation En5009062.Core.IImmutableLocation.CopyToIMutableLocation() => CopyToIMutableFloor();

        /// <summary>
        /// The Core and Owl IImmutableThing interfaces are likewise separate. Both pairs forward to
        /// the same two floor copy methods.
        /// </summary>
        En5009062.Core.IImmutableThing En5009062.Core.IImmutableThing.CopyToIImmutableThing() => CopyToIImmutableFloor();

        En5009062.Core.IMutableThing En5009062.Core.IImmutableThing.CopyToIMutableThing() => CopyToIMutableFloor();

        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing() => CopyToIImmutableFloor();
        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing() => CopyToIMutableFloor();

        /// <summary>
        /// The generic entity copy methods also forward here. Any caller holding this object
        /// through an ICodeGeneratedImmutableEntity gets a floor copy.
        /// </summary>
        ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity() => CopyToIImmutableFloor();

        ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity() => CopyToIMutableFloor();

        /// <summary>
        /// Builds an immutable floor from a mutable one, following the same register-first,
        /// assign-last order as CopyToIImmutableFloor. Unlike that method, each linked entity may
        /// be either mutable or immutable, so every link is dispatched per element.
        /// </summary>
        internal static IImmutableFloor CopyFromIMutableFloor(IMutableFloor copyFrom)
        {
            var res = new ImmutableFloor();
            // As in the instance copy, the scope is shared with any copy already in progress. It
            // is disposed on any exit from the block.
            using (var scope = CopyToEntityScope.GetOrCreateScope())
            {
                // The mutable source is registered before any link is copied, with res still
                // empty. Links back to the source therefore meet a scope that already holds this
                // pair.
                scope.RegisterCopy(copyFrom, res);
                // Here we make a lot of copies...
                var _additionalPropertiesCopiedValue = new ReadOnlyCollection<(string, INode)>(new List<(string, INode)>(copyFrom._additionalProperties));
                var _iriCopiedValue = copyFrom._iri;
                var CommentCopiedValue = new ReadOnlyCollection<string>(new List<string>(copyFrom.Comment));
                var DescriptionCopiedValue = new ReadOnlyCollection<ILanguageTaggedString?>(new List<ILanguageTaggedString?>(copyFrom.Description));
                var NumberCopiedValue = copyFrom.Number;
                var StateCopiedValue = copyFrom.State;
                var TitleCopiedValue = new ReadOnlyCollection<ILanguageTaggedString?>(new List<ILanguageTaggedString?>(copyFrom.Title));
                // Each element is first tested as mutable; if so, its own
                // CopyToIImmutableEquipment method group becomes the factory. Otherwise it is cast
                // to the immutable interface and checked by
                // NullableHelper.InvalidOperationWhenNull before its copy method is taken. The
                // explicit type arguments make both branches call the same generic overload, with
                // the source typed as the common base interface.
                var ContainsEquipmentCopiedValue = new ReadOnlyCollection<IImmutableEquipment>(copyFrom.ContainsEquipment.Select(propertyToCopy => { var asMut = propertyToCopy as IMutableEquipment; if (asMut == null) { return scope.CopyOrReturnExistingCopy<IEquipment, IImmutableEquipment>(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableEquipment, null, 598).CopyToIImmutableEquipment); } return scope.CopyOrReturnExistingCopy<IEquipment, IImmutableEquipment>(propertyToCopy, asMut.CopyToIImmutableEquipment); }).ToList());
                var HasAddressCopiedValue = new ReadOnlyCollection<IImmutableAddress>(copyFrom.HasAddress.Select(propertyToCopy => { var asMut = propertyToCopy as IMutableAddress; if (asMut == null) { return scope.CopyOrReturnExistingCopy<IAddress, IImmutableAddress>(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableAddress, null, 606).CopyToIImmutableAddress); } return scope.CopyOrReturnExistingCopy<IAddress, IImmutableAddress>(propertyToCopy, asMut.CopyToIImmutableAddress); }).ToList());
                // The method groups bind their target object when the delegate is created, before
                // CopyOrReturnExistingCopy runs. The copy method itself runs only when the scope
                // invokes it.
                var HasAdjacentLocationCopiedValue = new ReadOnlyCollection<IImmutableLocation>(copyFrom.HasAdjacentLocation.Select(propertyToCopy => { var asMut = propertyToCopy as IMutableLocation; if (asMut == null) { return scope.CopyOrReturnExistingCopy<ILocation, IImmutableLocation>(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableLocation, null, 614).CopyToIImmutableLocation); } return scope.CopyOrReturnExistingCopy<ILocation, IImmutableLocation>(propertyToCopy, asMut.CopyToIImmutableLocation); }).ToList());
                var HasApplicationFunctionCopiedValue = new ReadOnlyCollection<IImmutableApplicationFunction>(copyFrom.HasApplicationFunction.Select(propertyToCopy => { var asMut = propertyToCopy as IMutableApplicationFunction; if (asMut == null) { return scope.CopyOrReturnExistingCopy<IApplicationFunction, IImmutableApplicationFunction>(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableApplicationFunction, null, 622).CopyToIImmutableApplicationFunction); } return scope.CopyOrReturnExistingCopy<IApplicationFunction, IImmutableApplicationFunction>(propertyToCopy, asMut.CopyToIImmutableApplicationFunction); }).ToList());
                var HasBuildingCopiedValue = new ReadOnlyCollection<IImmutableBuilding>(copyFrom.HasBuilding.Select(propertyToCopy => { var asMut = propertyToCopy as IMutableBuilding; if (asMut == null) { return scope.CopyOrReturnExistingCopy<IBuilding, IImmutableBuilding>(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableBuilding, null, 630).CopyToIImmutableBuilding); } return scope.CopyOrReturnExistingCopy<IBuilding, IImmutableBuilding>(propertyToCopy, asMut.CopyToIImmutableBuilding); }).ToList());
                // For floor links, the immutable branch reaches the instance CopyToIImmutableFloor
                // above. The mutable branch reaches the mutable floor's own copy method. Both run
                // under the scope opened here.
                var HasFloorCopiedValue = new ReadOnlyCollection<IImmutableFloor>(copyFrom.HasFloor.Select(propertyToCopy => { var asMut = propertyToCopy as IMutableFloor; if (asMut == null) { return scope.CopyOrReturnExistingCopy<IFloor, IImmutableFloor>(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableFloor, null, 638).CopyToIImmutableFloor); } return scope.CopyOrReturnExistingCopy<IFloor, IImmutableFloor>(propertyToCopy, asMut.CopyToIImmutableFloor); }).ToList());
                var HasLocationCopiedValue = new ReadOnlyCollection<IImmutableLocation>(copyFrom.HasLocation.Select(propertyToCopy => { var asMut = propertyToCopy as IMutableLocation; if (asMut == null) { return scope.CopyOrReturnExistingCopy<ILocation, IImmutableLocation>(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableLocation, null, 646).CopyToIImmutableLocation); } return scope.CopyOrReturnExistingCopy<ILocation, IImmutableLocation>(propertyToCopy, asMut.CopyToIImmutableLocation); }).ToList());
                var HasLocationUsageCopiedValue = new ReadOnlyCollection<IImmutableLocationUsage>(copyFrom.HasLocationUsage.Select(propertyToCopy => { var asMut = propertyToCopy as IMutableLocationUsage; if (asMut == null) { return scope.CopyOrReturnExistingCopy<ILocationUsage, IImmutableLocationUsage>(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableLocationUsage, null, 654).CopyToIImmutableLocationUsage); } return scope.CopyOrReturnExistingCopy<ILocationUsage, IImmutableLocationUsage>(propertyToCopy, asMut.CopyToIImmutableLocationUsage); }).ToList());
                // Lower and upper floor links use the same per-element dispatch. A chain of floors
                // is walked one floor at a time, each registering itself before its neighbours.
                var HasLowerFloorCopiedValue = new ReadOnlyCollection<IImmutableFloor>(copyFrom.HasLowerFloor.Select(propertyToCopy => { var asMut = propertyToCopy as IMutableFloor; if (asMut == null) { return scope.CopyOrReturnExistingCopy<IFloor, IImmutableFloor>(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableFloor, null, 662).CopyToIImmutableFloor); } return scope.CopyOrReturnExistingCopy<IFloor, IImmutableFloor>(propertyToCopy, asMut.CopyToIImmutableFloor); }).ToList());
                var HasOutsideCopiedValue = new ReadOnlyCollection<IImmutableOutside>(copyFrom.HasOutside.Select(propertyToCopy => { var asMut = propertyToCopy as IMutableOutside; if (asMut == null) { return scope.CopyOrReturnExistingCopy<IOutside, IImmutableOutside>(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableOutside, null, 670).CopyToIImmutableOutside); } return scope.CopyOrReturnExistingCopy<IOutside, IImmutableOutside>(propertyToCopy, asMut.CopyToIImmutableOutside); }).ToList());
                var HasRoomCopiedValue = new ReadOnlyCollection<IImmutableRoom>(copyFrom.HasRoom.Select(propertyToCopy => { var asMut = propertyToCopy as IMutableRoom; if (asMut == null) { return scope.CopyOrReturnExistingCopy<IRoom, IImmutableRoom>(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableRoom, null, 678).CopyToIImmutableRoom); } return scope.CopyOrReturnExistingCopy<IRoom, IImmutableRoom>(propertyToCopy, asMut.CopyToIImmutableRoom); }).ToList());
                var HasRoomSegmentCopiedValue = new ReadOnlyCollection<IImmutableRoomSegment>(copyFrom.HasRoomSegment.Select(propertyToCopy => { var asMut = propertyToCopy as IMutableRoomSegment; if (asMut == null) { return scope.CopyOrReturnExistingCopy<IRoomSegment, IImmutableRoomSegment>(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableRoomSegment, null, 686).CopyToIImmutableRoomSegment); } return scope.CopyOrReturnExistingCopy<IRoomSegment, IImmutableRoomSegment>(propertyToCopy, asMut.CopyToIImmutableRoomSegment); }).ToList());
                var HasSiteSegmentCopiedValue = new ReadOnlyCollection<IImmutableSiteSegment>(copyFrom.HasSiteSegment.Select(propertyToCopy => { var asMut = propertyToCopy as IMutableSiteSegment; if (asMut == null) { return scope.CopyOrReturnExistingCopy<ISiteSegment, IImmutableSiteSegment>(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableSiteSegment, null, 694).CopyToIImmutableSiteSegment); } return scope.CopyOrReturnExistingCopy<ISiteSegment, IImmutableSiteSegment>(propertyToCopy, asMut.CopyToIImmutableSiteSegment); }).ToList());
                // ToList forces each Select while the scope is open. Every nested copy therefore
                // finishes before the scope is disposed.
                var HasSpaceCopiedValue = new ReadOnlyCollection<IImmutableSpace>(copyFrom.HasSpace.Select(propertyToCopy => { var asMut = propertyToCopy as IMutableSpace; if (asMut == null) { return scope.CopyOrReturnExistingCopy<ISpace, IImmutableSpace>(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableSpace, null, 702).CopyToIImmutableSpace); } return scope.CopyOrReturnExistingCopy<ISpace, IImmutableSpace>(propertyToCopy, asMut.CopyToIImmutableSpace); }).ToList());
                var HasUpperFloorCopiedValue = new ReadOnlyCollection<IImmutableFloor>(copyFrom.HasUpperFloor.Select(propertyToCopy => { var asMut = propertyToCopy as IMutableFloor; if (asMut == null) { return scope.CopyOrReturnExistingCopy<IFloor, IImmutableFloor>(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as IImmutableFloor, null, 710).CopyToIImmutableFloor); } return scope.CopyOrReturnExistingCopy<IFloor, IImmutableFloor>(propertyToCopy, asMut.CopyToIImmutableFloor); }).ToList());


                // Fields are assigned only after every linked copy has returned. A failure in any
                // nested copy leaves res unpopulated and unreturned.
                res._additionalProperties = _additionalPropertiesCopiedValue;
                res._iri = _iriCopiedValue;
                res.Comment = CommentCopiedValue;
                res.Description = DescriptionCopiedValue;
                res.Number = NumberCopiedValue;
                res.State = StateCopiedValue;
                res.Title = TitleCopiedValue;
                res.ContainsEquipment = ContainsEquipmentCopiedValue;
                res.HasAddress = HasAddressCopiedValue;
                res.HasAdjacentLocation = HasAdjacentLocationCopiedValue;
                res.HasApplicationFunction = HasApplicationFunctionCopiedValue;
                res.HasBuilding = HasBuildingCopiedValue;
                res.HasFloor = HasFloorCopiedValue;
                res.HasLocation = HasLocationCopiedValue;
                res.HasLocationUsage = HasLocationUsageCopiedValue;
                res.HasLowerFloor = HasLowerFloorCopiedValue;
                res.HasOutside = HasOutsideCopiedValue;
                res.HasRoom = HasRoomCopiedValue;
                res.HasRoomSegment = HasRoomSegmentCopiedValue;
                res.HasSiteSegment = HasSiteSegmentCopiedValue;
                res.HasSpace = HasSpaceCopiedValue;
                res.HasUpperFloor = HasUpperFloorCopiedValue;

                // The return inside the using block disposes the scope after res has been fully
                // assigned.
                return res;
            }
        }
    }
}
