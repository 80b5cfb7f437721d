/*
 * Holds one editable site record whose properties are tied to RDF predicates through Iri
 * attributes, and copies it deeply into new mutable or immutable forms. Each property keeps a
 * private field behind a public read-write property, plus an explicit interface property that
 * returns a fresh read-only List snapshot. CopyToIMutableSite and CopyFromIImmutableSite share one
 * pattern. Each opens a CopyToEntityScope, registers the source against an empty instance made by
 * the private constructor, builds every list in locals, then assigns them all at once. Related
 * entities are copied through the scope's CopyOrReturnExistingCopy, and every interface-level copy
 * method funnels into one of the two site-specific copy methods.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using VDS.RDF;

using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

#pragma warning disable CS8618, CS8612

namespace En5009062.Loc
{
    /// <summary>
    /// The class-level Iri attribute ties this type to its RDF class, while each property below
    /// carries its own Iri for the predicate it is stored under. The Order values on the properties
    /// rise from the first property to the last.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#Site")]
    public class MutableSite : UniqueKimInstance
    , IMutableSite
    {
        /// <summary>
        /// Stores every argument exactly as given, with no null checks and no copying. The caller's
        /// lists therefore become the site's own lists: adding to a list after passing it here also
        /// changes the site. A null list is accepted at this point; the getters later pass each
        /// list field through Required, while Number and State are returned as stored.
        /// </summary>
        public MutableSite(
            IList<(string 
                , INode
                )>
            additionalproperties,
            string
            iri,
            IList<string>
            comment,
            IList<ILanguageTaggedString>
            description,
            string
            number,
            string
            state,
            IList<ILanguageTaggedString>
            title,
            IList<En5009062.Core.IEquipment>
            containsEquipment,
            IList<Vcard.Ns.IAddress>
            hasAddress,
            IList<En5009062.Loc.ILocation>
            hasAdjacentLocation,
            IList<En5009062.Core.IApplicationFunction>
            hasApplicationFunction,
            IList<En5009062.Loc.IBuilding>
            hasBuilding,
            IList<En5009062.Loc.IFloor>
            hasFloor,
            IList<En5009062.Loc.ILocation>
            hasLocation,
            IList<En5009062.Tag.ILocationUsage>
            hasLocationUsage,
            IList<En5009062.Loc.IOutside>
            hasOutside,
            IList<En5009062.Loc.IRoom>
            hasRoom,
            IList<En5009062.Loc.IRoomSegment>
            hasRoomSegment,
            IList<En5009062.Loc.ISiteSegment>
            hasSiteSegment,
            IList<En5009062.Loc.ISpace>
            hasSpace)
        : base() {
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.comment = comment;
            this.description = description;
            // Number and state are single strings like iri, but unlike iri their getters make no
            // Required call, so a null given here stays null in reads and in both copy methods.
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
        #pragma warning disable CS8618, CS0169
        /// <summary>
        /// Being private, this constructor is reachable only from this class. Both copy methods use
        /// it to create an instance with every field null, register it in the copy scope, and only
        /// then fill in the fields.
        /// </summary>
        private MutableSite() {}
        // Property '_additionalProperties' is explicitly mutable
        private IList<(string 
            , INode
            )>
        additionalproperties;
        /// <summary>
        /// The public getter returns the stored list itself after Required, so entries added or
        /// removed through it change this site. The IThing view below returns a separate copy
        /// instead.
        /// </summary>
        [Order(118)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IList<(string 
            , INode)>
        _additionalProperties
         {
            // Every list getter, and the _iri getter, runs the stored value through Required with
            // null and a number. Number and State are the only properties read without it.
            get => this.additionalproperties.Required(null, 122);
            set => this.additionalproperties = value;
        }
        IReadOnlyCollection<(string 
            , INode
            )>
        En5009062.Core.IThing._additionalProperties {
            // Builds a new List on every read, so two reads give two distinct lists. The tuples
            // are copied as values, but each INode inside them is the same object the site holds.
            get => new List<(string 
                , INode
                )>(this._additionalProperties);
        }
        // Property '_iri' is explicitly mutable
        private string
        iri;
        /// <summary>
        /// The identifier string of this site. Both copy methods carry it over unchanged, so a
        /// mutable copy and its source report the same IRI.
        /// </summary>
        [Order(130)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string
        _iri
         {
            get => this.iri.Required(null, 134);
            set => this.iri = value;
        }
        string
        En5009062.Core.IThing._iri {
            // Unlike the list views, this returns the same string object; .NET strings are
            // immutable, so no snapshot is needed.
            get => this._iri;
        }
        // Property 'Comment' is explicitly mutable
        private IList<string>
        comment;
        /// <summary>
        /// Plain strings marked as the XSD string datatype through LiteralType. Description and
        /// Title differ: their elements carry a language tag and use the rdf:Literal type.
        /// </summary>
        [Order(142)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public IList<string>
        Comment
         {
            get => this.comment.Required(null, 147);
            set => this.comment = value;
        }
        IReadOnlyCollection<string>
        ILocation.Comment {
            // Copies into a new List, so editing the returned collection cannot alter this site.
            // If the field is null, the Required call inside Comment runs before any copy is made.
            get => new List<string>(this.Comment);
        }
        // Property 'Description' is explicitly mutable
        private IList<ILanguageTaggedString>
        description;
        /// <summary>
        /// Each element is an ILanguageTaggedString. Any copy of this list shares the element
        /// objects with it, because the List constructor copies references only.
        /// </summary>
        [Order(155)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString>
        Description
         {
            get => this.description.Required(null, 160);
            set => this.description = value;
        }
        IReadOnlyCollection<ILanguageTaggedString>
        En5009062.Core.IThing.Description {
            get => new List<ILanguageTaggedString>(this.Description);
        }
        // Property 'Number' is explicitly mutable
        private string
        number;
        /// <summary>
        /// No Required call here. Number, like State, may be read while null, and the copy methods
        /// pass that null on as is.
        /// </summary>
        [Order(168)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string
        Number
        {
            get => this.number;
            set => this.number = value;
        }
        /// <summary>
        /// The interface spells the type as String, which is the same System.String type as the
        /// string field.
        /// </summary>
        String
        ILocation.Number {
            get => this.Number;
        }
        // Property 'State' is explicitly mutable
        private string
        state;
        /// <summary>
        /// Returned as stored, the same way as Number, and its LiteralType also marks it as an XSD
        /// string.
        /// </summary>
        [Order(181)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string
        State
        {
            get => this.state;
            set => this.state = value;
        }
        String
        ILocation.State {
            get => this.State;
        }
        // Property 'Title' is explicitly mutable
        private IList<ILanguageTaggedString>
        title;
        /// <summary>
        /// Same shape as Description: a list of language-tagged literals, here under the Dublin
        /// Core title predicate.
        /// </summary>
        [Order(194)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString>
        Title
         {
            get => this.title.Required(null, 199);
            set => this.title = value;
        }
        IReadOnlyCollection<ILanguageTaggedString>
        En5009062.Core.IThing.Title {
            get => new List<ILanguageTaggedString>(this.Title);
        }
        // Property 'ContainsEquipment' is explicitly mutable
        private IList<En5009062.Core.IEquipment>
        containsEquipment;
        /// <summary>
        /// From here on, each list holds references to other entities rather than literals, so no
        /// LiteralType is given. The two copy methods copy these elements one at a time through the
        /// scope instead of sharing them.
        /// </summary>
        [Order(207)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
        public IList<En5009062.Core.IEquipment>
        ContainsEquipment
         {
            get => this.containsEquipment.Required(null, 211);
            set => this.containsEquipment = value;
        }
        IReadOnlyCollection<En5009062.Core.IEquipment>
        ILocation.ContainsEquipment {
            // The snapshot holds the same equipment objects as the site. Editing an element
            // through it still changes what this site refers to; only the list membership is kept
            // apart.
            get => new List<En5009062.Core.IEquipment>(this.ContainsEquipment);
        }
        // Property 'HasAddress' is explicitly mutable
        private IList<Vcard.Ns.IAddress>
        hasAddress;
        /// <summary>
        /// Addresses use types from the Vcard.Ns namespace and the vCard hasAddress predicate, not
        /// the site's own loc namespace.
        /// </summary>
        [Order(219)]
        [Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
        public IList<Vcard.Ns.IAddress>
        HasAddress
         {
            get => this.hasAddress.Required(null, 223);
            set => this.hasAddress = value;
        }
        IReadOnlyCollection<Vcard.Ns.IAddress>
        ILocation.HasAddress {
            get => new List<Vcard.Ns.IAddress>(this.HasAddress);
        }
        // Property 'HasAdjacentLocation' is explicitly mutable
        private IList<En5009062.Loc.ILocation>
        hasAdjacentLocation;
        /// <summary>
        /// Typed by the general ILocation interface, so this list may hold any kind of location.
        /// The copy methods copy each element as a location; for a site element, that call reaches
        /// CopyToIMutableSite through the explicit implementation further down.
        /// </summary>
        [Order(231)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
        public IList<En5009062.Loc.ILocation>
        HasAdjacentLocation
         {
            get => this.hasAdjacentLocation.Required(null, 235);
            set => this.hasAdjacentLocation = value;
        }
        IReadOnlyCollection<En5009062.Loc.ILocation>
        ILocation.HasAdjacentLocation {
            get => new List<En5009062.Loc.ILocation>(this.HasAdjacentLocation);
        }
        // Property 'HasApplicationFunction' is explicitly mutable
        private IList<En5009062.Core.IApplicationFunction>
        hasApplicationFunction;
        [Order(243)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
        public IList<En5009062.Core.IApplicationFunction>
        HasApplicationFunction
         {
            get => this.hasApplicationFunction.Required(null, 247);
            set => this.hasApplicationFunction = value;
        }
        IReadOnlyCollection<En5009062.Core.IApplicationFunction>
        ILocation.HasApplicationFunction {
            get => new List<En5009062.Core.IApplicationFunction>(this.HasApplicationFunction);
        }
        // Property 'HasBuilding' is explicitly mutable
        private IList<En5009062.Loc.IBuilding>
        hasBuilding;
        /// <summary>
        /// The building, floor, outside, room, room segment, site segment and space lists each have
        /// their own element type and copy method. Otherwise they follow the same get, set and
        /// snapshot pattern as ContainsEquipment.
        /// </summary>
        [Order(255)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
        public IList<En5009062.Loc.IBuilding>
        HasBuilding
         {
            get => this.hasBuilding.Required(null, 259);
            set => this.hasBuilding = value;
        }
        IReadOnlyCollection<En5009062.Loc.IBuilding>
        ILocation.HasBuilding {
            get => new List<En5009062.Loc.IBuilding>(this.HasBuilding);
        }
        // Property 'HasFloor' is explicitly mutable
        private IList<En5009062.Loc.IFloor>
        hasFloor;
        [Order(267)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
        public IList<En5009062.Loc.IFloor>
        HasFloor
         {
            get => this.hasFloor.Required(null, 271);
            set => this.hasFloor = value;
        }
        IReadOnlyCollection<En5009062.Loc.IFloor>
        ILocation.HasFloor {
            get => new List<En5009062.Loc.IFloor>(this.HasFloor);
        }
        // Property 'HasLocation' is explicitly mutable
        private IList<En5009062.Loc.ILocation>
        hasLocation;
        /// <summary>
        /// Shares its element type with HasAdjacentLocation but is a separate list under its own
        /// predicate. Both lists are copied independently, through the same scope.
        /// </summary>
        [Order(279)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
        public IList<En5009062.Loc.ILocation>
        HasLocation
         {
            get => this.hasLocation.Required(null, 283);
            set => this.hasLocation = value;
        }
        IReadOnlyCollection<En5009062.Loc.ILocation>
        ILocation.HasLocation {
            get => new List<En5009062.Loc.ILocation>(this.HasLocation);
        }
        // Property 'HasLocationUsage' is explicitly mutable
        private IList<En5009062.Tag.ILocationUsage>
        hasLocationUsage;
        /// <summary>
        /// The only relation taken from the Tag namespace. Its predicate IRI uses the tag
        /// vocabulary rather than loc.
        /// </summary>
        [Order(291)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
        public IList<En5009062.Tag.ILocationUsage>
        HasLocationUsage
         {
            get => this.hasLocationUsage.Required(null, 295);
            set => this.hasLocationUsage = value;
        }
        IReadOnlyCollection<En5009062.Tag.ILocationUsage>
        ILocation.HasLocationUsage {
            get => new List<En5009062.Tag.ILocationUsage>(this.HasLocationUsage);
        }
        // Property 'HasOutside' is explicitly mutable
        private IList<En5009062.Loc.IOutside>
        hasOutside;
        [Order(303)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
        public IList<En5009062.Loc.IOutside>
        HasOutside
         {
            get => this.hasOutside.Required(null, 307);
            set => this.hasOutside = value;
        }
        IReadOnlyCollection<En5009062.Loc.IOutside>
        ILocation.HasOutside {
            get => new List<En5009062.Loc.IOutside>(this.HasOutside);
        }
        // Property 'HasRoom' is explicitly mutable
        private IList<En5009062.Loc.IRoom>
        hasRoom;
        [Order(315)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
        public IList<En5009062.Loc.IRoom>
        HasRoom
         {
            get => this.hasRoom.Required(null, 319);
            set => this.hasRoom = value;
        }
        IReadOnlyCollection<En5009062.Loc.IRoom>
        ILocation.HasRoom {
            get => new List<En5009062.Loc.IRoom>(this.HasRoom);
        }
        // Property 'HasRoomSegment' is explicitly mutable
        private IList<En5009062.Loc.IRoomSegment>
        hasRoomSegment;
        [Order(327)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
        public IList<En5009062.Loc.IRoomSegment>
        HasRoomSegment
         {
            get => this.hasRoomSegment.Required(null, 331);
            set => this.hasRoomSegment = value;
        }
        IReadOnlyCollection<En5009062.Loc.IRoomSegment>
        ILocation.HasRoomSegment {
            get => new List<En5009062.Loc.IRoomSegment>(this.HasRoomSegment);
        }
        // Property 'HasSiteSegment' is explicitly mutable
        private IList<En5009062.Loc.ISiteSegment>
        hasSiteSegment;
        [Order(339)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
        public IList<En5009062.Loc.ISiteSegment>
        HasSiteSegment
         {
            get => this.hasSiteSegment.Required(null, 343);
            set => this.hasSiteSegment = value;
        }
        IReadOnlyCollection<En5009062.Loc.ISiteSegment>
        ILocation.HasSiteSegment {
            get => new List<En5009062.Loc.ISiteSegment>(this.HasSiteSegment);
        }
        // Property 'HasSpace' is explicitly mutable
        private IList<En5009062.Loc.ISpace>
        hasSpace;
        /// <summary>
        /// The last relation list, and the last property in the rising Order sequence.
        /// </summary>
        [Order(351)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
        public IList<En5009062.Loc.ISpace>
        HasSpace
         {
            get => this.hasSpace.Required(null, 355);
            set => this.hasSpace = value;
        }
        IReadOnlyCollection<En5009062.Loc.ISpace>
        ILocation.HasSpace {
            get => new List<En5009062.Loc.ISpace>(this.HasSpace);
        }
        /// <summary>
        /// Produces a deep mutable copy. Literal lists become new lists holding the same elements,
        /// scalar strings are reused, and each related entity is replaced by its own mutable copy
        /// taken through the shared scope. Each copied list has the same length and order as its
        /// source, because Select maps exactly one element to one result.
        /// </summary>
        public IMutableSite CopyToIMutableSite() {
            // Naming this as toCopy lets the body read the same way as CopyFromIImmutableSite does
            // with copyFrom.
            MutableSite
            toCopy = this;
            MutableSite
            copyInstance = new MutableSite();
            // Every related copy below goes through this one scope object. The using block
            // disposes it when the block ends, including when a nested copy throws.
            using (CopyToEntityScope
            copyToEntityScope = CopyToEntityScope.GetOrCreateScope()) {
                // The pairing is registered before any related entity is copied. A nested copy
                // that comes back to this site through the same scope can therefore be paired with
                // copyInstance.
                copyToEntityScope.RegisterCopy(toCopy, copyInstance);
                // The tuple list is copied, so the copy can gain or lose entries without touching
                // the source, but the INode values inside it are the same objects.
                IList<(string 
                    , INode
                    )>
                additionalproperties = new List<(string 
                    , INode
                    )>(toCopy._additionalProperties);
                // The iri is reused unchanged, so the copy keeps the source's identity string.
                var
                iri = toCopy._iri;
                IList<string>
                comment = new List<string>(toCopy.Comment);
                IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>
                description = new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(toCopy.Description);
                var
                number = toCopy.Number;
                var
                state = toCopy.State;
                IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>
                title = new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(toCopy.Title);
                // Select yields IMutableEquipment values, which ToList gathers into a List of
                // IMutableEquipment. Because IList<T> is invariant, that list cannot be stored as
                // IList<IEquipment>, so it is copied once more into a List<IEquipment>. For
                // example, a source of [a, b] gives two copies in the same order, inside a list
                // that is itself new.
                IList<En5009062.Core.IEquipment>
                containsEquipment = new List<En5009062.Core.IEquipment>(toCopy.ContainsEquipment
                .Select((propertyToCopy) => {
                    // A mutable element is copied with its own CopyToIMutableEquipment. Any other
                    // element is cast with as to the immutable interface, which yields null if it
                    // implements neither interface. That result passes through
                    // InvalidOperationWhenNull before its copy method is taken as a delegate. In
                    // both branches CopyOrReturnExistingCopy receives the source element and the
                    // method to call.
                    if (!(propertyToCopy is En5009062.Core.IMutableEquipment mutableEquipment)) {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Core.IImmutableEquipment).InvalidOperationWhenNull(null, 395).CopyToIMutableEquipment);
                    }
                    else {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableEquipment.CopyToIMutableEquipment);
                    }
                }
                ).ToList<En5009062.Core.IMutableEquipment>());
                // Addresses follow the same two-way branch, using Vcard.Ns.IMutableAddress and
                // IImmutableAddress.
                IList<Vcard.Ns.IAddress>
                hasAddress = new List<Vcard.Ns.IAddress>(toCopy.HasAddress
                .Select((propertyToCopy) => {
                    if (!(propertyToCopy is Vcard.Ns.IMutableAddress mutableAddress)) {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as Vcard.Ns.IImmutableAddress).InvalidOperationWhenNull(null, 403).CopyToIMutableAddress);
                    }
                    else {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableAddress.CopyToIMutableAddress);
                    }
                }
                ).ToList<Vcard.Ns.IMutableAddress>());
                // Adjacent locations are tested against the loc location interfaces, so each
                // element is copied as a general location. The resulting object is whatever that
                // element's CopyToIMutableLocation builds.
                IList<En5009062.Loc.ILocation>
                hasAdjacentLocation = new List<En5009062.Loc.ILocation>(toCopy.HasAdjacentLocation
                .Select((propertyToCopy) => {
                    if (!(propertyToCopy is En5009062.Loc.IMutableLocation mutableLocation)) {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Loc.IImmutableLocation).InvalidOperationWhenNull(null, 411).CopyToIMutableLocation);
                    }
                    else {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableLocation.CopyToIMutableLocation);
                    }
                }
                ).ToList<En5009062.Loc.IMutableLocation>());
                IList<En5009062.Core.IApplicationFunction>
                hasApplicationFunction = new List<En5009062.Core.IApplicationFunction>(toCopy.HasApplicationFunction
                .Select((propertyToCopy) => {
                    if (!(propertyToCopy is En5009062.Core.IMutableApplicationFunction mutableApplicationFunction)) {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Core.IImmutableApplicationFunction).InvalidOperationWhenNull(null, 419).CopyToIMutableApplicationFunction);
                    }
                    else {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableApplicationFunction.CopyToIMutableApplicationFunction);
                    }
                }
                ).ToList<En5009062.Core.IMutableApplicationFunction>());
                // Buildings and the lists after them repeat the same pattern with their own
                // interfaces. A new relation type needs a block of this shape here, plus a
                // matching assignment further down.
                IList<En5009062.Loc.IBuilding>
                hasBuilding = new List<En5009062.Loc.IBuilding>(toCopy.HasBuilding
                .Select((propertyToCopy) => {
                    if (!(propertyToCopy is En5009062.Loc.IMutableBuilding mutableBuilding)) {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Loc.IImmutableBuilding).InvalidOperationWhenNull(null, 427).CopyToIMutableBuilding);
                    }
                    else {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableBuilding.CopyToIMutableBuilding);
                    }
                }
                ).ToList<En5009062.Loc.IMutableBuilding>());
                IList<En5009062.Loc.IFloor>
                hasFloor = new List<En5009062.Loc.IFloor>(toCopy.HasFloor
                .Select((propertyToCopy) => {
                    if (!(propertyToCopy is En5009062.Loc.IMutableFloor mutableFloor)) {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Loc.IImmutableFloor).InvalidOperationWhenNull(null, 435).CopyToIMutableFloor);
                    }
                    else {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableFloor.CopyToIMutableFloor);
                    }
                }
                ).ToList<En5009062.Loc.IMutableFloor>());
                // Repeats the adjacent-location block for a separate list. The two lists are built
                // independently but share the scope.
                IList<En5009062.Loc.ILocation>
                hasLocation = new List<En5009062.Loc.ILocation>(toCopy.HasLocation
                .Select((propertyToCopy) => {
                    if (!(propertyToCopy is En5009062.Loc.IMutableLocation mutableLocation)) {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Loc.IImmutableLocation).InvalidOperationWhenNull(null, 443).CopyToIMutableLocation);
                    }
                    else {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableLocation.CopyToIMutableLocation);
                    }
                }
                ).ToList<En5009062.Loc.IMutableLocation>());
                // Location usages use the Tag namespace interfaces for both the type test and the
                // cast.
                IList<En5009062.Tag.ILocationUsage>
                hasLocationUsage = new List<En5009062.Tag.ILocationUsage>(toCopy.HasLocationUsage
                .Select((propertyToCopy) => {
                    if (!(propertyToCopy is En5009062.Tag.IMutableLocationUsage mutableLocationUsage)) {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Tag.IImmutableLocationUsage).InvalidOperationWhenNull(null, 451).CopyToIMutableLocationUsage);
                    }
                    else {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableLocationUsage.CopyToIMutableLocationUsage);
                    }
                }
                ).ToList<En5009062.Tag.IMutableLocationUsage>());
                IList<En5009062.Loc.IOutside>
                hasOutside = new List<En5009062.Loc.IOutside>(toCopy.HasOutside
                .Select((propertyToCopy) => {
                    if (!(propertyToCopy is En5009062.Loc.IMutableOutside mutableOutside)) {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Loc.IImmutableOutside).InvalidOperationWhenNull(null, 459).CopyToIMutableOutside);
                    }
                    else {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableOutside.CopyToIMutableOutside);
                    }
                }
                ).ToList<En5009062.Loc.IMutableOutside>());
                IList<En5009062.Loc.IRoom>
                hasRoom = new List<En5009062.Loc.IRoom>(toCopy.HasRoom
                .Select((propertyToCopy) => {
                    if (!(propertyToCopy is En5009062.Loc.IMutableRoom mutableRoom)) {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Loc.IImmutableRoom).InvalidOperationWhenNull(null, 467).CopyToIMutableRoom);
                    }
                    else {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableRoom.CopyToIMutableRoom);
                    }
                }
                ).ToList<En5009062.Loc.IMutableRoom>());
                IList<En5009062.Loc.IRoomSegment>
                hasRoomSegment = new List<En5009062.Loc.IRoomSegment>(toCopy.HasRoomSegment
                .Select((propertyToCopy) => {
                    if (!(propertyToCopy is En5009062.Loc.IMutableRoomSegment mutableRoomSegment)) {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Loc.IImmutableRoomSegment).InvalidOperationWhenNull(null, 475).CopyToIMutableRoomSegment);
                    }
                    else {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableRoomSegment.CopyToIMutableRoomSegment);
                    }
                }
                ).ToList<En5009062.Loc.IMutableRoomSegment>());
                IList<En5009062.Loc.ISiteSegment>
                hasSiteSegment = new List<En5009062.Loc.ISiteSegment>(toCopy.HasSiteSegment
                .Select((propertyToCopy) => {
                    if (!(propertyToCopy is En5009062.Loc.IMutableSiteSegment mutableSiteSegment)) {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Loc.IImmutableSiteSegment).InvalidOperationWhenNull(null, 483).CopyToIMutableSiteSegment);
                    }
                    else {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableSiteSegment.CopyToIMutableSiteSegment);
                    }
                }
                ).ToList<En5009062.Loc.IMutableSiteSegment>());
                // The last relation block. After it, every local holds a new list ready to be
                // assigned.
                IList<En5009062.Loc.ISpace>
                hasSpace = new List<En5009062.Loc.ISpace>(toCopy.HasSpace
                .Select((propertyToCopy) => {
                    if (!(propertyToCopy is En5009062.Loc.IMutableSpace mutableSpace)) {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as En5009062.Loc.IImmutableSpace).InvalidOperationWhenNull(null, 491).CopyToIMutableSpace);
                    }
                    else {
                        return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableSpace.CopyToIMutableSpace);
                    }
                }
                ).ToList<En5009062.Loc.IMutableSpace>());
                // Fields are set only after every list has been built. Until this point
                // copyInstance, already registered in the scope, has no field set.
                copyInstance._additionalProperties = additionalproperties;
                copyInstance._iri = iri;
                copyInstance.Comment = comment;
                copyInstance.Description = description;
                // Number and State may be null here, and their setters accept that.
                copyInstance.Number = number;
                copyInstance.State = state;
                copyInstance.Title = title;
                copyInstance.ContainsEquipment = containsEquipment;
                copyInstance.HasAddress = hasAddress;
                copyInstance.HasAdjacentLocation = hasAdjacentLocation;
                copyInstance.HasApplicationFunction = hasApplicationFunction;
                copyInstance.HasBuilding = hasBuilding;
                copyInstance.HasFloor = hasFloor;
                copyInstance.HasLocation = hasLocation;
                copyInstance.HasLocationUsage = hasLocationUsage;
                copyInstance.HasOutside = hasOutside;
                copyInstance.HasRoom = hasRoom;
                copyInstance.HasRoomSegment = hasRoomSegment;
                copyInstance.HasSiteSegment = hasSiteSegment;
                copyInstance.HasSpace = hasSpace;
                // Returned as IMutableSite. The object is a MutableSite whose lists are all new
                // List instances.
                return copyInstance;
            }
        }
        /// <summary>
        /// Hands the whole job to ImmutableSite.CopyFromIMutableSite, passing this site as the
        /// source.
        /// </summary>
        public IImmutableSite CopyToIImmutableSite() {
            return ImmutableSite.CopyFromIMutableSite(this);
        }
        /// <summary>
        /// The ten explicit copy methods belong to the Owl thing, both location interfaces,
        /// ICodeGeneratedMutableEntity and the core thing. Each one calls one of the two site copy
        /// methods, so a copy made through any base interface is still a site copy.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing() {
            return this.CopyToIImmutableSite();
        }
        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing() {
            return this.CopyToIMutableSite();
        }
        /// <summary>
        /// Both the loc and core location interfaces declare these copy methods. Each therefore
        /// needs its own explicit implementation, even though the bodies match.
        /// </summary>
        En5009062.Loc.IImmutableLocation En5009062.Loc.IMutableLocation.CopyToIImmutableLocation() {
            return this.CopyToIImmutableSite();
        }
        En5009062.Loc.IMutableLocation En5009062.Loc.IMutableLocation.CopyToIMutableLocation() {
            return this.CopyToIMutableSite();
        }
        En5009062.Core.IImmutableLocation En5009062.Core.IMutableLocation.CopyToIImmutableLocation() {
            return this.CopyToIImmutableSite();
        }
        En5009062.Core.IMutableLocation En5009062.Core.IMutableLocation.CopyToIMutableLocation() {
            return this.CopyToIMutableSite();
        }
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity() {
            return this.CopyToIImmutableSite();
        }
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity() {
            return this.CopyToIMutableSite();
        }
        En5009062.Core.IImmutableThing En5009062.Core.IMutableThing.CopyToIImmutableThing() {
            return this.CopyToIImmutableSite();
        }
        En5009062.Core.IMutableThing En5009062.Core.IMutableThing.CopyToIMutableThing() {
            return this.CopyToIMutableSite();
        }
        /// <summary>
        /// Builds a mutable site from an immutable one, using the same field-by-field structure as
        /// CopyToIMutableSite. It is internal and static, so it needs no site instance and can be
        /// reached only from this assembly.
        /// </summary>
        internal static IMutableSite CopyFromIImmutableSite(IImmutableSite copyFrom) {
            MutableSite copyInstance = new MutableSite();
            using (CopyToEntityScope copyToEntityScope = CopyToEntityScope.GetOrCreateScope()) {
                // Here the immutable source itself, not a MutableSite, is the key registered
                // against copyInstance.
                copyToEntityScope.RegisterCopy(copyFrom, copyInstance);
                IList<(string 
                    , INode
                    )>
                additionalproperties = new List<(string 
                    , INode
                    )>(copyFrom._additionalProperties);
                var
                iri = copyFrom._iri;
                IList<string>
                comment = new List<string>(copyFrom.Comment);
                IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>
                description = new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description);
                var
                number = copyFrom.Number;
                var
                state = copyFrom.State;
                IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>
                title = new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title);
                // No type test is made: each element of the immutable site's list is used directly
                // for CopyToIMutableEquipment, so its element type must offer that method. The
                // extra List<IEquipment> wrap exists for the same invariance reason as in
                // CopyToIMutableSite.
                IList<En5009062.Core.IEquipment>
                containsEquipment = new List<En5009062.Core.IEquipment>(copyFrom.ContainsEquipment
                .Select((propertyToCopy) =>
                    copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipment)
                ).ToList<En5009062.Core.IMutableEquipment>());
                IList<Vcard.Ns.IAddress>
                hasAddress = new List<Vcard.Ns.IAddress>(copyFrom.HasAddress
                .Select((propertyToCopy) =>
                    copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableAddress)
                ).ToList<Vcard.Ns.IMutableAddress>());
                // Adjacent locations, like hasLocation further down, go through
                // CopyToIMutableLocation on each element.
                IList<En5009062.Loc.ILocation>
                hasAdjacentLocation = new List<En5009062.Loc.ILocation>(copyFrom.HasAdjacentLocation
                .Select((propertyToCopy) =>
                    copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableLocation)
                ).ToList<En5009062.Loc.IMutableLocation>());
                IList<En5009062.Core.IApplicationFunction>
                hasApplicationFunction = new List<En5009062.Core.IApplicationFunction>(copyFrom.HasApplicationFunction
                .Select((propertyToCopy) =>
                    copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableApplicationFunction)
                ).ToList<En5009062.Core.IMutableApplicationFunction>());
                IList<En5009062.Loc.IBuilding>
                hasBuilding = new List<En5009062.Loc.IBuilding>(copyFrom.HasBuilding
                .Select((propertyToCopy) =>
                    copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableBuilding)
                ).ToList<En5009062.Loc.IMutableBuilding>());
                IList<En5009062.Loc.IFloor>
                hasFloor = new List<En5009062.Loc.IFloor>(copyFrom.HasFloor
                .Select((propertyToCopy) =>
                    copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableFloor)
                ).ToList<En5009062.Loc.IMutableFloor>());
                IList<En5009062.Loc.ILocation>
                hasLocation = new List<En5009062.Loc.ILocation>(copyFrom.HasLocation
                .Select((propertyToCopy) =>
                    copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableLocation)
                ).ToList<En5009062.Loc.IMutableLocation>());
                IList<En5009062.Tag.ILocationUsage>
                hasLocationUsage = new List<En5009062.Tag.ILocationUsage>(copyFrom.HasLocationUsage
                .Select((propertyToCopy) =>
                    copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableLocationUsage)
                ).ToList<En5009062.Tag.IMutableLocationUsage>());
                IList<En5009062.Loc.IOutside>
                hasOutside = new List<En5009062.Loc.IOutside>(copyFrom.HasOutside
                .Select((propertyToCopy) =>
                    copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableOutside)
                ).ToList<En5009062.Loc.IMutableOutside>());
                IList<En5009062.Loc.IRoom>
                hasRoom = new List<En5009062.Loc.IRoom>(copyFrom.HasRoom
                .Select((propertyToCopy) =>
                    copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableRoom)
                ).ToList<En5009062.Loc.IMutableRoom>());
                IList<En5009062.Loc.IRoomSegment>
                hasRoomSegment = new List<En5009062.Loc.IRoomSegment>(copyFrom.HasRoomSegment
                .Select((propertyToCopy) =>
                    copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableRoomSegment)
                ).ToList<En5009062.Loc.IMutableRoomSegment>());
                IList<En5009062.Loc.ISiteSegment>
                hasSiteSegment = new List<En5009062.Loc.ISiteSegment>(copyFrom.HasSiteSegment
                .Select((propertyToCopy) =>
                    copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableSiteSegment)
                ).ToList<En5009062.Loc.IMutableSiteSegment>());
                IList<En5009062.Loc.ISpace>
                hasSpace = new List<En5009062.Loc.ISpace>(copyFrom.HasSpace
                .Select((propertyToCopy) =>
                    copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableSpace)
                ).ToList<En5009062.Loc.IMutableSpace>());
                // As in the other copy method, assignments come only after all the lists exist.
                copyInstance._additionalProperties = additionalproperties;
                copyInstance._iri = iri;
                copyInstance.Comment = comment;
                copyInstance.Description = description;
                copyInstance.Number = number;
                copyInstance.State = state;
                copyInstance.Title = title;
                copyInstance.ContainsEquipment = containsEquipment;
                copyInstance.HasAddress = hasAddress;
                copyInstance.HasAdjacentLocation = hasAdjacentLocation;
                copyInstance.HasApplicationFunction = hasApplicationFunction;
                copyInstance.HasBuilding = hasBuilding;
                copyInstance.HasFloor = hasFloor;
                copyInstance.HasLocation = hasLocation;
                copyInstance.HasLocationUsage = hasLocationUsage;
                copyInstance.HasOutside = hasOutside;
                copyInstance.HasRoom = hasRoom;
                copyInstance.HasRoomSegment = hasRoomSegment;
                copyInstance.HasSiteSegment = hasSiteSegment;
                copyInstance.HasSpace = hasSpace;
                // The returned copy holds only new lists, so later changes to its collections
                // leave the source's collections unchanged.
                return copyInstance;
            }
        }
    }
} // namespace En5009062.Loc
