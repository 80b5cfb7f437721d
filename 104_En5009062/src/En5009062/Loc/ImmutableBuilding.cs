/*
 * Represents one building entity whose values are set once, either by the public constructor or
 * inside its own copy methods, and exposed as read-only collections tagged with RDF property IRIs.
 * Most getters pass their field through NullableHelper.Required, while Number and State are
 * returned as stored. CopyToIImmutableBuilding rebuilds the building inside a CopyToEntityScope:
 * it registers itself first, then copies each linked entity through the scope.
 * CopyFromIMutableBuilding does the same starting from a mutable building, choosing for each
 * element between its mutable and its immutable copy method. The explicit interface members route
 * every inherited view and copy request to these two typed paths.
 */
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using System.Collections.Generic;
using System.Linq;
using VDS.RDF;
using static Cyteza.Kim.Common.NullableHelper;

namespace En5009062.Loc
{
    /// <summary>
    /// Every property has only a private setter, so outside code cannot replace a stored reference
    /// after construction. Apart from the constructor, the only writes happen in the two copy
    /// methods below, and only on an instance they have just created.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#Building")]
    public class ImmutableBuilding : UniqueKimInstance, IImmutableBuilding
    {
        /// <summary>
        /// Takes one argument per stored property, in the same order as the fields, and keeps each
        /// as given. None is checked here, so a null collection is stored as null and is first
        /// examined when its getter passes it to NullableHelper.Required.
        /// </summary>
        public ImmutableBuilding(
              IReadOnlyCollection<(string, INode)> additionalproperties,
              string iri,
              IReadOnlyCollection<string> comment,
              IReadOnlyCollection<ILanguageTaggedString> description,
              string number,
              string state,
              IReadOnlyCollection<ILanguageTaggedString> title,
              IReadOnlyCollection<En5009062.Core.IImmutableEquipment> containsEquipment,
              IReadOnlyCollection<Vcard.Ns.IImmutableAddress> hasAddress,
              IReadOnlyCollection<IImmutableLocation> hasAdjacentLocation,
              IReadOnlyCollection<En5009062.Core.IImmutableApplicationFunction> hasApplicationFunction,
              IReadOnlyCollection<IImmutableBuilding> hasBuilding,
              IReadOnlyCollection<IImmutableFloor> hasFloor,
              IReadOnlyCollection<IImmutableLocation> hasLocation,
              IReadOnlyCollection<En5009062.Tag.IImmutableLocationUsage> hasLocationUsage,
              IReadOnlyCollection<IImmutableOutside> hasOutside,
              IReadOnlyCollection<IImmutableRoom> hasRoom,
              IReadOnlyCollection<IImmutableRoomSegment> hasRoomSegment,
              IReadOnlyCollection<IImmutableSiteSegment> hasSiteSegment,
              IReadOnlyCollection<IImmutableSpace> hasSpace)
        {
            // The collections are kept by reference, not copied. If a caller passes a list it
            // later changes, the getters show those changes. The copy methods instead assign lists
            // they have just built and never hand out.
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.comment = comment;
            this.description = description;
            this.number = number;
            this.state = state;
            this.title = title;
            this.containsEquipment = containsEquipment;
            this.hasAddress = hasAddress;
            this.hasAdjacentLocation = hasAdjacentLocation;
            this.hasApplicationFunction = hasApplicationFunction;
            this.hasBuilding = hasBuilding;
            this.hasFloor = hasFloor;
            this.hasLocation = hasLocation;
            this.hasLocationUsage = hasLocationUsage;
            this.hasOutside = hasOutside;
            this.hasRoom = hasRoom;
            this.hasRoomSegment = hasRoomSegment;
            this.hasSiteSegment = hasSiteSegment;
            this.hasSpace = hasSpace;
        }

        /// <summary>
        /// Leaves every field at null so the copy methods can create the target first and register
        /// it in the copy scope. They fill it through the private setters only after the linked
        /// entities have been copied.
        /// </summary>
        private ImmutableBuilding()
        {
        }

        /// <summary>
        /// Backing fields hold whatever the constructor or a copy method assigned. Apart from
        /// number and state, each is read only through a getter that applies
        /// NullableHelper.Required.
        /// </summary>
        private IReadOnlyCollection<(string, INode)> additionalproperties;
        private string iri;
        private IReadOnlyCollection<string> comment;
        private IReadOnlyCollection<ILanguageTaggedString> description;
        /// <summary>
        /// number and state are plain strings. Unlike every other field, they are returned without
        /// NullableHelper.Required, so a null stored here reaches callers as null.
        /// </summary>
        private string number;
        private string state;
        private IReadOnlyCollection<ILanguageTaggedString> title;
        private IReadOnlyCollection<En5009062.Core.IImmutableEquipment> containsEquipment;
        private IReadOnlyCollection<Vcard.Ns.IImmutableAddress> hasAddress;
        private IReadOnlyCollection<IImmutableLocation> hasAdjacentLocation;
        private IReadOnlyCollection<En5009062.Core.IImmutableApplicationFunction> hasApplicationFunction;
        private IReadOnlyCollection<IImmutableBuilding> hasBuilding;
        private IReadOnlyCollection<IImmutableFloor> hasFloor;
        private IReadOnlyCollection<IImmutableLocation> hasLocation;
        private IReadOnlyCollection<En5009062.Tag.IImmutableLocationUsage> hasLocationUsage;
        private IReadOnlyCollection<IImmutableOutside> hasOutside;
        private IReadOnlyCollection<IImmutableRoom> hasRoom;
        private IReadOnlyCollection<IImmutableRoomSegment> hasRoomSegment;
        private IReadOnlyCollection<IImmutableSiteSegment> hasSiteSegment;
        private IReadOnlyCollection<IImmutableSpace> hasSpace;

        /// <summary>
        /// field wrapping property for <see cref="_additionalProperties"/>
        /// </summary> 
        [Order(118)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, INode)> _additionalProperties
        {
            // Each collection getter hands its field to NullableHelper.Required instead of
            // returning it directly. A building constructed with a null collection is therefore
            // dealt with by that helper at read time, not at construction.
            get => NullableHelper.Required<IReadOnlyCollection<(string, INode)>>(this.additionalproperties);
            private set { this.additionalproperties = value; }
        }

        /// <summary>
        /// field wrapping property for <see cref="_iri"/>
        /// </summary> 
        [Order(127)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            // _iri gets the same Required wrapping as the collections, which Number and State do
            // not get, even though all three are strings.
            get => NullableHelper.Required<string>(this.iri);
            private set { this.iri = value; }
        }

        /// <summary>
        /// field wrapping property for <see cref="Comment"/>
        /// </summary> 
        [Order(136)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public IReadOnlyCollection<string> Comment
        {
            get => NullableHelper.Required<IReadOnlyCollection<string>>(this.comment);
            private set { this.comment = value; }
        }

        /// <summary>
        /// field wrapping property for <see cref="Description"/>
        /// </summary> 
        [Order(146)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Description
        {
            get => NullableHelper.Required<IReadOnlyCollection<ILanguageTaggedString>>(this.description);
            private set { this.description = value; }
        }

        /// <summary>
        /// field wrapping property for <see cref="Number"/>
        /// </summary> 
        [Order(156)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string Number
        {
            // Returned as stored, with no Required wrapping. Both copy methods pass this value
            // straight through, so a null Number stays null in every copy.
            get => this.number;
            private set { this.number = value; }
        }

        /// <summary>
        /// field wrapping property for <see cref="State"/>
        /// </summary> 
        [Order(166)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string State
        {
            // Handled like Number: no Required wrapping, and copied as is by both copy methods.
            get => this.state;
            private set { this.state = value; }
        }

        /// <summary>
        /// field wrapping property for <see cref="Title"/>
        /// </summary> 
        [Order(176)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Title
        {
            get => NullableHelper.Required<IReadOnlyCollection<ILanguageTaggedString>>(this.title);
            private set { this.title = value; }
        }

        /// <summary>
        /// field wrapping property for <see cref="ContainsEquipment"/>
        /// </summary> 
        [Order(186)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
        public IReadOnlyCollection<En5009062.Core.IImmutableEquipment> ContainsEquipment
        {
            get => NullableHelper.Required<IReadOnlyCollection<En5009062.Core.IImmutableEquipment>>(this.containsEquipment);
            private set { this.containsEquipment = value; }
        }
        /// <summary>
        /// This explicit ILocation member returns the same collection. IReadOnlyCollection&lt;T&gt;
        /// is covariant, so the list of immutable equipment is exposed under the wider element type
        /// with no new list built.
        /// </summary>
        IReadOnlyCollection<En5009062.Core.IEquipment> ILocation.ContainsEquipment => ContainsEquipment;

        /// <summary>
        /// field wrapping property for <see cref="HasAddress"/>
        /// </summary> 
        [Order(198)]
        [Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
        public IReadOnlyCollection<Vcard.Ns.IImmutableAddress> HasAddress
        {
            get => NullableHelper.Required<IReadOnlyCollection<Vcard.Ns.IImmutableAddress>>(this.hasAddress);
            private set { this.hasAddress = value; }
        }
        /// <summary>
        /// This uses the same covariant pass-through as ContainsEquipment, here widening immutable
        /// vCard addresses to the address type ILocation declares.
        /// </summary>
        IReadOnlyCollection<Vcard.Ns.IAddress> ILocation.HasAddress => HasAddress;

        /// <summary>
        /// field wrapping property for <see cref="HasAdjacentLocation"/>
        /// </summary> 
        [Order(210)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
        public IReadOnlyCollection<IImmutableLocation> HasAdjacentLocation
        {
            get => NullableHelper.Required<IReadOnlyCollection<IImmutableLocation>>(this.hasAdjacentLocation);
            private set { this.hasAdjacentLocation = value; }
        }
        /// <summary>
        /// Both this member and ILocation.HasLocation hand out collections of the Loc
        /// IImmutableLocation, widened to ILocation by covariance.
        /// </summary>
        IReadOnlyCollection<ILocation> ILocation.HasAdjacentLocation => HasAdjacentLocation;

        /// <summary>
        /// field wrapping property for <see cref="HasApplicationFunction"/>
        /// </summary> 
        [Order(222)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
        public IReadOnlyCollection<En5009062.Core.IImmutableApplicationFunction> HasApplicationFunction
        {
            get => NullableHelper.Required<IReadOnlyCollection<En5009062.Core.IImmutableApplicationFunction>>(this.hasApplicationFunction);
            private set { this.hasApplicationFunction = value; }
        }
        IReadOnlyCollection<En5009062.Core.IApplicationFunction> ILocation.HasApplicationFunction => HasApplicationFunction;

        /// <summary>
        /// field wrapping property for <see cref="HasBuilding"/>
        /// </summary> 
        [Order(234)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
        public IReadOnlyCollection<IImmutableBuilding> HasBuilding
        {
            get => NullableHelper.Required<IReadOnlyCollection<IImmutableBuilding>>(this.hasBuilding);
            private set { this.hasBuilding = value; }
        }
        /// <summary>
        /// HasBuilding holds IImmutableBuilding, so a building can list further buildings.
        /// ILocation callers see them through the wider IBuilding element type.
        /// </summary>
        IReadOnlyCollection<IBuilding> ILocation.HasBuilding => HasBuilding;

        /// <summary>
        /// field wrapping property for <see cref="HasFloor"/>
        /// </summary> 
        [Order(246)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
        public IReadOnlyCollection<IImmutableFloor> HasFloor
        {
            get => NullableHelper.Required<IReadOnlyCollection<IImmutableFloor>>(this.hasFloor);
            private set { this.hasFloor = value; }
        }
        IReadOnlyCollection<IFloor> ILocation.HasFloor => HasFloor;

        /// <summary>
        /// field wrapping property for <see cref="HasLocation"/>
        /// </summary> 
        [Order(258)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
        public IReadOnlyCollection<IImmutableLocation> HasLocation
        {
            get => NullableHelper.Required<IReadOnlyCollection<IImmutableLocation>>(this.hasLocation);
            private set { this.hasLocation = value; }
        }
        /// <summary>
        /// HasLocation and HasAdjacentLocation share the element type IImmutableLocation, so one
        /// location object can appear in both. Both copy methods copy the two collections inside a
        /// single scope.
        /// </summary>
        IReadOnlyCollection<ILocation> ILocation.HasLocation => HasLocation;

        /// <summary>
        /// field wrapping property for <see cref="HasLocationUsage"/>
        /// </summary> 
        [Order(270)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
        public IReadOnlyCollection<En5009062.Tag.IImmutableLocationUsage> HasLocationUsage
        {
            get => NullableHelper.Required<IReadOnlyCollection<En5009062.Tag.IImmutableLocationUsage>>(this.hasLocationUsage);
            private set { this.hasLocationUsage = value; }
        }
        IReadOnlyCollection<En5009062.Tag.ILocationUsage> ILocation.HasLocationUsage => HasLocationUsage;

        /// <summary>
        /// field wrapping property for <see cref="HasOutside"/>
        /// </summary> 
        [Order(282)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
        public IReadOnlyCollection<IImmutableOutside> HasOutside
        {
            get => NullableHelper.Required<IReadOnlyCollection<IImmutableOutside>>(this.hasOutside);
            private set { this.hasOutside = value; }
        }
        IReadOnlyCollection<IOutside> ILocation.HasOutside => HasOutside;

        /// <summary>
        /// field wrapping property for <see cref="HasRoom"/>
        /// </summary> 
        [Order(294)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
        public IReadOnlyCollection<IImmutableRoom> HasRoom
        {
            get => NullableHelper.Required<IReadOnlyCollection<IImmutableRoom>>(this.hasRoom);
            private set { this.hasRoom = value; }
        }
        IReadOnlyCollection<IRoom> ILocation.HasRoom => HasRoom;

        /// <summary>
        /// field wrapping property for <see cref="HasRoomSegment"/>
        /// </summary> 
        [Order(306)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
        public IReadOnlyCollection<IImmutableRoomSegment> HasRoomSegment
        {
            get => NullableHelper.Required<IReadOnlyCollection<IImmutableRoomSegment>>(this.hasRoomSegment);
            private set { this.hasRoomSegment = value; }
        }
        IReadOnlyCollection<IRoomSegment> ILocation.HasRoomSegment => HasRoomSegment;

        /// <summary>
        /// field wrapping property for <see cref="HasSiteSegment"/>
        /// </summary> 
        [Order(318)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
        public IReadOnlyCollection<IImmutableSiteSegment> HasSiteSegment
        {
            get => NullableHelper.Required<IReadOnlyCollection<IImmutableSiteSegment>>(this.hasSiteSegment);
            private set { this.hasSiteSegment = value; }
        }
        IReadOnlyCollection<ISiteSegment> ILocation.HasSiteSegment => HasSiteSegment;

        /// <summary>
        /// field wrapping property for <see cref="HasSpace"/>
        /// </summary> 
        [Order(330)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
        public IReadOnlyCollection<IImmutableSpace> HasSpace
        {
            get => NullableHelper.Required<IReadOnlyCollection<IImmutableSpace>>(this.hasSpace);
            private set { this.hasSpace = value; }
        }
        IReadOnlyCollection<ISpace> ILocation.HasSpace => HasSpace;


        /// <summary>
        /// Builds a new ImmutableBuilding that holds freshly built read-only lists. Each linked
        /// entity is obtained through the current CopyToEntityScope rather than shared with the
        /// source, while literal values and language-tagged strings are carried over by reference.
        /// For example, a building with two floors and three rooms yields a copy whose HasFloor
        /// holds two floor copies and whose HasRoom holds three room copies, each in source order.
        /// </summary>
        public IImmutableBuilding CopyToIImmutableBuilding()
        {
            // copyFrom is simply this. Every read below goes through the public getters, so the
            // Required wrapping applies to the values being copied.
            var copyFrom = this;
            var copyTo = new ImmutableBuilding();
            // Nested building copies started from HasBuilding call this same method and so call
            // GetOrCreateScope again. The using declaration disposes this handle when the method
            // returns. Each ToList below forces its Select to run at once, so all child copies
            // finish before that.
            using var copyScope = CopyToEntityScope.GetOrCreateScope();
            // The source-to-target pair is registered while copyTo is still empty and before any
            // linked entity is copied. A linked entity whose copy leads back to this building
            // within the same scope can then be matched to copyTo through
            // CopyOrReturnExistingCopy.
            copyScope.RegisterCopy(copyFrom, copyTo);
            
            
            // ToList takes a snapshot into a new list, which the ReadOnlyCollection then wraps.
            // That list is never exposed, so the copy's contents stay fixed even if the source
            // collection changes later. The tuples are copied as values, but each INode inside
            // them is the same object the source holds.
            IReadOnlyCollection<(string, INode)> copyPropAdditionalProperties =
                        new System.Collections.ObjectModel.ReadOnlyCollection<(string, INode)>(copyFrom._additionalProperties.ToList());

            // .NET strings are immutable, so sharing the reference is enough.
            string copyPropIri =
                        copyFrom._iri;

            IReadOnlyCollection<string> copyPropComment =
                        new System.Collections.ObjectModel.ReadOnlyCollection<string>(copyFrom.Comment.ToList());

            // Only the list is new; the ILanguageTaggedString elements are the same objects the
            // source holds. Title below is treated the same way.
            IReadOnlyCollection<ILanguageTaggedString> copyPropDescription =
                        new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Description.ToList());

            string copyPropNumber =
                        copyFrom.Number;

            string copyPropState =
                        copyFrom.State;

            IReadOnlyCollection<ILanguageTaggedString> copyPropTitle =
                        new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Title.ToList());

            // Each element is already an IImmutableEquipment, so no type test is needed. The copy
            // call is wrapped in a lambda and handed to CopyOrReturnExistingCopy instead of being
            // invoked here. ToList matters: a Select left unevaluated would run these copies only
            // when first enumerated, which could be after copyScope is disposed.
            IReadOnlyCollection<En5009062.Core.IImmutableEquipment> copyPropContainsEquipment =
                        new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Core.IImmutableEquipment>(copyFrom.ContainsEquipment.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableEquipment())).ToList());

            // Addresses follow the same pattern through CopyToIImmutableAddress; an empty source
            // collection simply yields an empty read-only list.
            IReadOnlyCollection<Vcard.Ns.IImmutableAddress> copyPropHasAddress =
                        new System.Collections.ObjectModel.ReadOnlyCollection<Vcard.Ns.IImmutableAddress>(copyFrom.HasAddress.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableAddress())).ToList());

            IReadOnlyCollection<IImmutableLocation> copyPropHasAdjacentLocation =
                        new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableLocation>(copyFrom.HasAdjacentLocation.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableLocation())).ToList());

            IReadOnlyCollection<En5009062.Core.IImmutableApplicationFunction> copyPropHasApplicationFunction =
                        new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Core.IImmutableApplicationFunction>(copyFrom.HasApplicationFunction.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableApplicationFunction())).ToList());

            // A nested building is copied by calling this same method on it. That call obtains a
            // scope and registers the nested pair before copying its own children.
            IReadOnlyCollection<IImmutableBuilding> copyPropHasBuilding =
                        new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableBuilding>(copyFrom.HasBuilding.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableBuilding())).ToList());

            IReadOnlyCollection<IImmutableFloor> copyPropHasFloor =
                        new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableFloor>(copyFrom.HasFloor.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableFloor())).ToList());

            // HasAdjacentLocation above and HasLocation here both use CopyToIImmutableLocation. A
            // location listed in both is passed to the same copyScope each time.
            IReadOnlyCollection<IImmutableLocation> copyPropHasLocation =
                        new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableLocation>(copyFrom.HasLocation.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableLocation())).ToList());

            IReadOnlyCollection<En5009062.Tag.IImmutableLocationUsage> copyPropHasLocationUsage =
                        new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutableLocationUsage>(copyFrom.HasLocationUsage.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableLocationUsage())).ToList());

            IReadOnlyCollection<IImmutableOutside> copyPropHasOutside =
                        new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableOutside>(copyFrom.HasOutside.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableOutside())).ToList());

            // For example, three source rooms produce a list of three results, in the order Select
            // met them.
            IReadOnlyCollection<IImmutableRoom> copyPropHasRoom =
                        new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableRoom>(copyFrom.HasRoom.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableRoom())).ToList());

            IReadOnlyCollection<IImmutableRoomSegment> copyPropHasRoomSegment =
                        new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableRoomSegment>(copyFrom.HasRoomSegment.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableRoomSegment())).ToList());

            IReadOnlyCollection<IImmutableSiteSegment> copyPropHasSiteSegment =
                        new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableSiteSegment>(copyFrom.HasSiteSegment.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableSiteSegment())).ToList());

            IReadOnlyCollection<IImmutableSpace> copyPropHasSpace =
                        new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableSpace>(copyFrom.HasSpace.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableSpace())).ToList());

            // Assignment starts only after every copyProp value is built. Until then copyTo stays
            // empty apart from its scope registration. The private setters store each value
            // without any check.
            copyTo._additionalProperties =
                        copyPropAdditionalProperties;

            copyTo._iri =
                        copyPropIri;

            copyTo.Comment =
                        copyPropComment;

            copyTo.Description =
                        copyPropDescription;

            // Number and State are scalar strings copied by reference, so a null in the source
            // stays null here.
            copyTo.Number =
                        copyPropNumber;

            copyTo.State =
                        copyPropState;

            copyTo.Title =
                        copyPropTitle;

            copyTo.ContainsEquipment =
                        copyPropContainsEquipment;

            copyTo.HasAddress =
                        copyPropHasAddress;

            copyTo.HasAdjacentLocation =
                        copyPropHasAdjacentLocation;

            copyTo.HasApplicationFunction =
                        copyPropHasApplicationFunction;

            copyTo.HasBuilding =
                        copyPropHasBuilding;

            copyTo.HasFloor =
                        copyPropHasFloor;

            copyTo.HasLocation =
                        copyPropHasLocation;

            copyTo.HasLocationUsage =
                        copyPropHasLocationUsage;

            copyTo.HasOutside =
                        copyPropHasOutside;

            copyTo.HasRoom =
                        copyPropHasRoom;

            copyTo.HasRoomSegment =
                        copyPropHasRoomSegment;

            copyTo.HasSiteSegment =
                        copyPropHasSiteSegment;

            copyTo.HasSpace =
                        copyPropHasSpace;

            // The returned object is always a new ImmutableBuilding. Callers reaching it through
            // any explicit parent copy member below therefore get a building, typed as that parent
            // interface.
            return copyTo;
        }


        /// <summary>
        /// The mutable direction is delegated to MutableBuilding.CopyFromIImmutableBuilding,
        /// passing this as the source. No copy scope is opened in this method itself.
        /// </summary>
        public IMutableBuilding CopyToIMutableBuilding()
        {
            return MutableBuilding.CopyFromIImmutableBuilding(this);
        }

        #region parent copy methods
        /// <summary>
        /// Each parent interface declares its own pair of copy methods. These explicit members
        /// answer each of them with the building-level copy, so a caller holding this object as a
        /// location, thing or code-generated entity still gets a full building copy back.
        /// </summary>
        IImmutableLocation IImmutableLocation.CopyToIImmutableLocation() => this.CopyToIImmutableBuilding();
        IMutableLocation IImmutableLocation.CopyToIMutableLocation() => this.CopyToIMutableBuilding();
        /// <summary>
        /// Core.IImmutableLocation is a different interface from the Loc IImmutableLocation above
        /// despite the shared name, which is why it needs its own explicit pair.
        /// </summary>
        En5009062.Core.IImmutableLocation En5009062.Core.IImmutableLocation.CopyToIImmutableLocation() => this.CopyToIImmutableBuilding();
        En5009062.Core.IMutableLocation En5009062.Core.IImmutableLocation.CopyToIMutableLocation() => this.CopyToIMutableBuilding();
        /// <summary>
        /// The Core thing pair maps to the same two building copies as the location pairs.
        /// </summary>
        En5009062.Core.IImmutableThing En5009062.Core.IImmutableThing.CopyToIImmutableThing() => this.CopyToIImmutableBuilding();
        En5009062.Core.IMutableThing En5009062.Core.IImmutableThing.CopyToIMutableThing() => this.CopyToIMutableBuilding();
        /// <summary>
        /// The Owl thing pair lives in Cyteza.Kim.Kim.Predefined.Owl, a different namespace from
        /// the Core pair, and also maps to the building copies.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing() => this.CopyToIImmutableBuilding();
        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing() => this.CopyToIMutableBuilding();
        /// <summary>
        /// The code-generated entity pair has different method names, CopyToImmutableEntity and
        /// CopyToMutableEntity, but is served by the same two building copy methods.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToImmutableEntity() => this.CopyToIImmutableBuilding();
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToMutableEntity() => this.CopyToIMutableBuilding();
        #endregion

        /// <summary>
        /// This is the counterpart of CopyToIImmutableBuilding for a mutable source, with the same
        /// scope handling and the same order of steps. Each linked element is tested before it is
        /// copied. For example, a HasRoom holding one IMutableRoom and one IImmutableRoom gives two
        /// room copies in source order: the first made by the mutable room's method, the second by
        /// the immutable room's method.
        /// </summary>
        internal static IImmutableBuilding CopyFromIMutableBuilding(IMutableBuilding copyFrom)
        {
            // The target is created empty through the private constructor, which this static
            // method can reach because it is a member of the class.
            var copyTo = new ImmutableBuilding();
            // As in the instance method, the using declaration disposes this scope handle when the
            // method returns.
            using var copyScope = CopyToEntityScope.GetOrCreateScope();
            // The key registered here is the mutable source object itself, paired with the
            // still-empty immutable target.
            copyScope.RegisterCopy(copyFrom, copyTo);
            
            // new List<T>(source) copies the elements present at this moment, so later edits to
            // the mutable building's lists do not reach the immutable copy. The elements
            // themselves are not cloned.
            IReadOnlyCollection<(string, INode)> copyPropAdditionalProperties =
                        new System.Collections.ObjectModel.ReadOnlyCollection<(string, INode)>(new List<(string, INode)>(copyFrom._additionalProperties));

            // The iri string is read from the mutable source and shared, since strings are
            // immutable.
            string copyPropIri =
                        copyFrom._iri;

            IReadOnlyCollection<string> copyPropComment =
                        new System.Collections.ObjectModel.ReadOnlyCollection<string>(new List<string>(copyFrom.Comment));

            IReadOnlyCollection<ILanguageTaggedString> copyPropDescription =
                        new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Description));

            // Number and State are read directly from the mutable source, so a null value is
            // copied as null.
            string copyPropNumber =
                        copyFrom.Number;

            string copyPropState =
                        copyFrom.State;

            IReadOnlyCollection<ILanguageTaggedString> copyPropTitle =
                        new System.Collections.ObjectModel.ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Title));

            // Each element is first tested for the mutable equipment interface; otherwise it is
            // cast to the immutable one. ToList again forces every element copy to run while
            // copyScope is alive.
            IReadOnlyCollection<En5009062.Core.IImmutableEquipment> copyPropContainsEquipment =
                        new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Core.IImmutableEquipment>(copyFrom.ContainsEquipment.Select(propertyToCopy =>
                        {
                            
                            // The mutable test comes first, so an object that implements both the
                            // mutable and the immutable interface is copied through its mutable
                            // method.
                            if (propertyToCopy is En5009062.Core.IMutableEquipment mutablepropertyToCopy)
                                return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutablepropertyToCopy.CopyToIImmutableEquipment());


                            // Unlike the lambda above, this passes a method group, which is bound
                            // when the delegate is created. The as-cast and
                            // InvalidOperationWhenNull therefore run here, before
                            // CopyOrReturnExistingCopy is called. An element that is neither
                            // mutable nor immutable equipment gives a null cast result, which
                            // reaches InvalidOperationWhenNull at this point.
                            return copyScope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as En5009062.Core.IImmutableEquipment).CopyToIImmutableEquipment);
                        }).ToList());

            IReadOnlyCollection<Vcard.Ns.IImmutableAddress> copyPropHasAddress =
                        new System.Collections.ObjectModel.ReadOnlyCollection<Vcard.Ns.IImmutableAddress>(copyFrom.HasAddress.Select(propertyToCopy =>
                        {
                            
                            // Addresses use the same two-way test with the vCard IMutableAddress
                            // and IImmutableAddress interfaces.
                            if (propertyToCopy is Vcard.Ns.IMutableAddress mutablepropertyToCopy)
                                return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutablepropertyToCopy.CopyToIImmutableAddress());


                            return copyScope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as Vcard.Ns.IImmutableAddress).CopyToIImmutableAddress);
                        }).ToList());

            IReadOnlyCollection<IImmutableLocation> copyPropHasAdjacentLocation =
                        new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableLocation>(copyFrom.HasAdjacentLocation.Select(propertyToCopy =>
                        {
                            
                            // Locations are tested against the Loc IMutableLocation; the copy is
                            // made by the element's own CopyToIImmutableLocation in either branch.
                            if (propertyToCopy is IMutableLocation mutablepropertyToCopy)
                                return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutablepropertyToCopy.CopyToIImmutableLocation());


                            return copyScope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as IImmutableLocation).CopyToIImmutableLocation);
                        }).ToList());

            IReadOnlyCollection<En5009062.Core.IImmutableApplicationFunction> copyPropHasApplicationFunction =
                        new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Core.IImmutableApplicationFunction>(copyFrom.HasApplicationFunction.Select(propertyToCopy =>
                        {
                            
                            if (propertyToCopy is En5009062.Core.IMutableApplicationFunction mutablepropertyToCopy)
                                return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutablepropertyToCopy.CopyToIImmutableApplicationFunction());


                            return copyScope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as En5009062.Core.IImmutableApplicationFunction).CopyToIImmutableApplicationFunction);
                        }).ToList());

            IReadOnlyCollection<IImmutableBuilding> copyPropHasBuilding =
                        new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableBuilding>(copyFrom.HasBuilding.Select(propertyToCopy =>
                        {
                            
                            // A nested mutable building is turned into an immutable one through
                            // its own CopyToIImmutableBuilding.
                            if (propertyToCopy is IMutableBuilding mutablepropertyToCopy)
                                return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutablepropertyToCopy.CopyToIImmutableBuilding());


                            // An immutable nested building goes through the instance method
                            // CopyToIImmutableBuilding. That method itself calls
                            // CopyToEntityScope.GetOrCreateScope and registers the nested pair.
                            return copyScope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as IImmutableBuilding).CopyToIImmutableBuilding);
                        }).ToList());

            IReadOnlyCollection<IImmutableFloor> copyPropHasFloor =
                        new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableFloor>(copyFrom.HasFloor.Select(propertyToCopy =>
                        {
                            
                            if (propertyToCopy is IMutableFloor mutablepropertyToCopy)
                                return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutablepropertyToCopy.CopyToIImmutableFloor());


                            return copyScope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as IImmutableFloor).CopyToIImmutableFloor);
                        }).ToList());

            IReadOnlyCollection<IImmutableLocation> copyPropHasLocation =
                        new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableLocation>(copyFrom.HasLocation.Select(propertyToCopy =>
                        {
                            
                            // HasLocation repeats the adjacent-location branches, so a location
                            // appearing in both collections is passed to the same copyScope each
                            // time.
                            if (propertyToCopy is IMutableLocation mutablepropertyToCopy)
                                return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutablepropertyToCopy.CopyToIImmutableLocation());


                            return copyScope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as IImmutableLocation).CopyToIImmutableLocation);
                        }).ToList());

            IReadOnlyCollection<En5009062.Tag.IImmutableLocationUsage> copyPropHasLocationUsage =
                        new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutableLocationUsage>(copyFrom.HasLocationUsage.Select(propertyToCopy =>
                        {
                            
                            if (propertyToCopy is En5009062.Tag.IMutableLocationUsage mutablepropertyToCopy)
                                return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutablepropertyToCopy.CopyToIImmutableLocationUsage());


                            return copyScope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as En5009062.Tag.IImmutableLocationUsage).CopyToIImmutableLocationUsage);
                        }).ToList());

            IReadOnlyCollection<IImmutableOutside> copyPropHasOutside =
                        new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableOutside>(copyFrom.HasOutside.Select(propertyToCopy =>
                        {
                            
                            if (propertyToCopy is IMutableOutside mutablepropertyToCopy)
                                return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutablepropertyToCopy.CopyToIImmutableOutside());


                            return copyScope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as IImmutableOutside).CopyToIImmutableOutside);
                        }).ToList());

            IReadOnlyCollection<IImmutableRoom> copyPropHasRoom =
                        new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableRoom>(copyFrom.HasRoom.Select(propertyToCopy =>
                        {
                            
                            // Rooms, room segments, site segments and spaces below each pair their
                            // own mutable and immutable interfaces in the same two-branch shape.
                            if (propertyToCopy is IMutableRoom mutablepropertyToCopy)
                                return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutablepropertyToCopy.CopyToIImmutableRoom());


                            return copyScope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as IImmutableRoom).CopyToIImmutableRoom);
                        }).ToList());

            IReadOnlyCollection<IImmutableRoomSegment> copyPropHasRoomSegment =
                        new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableRoomSegment>(copyFrom.HasRoomSegment.Select(propertyToCopy =>
                        {
                            
                            if (propertyToCopy is IMutableRoomSegment mutablepropertyToCopy)
                                return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutablepropertyToCopy.CopyToIImmutableRoomSegment());


                            return copyScope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as IImmutableRoomSegment).CopyToIImmutableRoomSegment);
                        }).ToList());

            IReadOnlyCollection<IImmutableSiteSegment> copyPropHasSiteSegment =
                        new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableSiteSegment>(copyFrom.HasSiteSegment.Select(propertyToCopy =>
                        {
                            
                            if (propertyToCopy is IMutableSiteSegment mutablepropertyToCopy)
                                return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutablepropertyToCopy.CopyToIImmutableSiteSegment());


                            return copyScope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as IImmutableSiteSegment).CopyToIImmutableSiteSegment);
                        }).ToList());

            IReadOnlyCollection<IImmutableSpace> copyPropHasSpace =
                        new System.Collections.ObjectModel.ReadOnlyCollection<IImmutableSpace>(copyFrom.HasSpace.Select(propertyToCopy =>
                        {
                            
                            if (propertyToCopy is IMutableSpace mutablepropertyToCopy)
                                return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutablepropertyToCopy.CopyToIImmutableSpace());


                            // The last collection follows the same pattern. As in every branch
                            // above, the eager method-group binding means the cast result is
                            // checked here whether or not the scope already holds a copy.
                            return copyScope.CopyOrReturnExistingCopy(propertyToCopy, InvalidOperationWhenNull(propertyToCopy as IImmutableSpace).CopyToIImmutableSpace);
                        }).ToList());

            // These assignments mirror those in CopyToIImmutableBuilding and happen only after
            // every collection has been built.
            copyTo._additionalProperties =
                        copyPropAdditionalProperties;

            copyTo._iri =
                        copyPropIri;

            copyTo.Comment =
                        copyPropComment;

            copyTo.Description =
                        copyPropDescription;

            copyTo.Number =
                        copyPropNumber;

            copyTo.State =
                        copyPropState;

            copyTo.Title =
                        copyPropTitle;

            copyTo.ContainsEquipment =
                        copyPropContainsEquipment;

            copyTo.HasAddress =
                        copyPropHasAddress;

            copyTo.HasAdjacentLocation =
                        copyPropHasAdjacentLocation;

            copyTo.HasApplicationFunction =
                        copyPropHasApplicationFunction;

            copyTo.HasBuilding =
                        copyPropHasBuilding;

            copyTo.HasFloor =
                        copyPropHasFloor;

            copyTo.HasLocation =
                        copyPropHasLocation;

            copyTo.HasLocationUsage =
                        copyPropHasLocationUsage;

            copyTo.HasOutside =
                        copyPropHasOutside;

            copyTo.HasRoom =
                        copyPropHasRoom;

            copyTo.HasRoomSegment =
                        copyPropHasRoomSegment;

            copyTo.HasSiteSegment =
                        copyPropHasSiteSegment;

            copyTo.HasSpace =
                        copyPropHasSpace;

            // copyTo is fully filled by this point, and copyScope is disposed as the method
            // returns.
            return copyTo;
        }
    }
}
