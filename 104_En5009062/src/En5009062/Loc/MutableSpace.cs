/*
 * Holds one space of the location model as a mutable object. Its properties are plain fields, each
 * tagged with a predicate IRI and an order number. It exposes them both as writable lists and,
 * through explicit interface members, as read-only snapshots. Two copy paths build a new
 * MutableSpace: CopyToIMutableSpace reads from this instance and sorts each related entity by its
 * mutable or immutable interface, while CopyFromIImmutableSpace starts from an immutable space.
 * Both open or join a CopyToEntityScope, register the source and target pair before copying any
 * related list, and route every related entity through CopyOrReturnExistingCopy.
 * CopyToIImmutableSpace hands the immutable direction to ImmutableSpace, and the explicit
 * interface copy methods cast what these return.
 */
using Cyteza.Kim.Kim.AttributeAnnotations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace En5009062.Loc
{
    /// <summary>
    /// Each instance carries its own identifier in _iri; this class-level IRI attribute is type
    /// metadata, and none of the members below read it.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#Space")]
    public class MutableSpace : Cyteza.Kim.Kim.Predefined.UniqueKimInstance, IMutableSpace
    {
        /// <summary>
        /// Every list field holds exactly the reference given to the constructor or a setter, so
        /// the caller and this object share that list and edits through either side show in both.
        /// No field has a default value, so an instance made by the parameterless constructor has
        /// every field null until the copy methods assign them.
        /// </summary>
        private System.Collections.Generic.IList<System.ValueTuple<string, VDS.RDF.INode>> additionalproperties;
        private string iri;
        private System.Collections.Generic.IList<string> comment;
        private System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> description;
        /// <summary>
        /// number and state are the only non-list fields besides iri, and their getters return them
        /// without NullableHelper.Required, so Number and State can read back as null while every
        /// other property goes through that helper.
        /// </summary>
        private string number;
        private string state;
        private System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> title;
        private System.Collections.Generic.IList<En5009062.Core.IEquipment> containsEquipment;
        private System.Collections.Generic.IList<Vcard.Ns.IAddress> hasAddress;
        private System.Collections.Generic.IList<En5009062.Loc.ILocation> hasAdjacentLocation;
        private System.Collections.Generic.IList<En5009062.Core.IApplicationFunction> hasApplicationFunction;
        private System.Collections.Generic.IList<En5009062.Loc.IBuilding> hasBuilding;
        private System.Collections.Generic.IList<En5009062.Loc.IFloor> hasFloor;
        private System.Collections.Generic.IList<En5009062.Loc.ILocation> hasLocation;
        private System.Collections.Generic.IList<En5009062.Tag.ILocationUsage> hasLocationUsage;
        private System.Collections.Generic.IList<En5009062.Loc.IOutside> hasOutside;
        private System.Collections.Generic.IList<En5009062.Loc.IRoom> hasRoom;
        private System.Collections.Generic.IList<En5009062.Loc.IRoomSegment> hasRoomSegment;
        private System.Collections.Generic.IList<En5009062.Loc.ISiteSegment> hasSiteSegment;
        private System.Collections.Generic.IList<En5009062.Loc.ISpace> hasSpace;

        /// <summary>
        /// Stores each argument as given, with no copying and no null checks, so a list passed here
        /// stays the caller's list. A null argument is kept as it is and only meets
        /// NullableHelper.Required later, when the matching getter is read; Number and State have
        /// no such step.
        /// </summary>
        public MutableSpace(System.Collections.Generic.IList<System.ValueTuple<string, VDS.RDF.INode>> additionalproperties, string iri, System.Collections.Generic.IList<string> comment, System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> description, string number, string state, System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> title, System.Collections.Generic.IList<En5009062.Core.IEquipment> containsEquipment, System.Collections.Generic.IList<Vcard.Ns.IAddress> hasAddress, System.Collections.Generic.IList<En5009062.Loc.ILocation> hasAdjacentLocation, System.Collections.Generic.IList<En5009062.Core.IApplicationFunction> hasApplicationFunction, System.Collections.Generic.IList<En5009062.Loc.IBuilding> hasBuilding, System.Collections.Generic.IList<En5009062.Loc.IFloor> hasFloor, System.Collections.Generic.IList<En5009062.Loc.ILocation> hasLocation, System.Collections.Generic.IList<En5009062.Tag.ILocationUsage> hasLocationUsage, System.Collections.Generic.IList<En5009062.Loc.IOutside> hasOutside, System.Collections.Generic.IList<En5009062.Loc.IRoom> hasRoom, System.Collections.Generic.IList<En5009062.Loc.IRoomSegment> hasRoomSegment, System.Collections.Generic.IList<En5009062.Loc.ISiteSegment> hasSiteSegment, System.Collections.Generic.IList<En5009062.Loc.ISpace> hasSpace)
        {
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
        /// Used by the two copy methods in this class, which need an empty instance to register
        /// with the copy scope before any of its values exist; they then set every property through
        /// the public setters at the end of their scope block.
        /// </summary>
        private MutableSpace()
        {
        }

        /// <summary>
        /// Holds extra (name, node) pairs as a list of value tuples. The getter passes the field
        /// through NullableHelper.Required rather than returning it directly, and the setter stores
        /// the given list reference unchanged, with no copy.
        /// </summary>
        [Order(118)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public System.Collections.Generic.IList<System.ValueTuple<string, VDS.RDF.INode>> _additionalProperties
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(additionalproperties);
            }
            set
            {
                additionalproperties = value;
            }
        }

        /// <summary>
        /// Returns a snapshot: a new List is filled from the current list, so the tuples are copied
        /// by value but each INode inside is the same reference. Adding or removing pairs
        /// afterwards does not change a snapshot already handed out, and every read allocates a
        /// fresh list.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<(string, VDS.RDF.INode)> En5009062.Core.IThing._additionalProperties => new System.Collections.Generic.List<System.ValueTuple<string, VDS.RDF.INode>>(this._additionalProperties);

        /// <summary>
        /// The identifier of this instance; copies made by both copy methods take the same string,
        /// so a copy and its source report the same _iri.
        /// </summary>
        [Order(130)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(iri);
            }
            set
            {
                iri = value;
            }
        }

        /// <summary>
        /// Returns the public _iri, so this interface view also passes through
        /// NullableHelper.Required.
        /// </summary>
        string En5009062.Core.IThing._iri => this._iri;

        /// <summary>
        /// A plain list of strings; like the other list properties, it hands out the stored list
        /// itself, so callers can add to or remove from the instance's comments directly.
        /// </summary>
        [Order(142)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public System.Collections.Generic.IList<string> Comment
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(comment);
            }
            set
            {
                comment = value;
            }
        }

        /// <summary>
        /// The interface view copies the list on every read. If Comment holds ["a", "b"], this
        /// returns a new two-item collection; adding "c" to Comment later leaves that collection at
        /// two items, while a fresh read gives three.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<string> En5009062.Loc.ILocation.Comment => new System.Collections.Generic.List<string>(this.Comment);

        /// <summary>
        /// Holds language-tagged strings; the getter and setter follow the same shared-reference
        /// pattern as Comment.
        /// </summary>
        [Order(155)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(description);
            }
            set
            {
                description = value;
            }
        }

        /// <summary>
        /// The snapshot list is new, but each ILanguageTaggedString inside is the same object as in
        /// Description.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> En5009062.Core.IThing.Description => new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(this.Description);

        /// <summary>
        /// Plain pass-through with no NullableHelper call, so an unset Number reads as null instead
        /// of going through the check the list properties apply.
        /// </summary>
        [Order(168)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string Number
        {
            get
            {
                return number;
            }
            set
            {
                number = value;
            }
        }

        /// <summary>
        /// Returns the same value as the public Number, null included.
        /// </summary>
        string En5009062.Loc.ILocation.Number => this.Number;

        /// <summary>
        /// Same pass-through pattern as Number: a null state is returned as it is.
        /// </summary>
        [Order(181)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string State
        {
            get
            {
                return state;
            }
            set
            {
                state = value;
            }
        }

        /// <summary>
        /// Returns the same value as the public State, null included.
        /// </summary>
        string En5009062.Loc.ILocation.State => this.State;

        /// <summary>
        /// Language-tagged titles, stored and returned by reference like Description.
        /// </summary>
        [Order(194)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(title);
            }
            set
            {
                title = value;
            }
        }

        /// <summary>
        /// A fresh list on each read; the tagged-string elements are shared with Title.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> En5009062.Core.IThing.Title => new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(this.Title);

        /// <summary>
        /// From here on, the list properties hold references to other entities. The getter returns
        /// the live list, so adding equipment through it changes this space's own data.
        /// </summary>
        [Order(207)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
        public System.Collections.Generic.IList<En5009062.Core.IEquipment> ContainsEquipment
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(containsEquipment);
            }
            set
            {
                containsEquipment = value;
            }
        }

        /// <summary>
        /// Copies only the list: the snapshot has its own order and count, but every IEquipment in
        /// it is the same object held by ContainsEquipment.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IEquipment> En5009062.Loc.ILocation.ContainsEquipment => new System.Collections.Generic.List<En5009062.Core.IEquipment>(this.ContainsEquipment);

        /// <summary>
        /// Holds address entities from the Vcard namespace. The get and set rules match the other
        /// entity lists.
        /// </summary>
        [Order(219)]
        [Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
        public System.Collections.Generic.IList<Vcard.Ns.IAddress> HasAddress
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(hasAddress);
            }
            set
            {
                hasAddress = value;
            }
        }

        /// <summary>
        /// Shallow snapshot; the address objects are shared with HasAddress.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<Vcard.Ns.IAddress> En5009062.Loc.ILocation.HasAddress => new System.Collections.Generic.List<Vcard.Ns.IAddress>(this.HasAddress);

        /// <summary>
        /// Typed as ILocation, the same element type as HasLocation, but kept in a separate field,
        /// so one location can appear in either list or in both.
        /// </summary>
        [Order(231)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
        public System.Collections.Generic.IList<En5009062.Loc.ILocation> HasAdjacentLocation
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(hasAdjacentLocation);
            }
            set
            {
                hasAdjacentLocation = value;
            }
        }

        /// <summary>
        /// A new list each time it is read, holding the same ILocation references as
        /// HasAdjacentLocation.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<En5009062.Loc.ILocation> En5009062.Loc.ILocation.HasAdjacentLocation => new System.Collections.Generic.List<En5009062.Loc.ILocation>(this.HasAdjacentLocation);

        /// <summary>
        /// Application functions linked to this space; stored and returned by reference like the
        /// other entity lists.
        /// </summary>
        [Order(243)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
        public System.Collections.Generic.IList<En5009062.Core.IApplicationFunction> HasApplicationFunction
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(hasApplicationFunction);
            }
            set
            {
                hasApplicationFunction = value;
            }
        }

        /// <summary>
        /// Shallow snapshot of HasApplicationFunction.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IApplicationFunction> En5009062.Loc.ILocation.HasApplicationFunction => new System.Collections.Generic.List<En5009062.Core.IApplicationFunction>(this.HasApplicationFunction);

        /// <summary>
        /// Buildings linked to this space. Nothing here checks that the list is consistent with
        /// HasFloor, HasRoom or the other location lists.
        /// </summary>
        [Order(255)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
        public System.Collections.Generic.IList<En5009062.Loc.IBuilding> HasBuilding
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(hasBuilding);
            }
            set
            {
                hasBuilding = value;
            }
        }

        /// <summary>
        /// Shallow snapshot of HasBuilding.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<En5009062.Loc.IBuilding> En5009062.Loc.ILocation.HasBuilding => new System.Collections.Generic.List<En5009062.Loc.IBuilding>(this.HasBuilding);

        /// <summary>
        /// Floors linked to this space, using the same shared-reference getter and setter.
        /// </summary>
        [Order(267)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
        public System.Collections.Generic.IList<En5009062.Loc.IFloor> HasFloor
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(hasFloor);
            }
            set
            {
                hasFloor = value;
            }
        }

        /// <summary>
        /// Shallow snapshot of HasFloor.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<En5009062.Loc.IFloor> En5009062.Loc.ILocation.HasFloor => new System.Collections.Generic.List<En5009062.Loc.IFloor>(this.HasFloor);

        /// <summary>
        /// Second ILocation-typed list alongside HasAdjacentLocation; both are copied with the same
        /// type switch in CopyToIMutableSpace.
        /// </summary>
        [Order(279)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
        public System.Collections.Generic.IList<En5009062.Loc.ILocation> HasLocation
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(hasLocation);
            }
            set
            {
                hasLocation = value;
            }
        }

        /// <summary>
        /// Shallow snapshot of HasLocation.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<En5009062.Loc.ILocation> En5009062.Loc.ILocation.HasLocation => new System.Collections.Generic.List<En5009062.Loc.ILocation>(this.HasLocation);

        /// <summary>
        /// Element type comes from the Tag namespace rather than Loc or Core, unlike the other
        /// related-entity lists.
        /// </summary>
        [Order(291)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
        public System.Collections.Generic.IList<En5009062.Tag.ILocationUsage> HasLocationUsage
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(hasLocationUsage);
            }
            set
            {
                hasLocationUsage = value;
            }
        }

        /// <summary>
        /// Shallow snapshot of HasLocationUsage.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<En5009062.Tag.ILocationUsage> En5009062.Loc.ILocation.HasLocationUsage => new System.Collections.Generic.List<En5009062.Tag.ILocationUsage>(this.HasLocationUsage);

        /// <summary>
        /// Outside entities linked to this space, with the same get and set rules.
        /// </summary>
        [Order(303)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
        public System.Collections.Generic.IList<En5009062.Loc.IOutside> HasOutside
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(hasOutside);
            }
            set
            {
                hasOutside = value;
            }
        }

        /// <summary>
        /// Shallow snapshot of HasOutside.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<En5009062.Loc.IOutside> En5009062.Loc.ILocation.HasOutside => new System.Collections.Generic.List<En5009062.Loc.IOutside>(this.HasOutside);

        /// <summary>
        /// Rooms linked to this space, with the same get and set rules.
        /// </summary>
        [Order(315)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
        public System.Collections.Generic.IList<En5009062.Loc.IRoom> HasRoom
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(hasRoom);
            }
            set
            {
                hasRoom = value;
            }
        }

        /// <summary>
        /// Shallow snapshot of HasRoom.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<En5009062.Loc.IRoom> En5009062.Loc.ILocation.HasRoom => new System.Collections.Generic.List<En5009062.Loc.IRoom>(this.HasRoom);

        /// <summary>
        /// Room segments linked to this space, with the same get and set rules.
        /// </summary>
        [Order(327)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
        public System.Collections.Generic.IList<En5009062.Loc.IRoomSegment> HasRoomSegment
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(hasRoomSegment);
            }
            set
            {
                hasRoomSegment = value;
            }
        }

        /// <summary>
        /// Shallow snapshot of HasRoomSegment.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<En5009062.Loc.IRoomSegment> En5009062.Loc.ILocation.HasRoomSegment => new System.Collections.Generic.List<En5009062.Loc.IRoomSegment>(this.HasRoomSegment);

        /// <summary>
        /// Site segments linked to this space, with the same get and set rules.
        /// </summary>
        [Order(339)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
        public System.Collections.Generic.IList<En5009062.Loc.ISiteSegment> HasSiteSegment
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(hasSiteSegment);
            }
            set
            {
                hasSiteSegment = value;
            }
        }

        /// <summary>
        /// Shallow snapshot of HasSiteSegment.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<En5009062.Loc.ISiteSegment> En5009062.Loc.ILocation.HasSiteSegment => new System.Collections.Generic.List<En5009062.Loc.ISiteSegment>(this.HasSiteSegment);

        /// <summary>
        /// Elements are spaces themselves, so copying this list re-enters CopyToIMutableSpace or
        /// another space's copy method for each nested space. A space may even appear in its own
        /// list.
        /// </summary>
        [Order(351)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
        public System.Collections.Generic.IList<En5009062.Loc.ISpace> HasSpace
        {
            get
            {
                return Cyteza.Kim.Common.NullableHelper.Required(hasSpace);
            }
            set
            {
                hasSpace = value;
            }
        }

        /// <summary>
        /// Shallow snapshot of HasSpace; the nested spaces are not copied.
        /// </summary>
        System.Collections.Generic.IReadOnlyCollection<En5009062.Loc.ISpace> En5009062.Loc.ILocation.HasSpace => new System.Collections.Generic.List<En5009062.Loc.ISpace>(this.HasSpace);

        /// <summary>
        /// Builds a new MutableSpace. Plain values and text lists are copied shallowly, and every
        /// related entity is replaced by a mutable copy obtained through the shared copy scope.
        /// Each result list keeps the source order and count: three equipment items in give three
        /// copied items out, in the same positions.
        /// </summary>
        public En5009062.Loc.IMutableSpace CopyToIMutableSpace()
        {
            MutableSpace copyFrom = this;
            // Created empty through the private constructor; its fields stay null until the
            // assignments at the end of the scope block.
            MutableSpace copyTo = new MutableSpace();
            // The scope is disposed when this block ends. Nested copy methods reached from the
            // lambdas below, including CopyToIMutableSpace for spaces in HasSpace, call
            // GetOrCreateScope again while this block is still open.
            using (Cyteza.Kim.Kim.Predefined.CopyToEntityScope copyToEntityScope = Cyteza.Kim.Kim.Predefined.CopyToEntityScope.GetOrCreateScope())
            {
                // Registration happens before any related entity is copied. The pair is therefore
                // already in the scope when the nested CopyOrReturnExistingCopy calls below run,
                // including any that reach this same space again through HasSpace or a location
                // list.
                copyToEntityScope.RegisterCopy(copyFrom, copyTo);
                // The list is new, so adding pairs to the copy does not touch the source. The
                // INode references inside the tuples are shared.
                System.Collections.Generic.IList<(string, VDS.RDF.INode)> copytoAdditionalProperties = new System.Collections.Generic.List<System.ValueTuple<string, VDS.RDF.INode>>(copyFrom._additionalProperties);
                // Strings cannot be changed, so sharing the same reference for _iri, Number and
                // State keeps the copy independent of later edits to the source.
                string copytoIri = copyFrom._iri;
                // Comment, Description and Title each get a new list holding the same elements, so
                // list edits stay separate while the tagged-string objects are shared.
                System.Collections.Generic.IList<string> copytoComment = new System.Collections.Generic.List<string>(copyFrom.Comment);
                System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> copytoDescription = new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description);
                string copytoNumber = copyFrom.Number;
                string copytoState = copyFrom.State;
                System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> copytoTitle = new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title);
                // An element that implements IMutableEquipment takes the first branch and offers
                // its own CopyToIMutableEquipment as a method group, bound but not called here.
                // Any other element is cast to IImmutableEquipment with as; one that is neither
                // reaches InvalidOperationWhenNull as null. That check runs before
                // CopyOrReturnExistingCopy is called, because arguments are evaluated first. In
                // both branches the original element is the key, so equipment listed twice is
                // passed twice with the same key.
                System.Collections.Generic.IList<En5009062.Core.IEquipment> copytoContainsEquipment = new System.Collections.Generic.List<En5009062.Core.IEquipment>(copyFrom.ContainsEquipment.Select(propertyToCopy =>
                                                propertyToCopy is En5009062.Core.IMutableEquipment mutableEquipment
                                                    ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableEquipment.CopyToIMutableEquipment)
                                                    : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Core.IImmutableEquipment).CopyToIMutableEquipment)).ToList());
                // Same type switch as ContainsEquipment, applied to the Vcard address interfaces.
                // The new List and ToList enumerate the Select immediately, so every address copy
                // happens inside the open scope.
                System.Collections.Generic.IList<Vcard.Ns.IAddress> copytoHasAddress = new System.Collections.Generic.List<Vcard.Ns.IAddress>(copyFrom.HasAddress.Select(propertyToCopy =>
                                                propertyToCopy is Vcard.Ns.IMutableAddress mutableAddress
                                                    ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableAddress.CopyToIMutableAddress)
                                                    : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as Vcard.Ns.IImmutableAddress).CopyToIMutableAddress)).ToList());
                // The check uses En5009062.Loc.IMutableLocation, not the Core interface of the
                // same name that this class also implements.
                System.Collections.Generic.IList<En5009062.Loc.ILocation> copytoHasAdjacentLocation = new System.Collections.Generic.List<En5009062.Loc.ILocation>(copyFrom.HasAdjacentLocation.Select(propertyToCopy =>
                                                propertyToCopy is En5009062.Loc.IMutableLocation mutableLocation
                                                    ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableLocation.CopyToIMutableLocation)
                                                    : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Loc.IImmutableLocation).CopyToIMutableLocation)).ToList());
                // Same type switch for application functions: mutable elements copy themselves,
                // and anything else must be an IImmutableApplicationFunction.
                System.Collections.Generic.IList<En5009062.Core.IApplicationFunction> copytoHasApplicationFunction = new System.Collections.Generic.List<En5009062.Core.IApplicationFunction>(copyFrom.HasApplicationFunction.Select(propertyToCopy =>
                                                propertyToCopy is En5009062.Core.IMutableApplicationFunction mutableApplicationFunction
                                                    ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableApplicationFunction.CopyToIMutableApplicationFunction)
                                                    : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Core.IImmutableApplicationFunction).CopyToIMutableApplicationFunction)).ToList());
                System.Collections.Generic.IList<En5009062.Loc.IBuilding> copytoHasBuilding = new System.Collections.Generic.List<En5009062.Loc.IBuilding>(copyFrom.HasBuilding.Select(propertyToCopy =>
                                                propertyToCopy is En5009062.Loc.IMutableBuilding mutableBuilding
                                                    ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableBuilding.CopyToIMutableBuilding)
                                                    : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Loc.IImmutableBuilding).CopyToIMutableBuilding)).ToList());
                System.Collections.Generic.IList<En5009062.Loc.IFloor> copytoHasFloor = new System.Collections.Generic.List<En5009062.Loc.IFloor>(copyFrom.HasFloor.Select(propertyToCopy =>
                                                propertyToCopy is En5009062.Loc.IMutableFloor mutableFloor
                                                    ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableFloor.CopyToIMutableFloor)
                                                    : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Loc.IImmutableFloor).CopyToIMutableFloor)).ToList());
                // Same switch as HasAdjacentLocation. A location present in both lists goes to the
                // scope twice under the same key.
                System.Collections.Generic.IList<En5009062.Loc.ILocation> copytoHasLocation = new System.Collections.Generic.List<En5009062.Loc.ILocation>(copyFrom.HasLocation.Select(propertyToCopy =>
                                                propertyToCopy is En5009062.Loc.IMutableLocation mutableLocation
                                                    ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableLocation.CopyToIMutableLocation)
                                                    : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Loc.IImmutableLocation).CopyToIMutableLocation)).ToList());
                // Location usages from the Tag namespace follow the same mutable-or-immutable
                // branching.
                System.Collections.Generic.IList<En5009062.Tag.ILocationUsage> copytoHasLocationUsage = new System.Collections.Generic.List<En5009062.Tag.ILocationUsage>(copyFrom.HasLocationUsage.Select(propertyToCopy =>
                                                propertyToCopy is En5009062.Tag.IMutableLocationUsage mutableLocationUsage
                                                    ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableLocationUsage.CopyToIMutableLocationUsage)
                                                    : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Tag.IImmutableLocationUsage).CopyToIMutableLocationUsage)).ToList());
                System.Collections.Generic.IList<En5009062.Loc.IOutside> copytoHasOutside = new System.Collections.Generic.List<En5009062.Loc.IOutside>(copyFrom.HasOutside.Select(propertyToCopy =>
                                                propertyToCopy is En5009062.Loc.IMutableOutside mutableOutside
                                                    ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableOutside.CopyToIMutableOutside)
                                                    : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Loc.IImmutableOutside).CopyToIMutableOutside)).ToList());
                System.Collections.Generic.IList<En5009062.Loc.IRoom> copytoHasRoom = new System.Collections.Generic.List<En5009062.Loc.IRoom>(copyFrom.HasRoom.Select(propertyToCopy =>
                                                propertyToCopy is En5009062.Loc.IMutableRoom mutableRoom
                                                    ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableRoom.CopyToIMutableRoom)
                                                    : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Loc.IImmutableRoom).CopyToIMutableRoom)).ToList());
                System.Collections.Generic.IList<En5009062.Loc.IRoomSegment> copytoHasRoomSegment = new System.Collections.Generic.List<En5009062.Loc.IRoomSegment>(copyFrom.HasRoomSegment.Select(propertyToCopy =>
                                                propertyToCopy is En5009062.Loc.IMutableRoomSegment mutableRoomSegment
                                                    ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableRoomSegment.CopyToIMutableRoomSegment)
                                                    : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Loc.IImmutableRoomSegment).CopyToIMutableRoomSegment)).ToList());
                System.Collections.Generic.IList<En5009062.Loc.ISiteSegment> copytoHasSiteSegment = new System.Collections.Generic.List<En5009062.Loc.ISiteSegment>(copyFrom.HasSiteSegment.Select(propertyToCopy =>
                                                propertyToCopy is En5009062.Loc.IMutableSiteSegment mutableSiteSegment
                                                    ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableSiteSegment.CopyToIMutableSiteSegment)
                                                    : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Loc.IImmutableSiteSegment).CopyToIMutableSiteSegment)).ToList());
                // A MutableSpace element takes the first branch and runs this same method on
                // itself. It registers its own pair before copying its own lists, all within the
                // scope opened above.
                System.Collections.Generic.IList<En5009062.Loc.ISpace> copytoHasSpace = new System.Collections.Generic.List<En5009062.Loc.ISpace>(copyFrom.HasSpace.Select(propertyToCopy =>
                                                propertyToCopy is En5009062.Loc.IMutableSpace mutableSpace
                                                    ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableSpace.CopyToIMutableSpace)
                                                    : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Loc.IImmutableSpace).CopyToIMutableSpace)).ToList());
                // Assignment through the public setters stores the new lists directly. From here
                // the copy and the source share no list objects, though elements of Comment,
                // Description, Title and _additionalProperties are still shared.
                copyTo._additionalProperties = copytoAdditionalProperties;
                copyTo._iri = copytoIri;
                copyTo.Comment = copytoComment;
                copyTo.Description = copytoDescription;
                copyTo.Number = copytoNumber;
                copyTo.State = copytoState;
                copyTo.Title = copytoTitle;
                copyTo.ContainsEquipment = copytoContainsEquipment;
                copyTo.HasAddress = copytoHasAddress;
                copyTo.HasAdjacentLocation = copytoHasAdjacentLocation;
                copyTo.HasApplicationFunction = copytoHasApplicationFunction;
                copyTo.HasBuilding = copytoHasBuilding;
                copyTo.HasFloor = copytoHasFloor;
                copyTo.HasLocation = copytoHasLocation;
                copyTo.HasLocationUsage = copytoHasLocationUsage;
                copyTo.HasOutside = copytoHasOutside;
                copyTo.HasRoom = copytoHasRoom;
                copyTo.HasRoomSegment = copytoHasRoomSegment;
                copyTo.HasSiteSegment = copytoHasSiteSegment;
                copyTo.HasSpace = copytoHasSpace;
                // The returned object is always a new MutableSpace, which is why the explicit
                // casts to the mutable interfaces below succeed.
                return copyTo;
            }
        }

        /// <summary>
        /// The immutable direction is delegated entirely to ImmutableSpace.CopyFromIMutableSpace,
        /// which receives this instance as its source.
        /// </summary>
        public En5009062.Loc.IImmutableSpace CopyToIImmutableSpace()
        {
            return ImmutableSpace.CopyFromIMutableSpace(this);
        }

        /// <summary>
        /// Each explicit member answers an interface's copy request by running the full space copy
        /// and casting the result to that interface's return type. Every level of the interface
        /// hierarchy thus yields a complete space copy.
        /// </summary>
        En5009062.Loc.IImmutableLocation En5009062.Loc.IMutableLocation.CopyToIImmutableLocation() => (En5009062.Loc.IImmutableLocation)this.CopyToIImmutableSpace();

        /// <summary>
        /// This cast cannot fail: CopyToIMutableSpace returns a new MutableSpace, and this class
        /// implements En5009062.Loc.IMutableLocation, as this explicit member shows.
        /// </summary>
        En5009062.Loc.IMutableLocation En5009062.Loc.IMutableLocation.CopyToIMutableLocation() => (En5009062.Loc.IMutableLocation)this.CopyToIMutableSpace();

        /// <summary>
        /// En5009062.Core.IMutableLocation is a separate interface from the Loc one above. Both are
        /// implemented, and both route to the same space copy.
        /// </summary>
        En5009062.Core.IImmutableLocation En5009062.Core.IMutableLocation.CopyToIImmutableLocation() => (En5009062.Core.IImmutableLocation)this.CopyToIImmutableSpace();

        En5009062.Core.IMutableLocation En5009062.Core.IMutableLocation.CopyToIMutableLocation() => (En5009062.Core.IMutableLocation)this.CopyToIMutableSpace();

        /// <summary>
        /// The Core thing interface, again answered with a full space copy.
        /// </summary>
        En5009062.Core.IImmutableThing En5009062.Core.IMutableThing.CopyToIImmutableThing() => (En5009062.Core.IImmutableThing)this.CopyToIImmutableSpace();

        En5009062.Core.IMutableThing En5009062.Core.IMutableThing.CopyToIMutableThing() => (En5009062.Core.IMutableThing)this.CopyToIMutableSpace();

        /// <summary>
        /// The predefined Owl thing interface is distinct from the Core one; its copy requests also
        /// produce a whole space.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing() => (Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing)this.CopyToIImmutableSpace();

        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing() => (Cyteza.Kim.Kim.Predefined.Owl.IMutableThing)this.CopyToIMutableSpace();

        /// <summary>
        /// The generic entity copy requests from the predefined layer end in the same two
        /// space-level copy methods.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity() => (Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity)this.CopyToIImmutableSpace();

        Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity() => (Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity)this.CopyToIMutableSpace();

        /// <summary>
        /// Builds a mutable copy from an immutable space, the reverse direction of
        /// ImmutableSpace.CopyFromIMutableSpace. The steps mirror CopyToIMutableSpace, but each
        /// related entity is copied through its own CopyToIMutable method with no
        /// mutable-or-immutable branching.
        /// </summary>
        internal static En5009062.Loc.IMutableSpace CopyFromIImmutableSpace(En5009062.Loc.IImmutableSpace copyFrom)
        {
            // Empty target first, filled only after every list has been built.
            MutableSpace copyTo = new MutableSpace();
            // Opened or joined exactly as in CopyToIMutableSpace; nested copies reached from the
            // lambdas run while this block is open.
            using (Cyteza.Kim.Kim.Predefined.CopyToEntityScope copyToEntityScope = Cyteza.Kim.Kim.Predefined.CopyToEntityScope.GetOrCreateScope())
            {
                // The immutable source instance is the key registered for this copy, and
                // registration comes before any nested copy.
                copyToEntityScope.RegisterCopy(copyFrom, copyTo);
                // Each value is read through the IImmutableSpace interface, and a new List is
                // built from it, so the mutable copy gets lists it can change freely.
                System.Collections.Generic.IList<(string, VDS.RDF.INode)> copytoAdditionalProperties = new System.Collections.Generic.List<System.ValueTuple<string, VDS.RDF.INode>>(copyFrom._additionalProperties);
                // The same identifier string is carried over unchanged.
                string copytoIri = copyFrom._iri;
                System.Collections.Generic.IList<string> copytoComment = new System.Collections.Generic.List<string>(copyFrom.Comment);
                System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> copytoDescription = new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description);
                // Number and State are copied as they are, null included.
                string copytoNumber = copyFrom.Number;
                string copytoState = copyFrom.State;
                System.Collections.Generic.IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> copytoTitle = new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title);
                // The factory is a lambda that closes over the element, so CopyToIMutableEquipment
                // runs only if CopyOrReturnExistingCopy invokes it. The element itself is the
                // scope key.
                System.Collections.Generic.IList<En5009062.Core.IEquipment> copytoContainsEquipment = new System.Collections.Generic.List<En5009062.Core.IEquipment>(copyFrom.ContainsEquipment.Select(propertyToCopy =>
                                                             copyToEntityScope.CopyOrReturnExistingCopy(
                                        propertyToCopy,
                                        () => propertyToCopy.CopyToIMutableEquipment())).ToList());
                // Addresses follow the same pattern: the element is the key, and a lambda defers
                // its own copy call.
                System.Collections.Generic.IList<Vcard.Ns.IAddress> copytoHasAddress = new System.Collections.Generic.List<Vcard.Ns.IAddress>(copyFrom.HasAddress.Select(propertyToCopy =>
                                                             copyToEntityScope.CopyOrReturnExistingCopy(
                                        propertyToCopy,
                                        () => propertyToCopy.CopyToIMutableAddress())).ToList());
                // Adjacent locations and HasLocation both call CopyToIMutableLocation on each
                // element, so a location found in both lists is passed to the scope twice under
                // the same key.
                System.Collections.Generic.IList<En5009062.Loc.ILocation> copytoHasAdjacentLocation = new System.Collections.Generic.List<En5009062.Loc.ILocation>(copyFrom.HasAdjacentLocation.Select(propertyToCopy =>
                                                             copyToEntityScope.CopyOrReturnExistingCopy(
                                        propertyToCopy,
                                        () => propertyToCopy.CopyToIMutableLocation())).ToList());
                // Application functions use the same deferred-factory pattern.
                System.Collections.Generic.IList<En5009062.Core.IApplicationFunction> copytoHasApplicationFunction = new System.Collections.Generic.List<En5009062.Core.IApplicationFunction>(copyFrom.HasApplicationFunction.Select(propertyToCopy =>
                                                             copyToEntityScope.CopyOrReturnExistingCopy(
                                        propertyToCopy,
                                        () => propertyToCopy.CopyToIMutableApplicationFunction())).ToList());
                // Buildings use the same deferred-factory pattern.
                System.Collections.Generic.IList<En5009062.Loc.IBuilding> copytoHasBuilding = new System.Collections.Generic.List<En5009062.Loc.IBuilding>(copyFrom.HasBuilding.Select(propertyToCopy =>
                                                             copyToEntityScope.CopyOrReturnExistingCopy(
                                        propertyToCopy,
                                        () => propertyToCopy.CopyToIMutableBuilding())).ToList());
                // Floors use the same deferred-factory pattern.
                System.Collections.Generic.IList<En5009062.Loc.IFloor> copytoHasFloor = new System.Collections.Generic.List<En5009062.Loc.IFloor>(copyFrom.HasFloor.Select(propertyToCopy =>
                                                             copyToEntityScope.CopyOrReturnExistingCopy(
                                        propertyToCopy,
                                        () => propertyToCopy.CopyToIMutableFloor())).ToList());
                // Same factory and key pattern as HasAdjacentLocation.
                System.Collections.Generic.IList<En5009062.Loc.ILocation> copytoHasLocation = new System.Collections.Generic.List<En5009062.Loc.ILocation>(copyFrom.HasLocation.Select(propertyToCopy =>
                                                             copyToEntityScope.CopyOrReturnExistingCopy(
                                        propertyToCopy,
                                        () => propertyToCopy.CopyToIMutableLocation())).ToList());
                // Location usages use the same deferred-factory pattern, with the element type
                // from the Tag namespace.
                System.Collections.Generic.IList<En5009062.Tag.ILocationUsage> copytoHasLocationUsage = new System.Collections.Generic.List<En5009062.Tag.ILocationUsage>(copyFrom.HasLocationUsage.Select(propertyToCopy =>
                                                             copyToEntityScope.CopyOrReturnExistingCopy(
                                        propertyToCopy,
                                        () => propertyToCopy.CopyToIMutableLocationUsage())).ToList());
                // Outside entities use the same deferred-factory pattern.
                System.Collections.Generic.IList<En5009062.Loc.IOutside> copytoHasOutside = new System.Collections.Generic.List<En5009062.Loc.IOutside>(copyFrom.HasOutside.Select(propertyToCopy =>
                                                             copyToEntityScope.CopyOrReturnExistingCopy(
                                        propertyToCopy,
                                        () => propertyToCopy.CopyToIMutableOutside())).ToList());
                // Rooms use the same deferred-factory pattern.
                System.Collections.Generic.IList<En5009062.Loc.IRoom> copytoHasRoom = new System.Collections.Generic.List<En5009062.Loc.IRoom>(copyFrom.HasRoom.Select(propertyToCopy =>
                                                             copyToEntityScope.CopyOrReturnExistingCopy(
                                        propertyToCopy,
                                        () => propertyToCopy.CopyToIMutableRoom())).ToList());
                // Room segments use the same deferred-factory pattern.
                System.Collections.Generic.IList<En5009062.Loc.IRoomSegment> copytoHasRoomSegment = new System.Collections.Generic.List<En5009062.Loc.IRoomSegment>(copyFrom.HasRoomSegment.Select(propertyToCopy =>
                                                             copyToEntityScope.CopyOrReturnExistingCopy(
                                        propertyToCopy,
                                        () => propertyToCopy.CopyToIMutableRoomSegment())).ToList());
                // Site segments use the same deferred-factory pattern.
                System.Collections.Generic.IList<En5009062.Loc.ISiteSegment> copytoHasSiteSegment = new System.Collections.Generic.List<En5009062.Loc.ISiteSegment>(copyFrom.HasSiteSegment.Select(propertyToCopy =>
                                                             copyToEntityScope.CopyOrReturnExistingCopy(
                                        propertyToCopy,
                                        () => propertyToCopy.CopyToIMutableSiteSegment())).ToList());
                // Each nested space makes its own CopyToIMutableSpace call, which may start
                // further copies of that space's lists, all while this scope is open.
                System.Collections.Generic.IList<En5009062.Loc.ISpace> copytoHasSpace = new System.Collections.Generic.List<En5009062.Loc.ISpace>(copyFrom.HasSpace.Select(propertyToCopy =>
                                                             copyToEntityScope.CopyOrReturnExistingCopy(
                                        propertyToCopy,
                                        () => propertyToCopy.CopyToIMutableSpace())).ToList());
                // All values are assigned through the public setters only after every list exists.
                // The copy therefore ends up with its own list objects, distinct from those the
                // immutable source exposes.
                copyTo._additionalProperties = copytoAdditionalProperties;
                copyTo._iri = copytoIri;
                copyTo.Comment = copytoComment;
                copyTo.Description = copytoDescription;
                copyTo.Number = copytoNumber;
                copyTo.State = copytoState;
                copyTo.Title = copytoTitle;
                copyTo.ContainsEquipment = copytoContainsEquipment;
                copyTo.HasAddress = copytoHasAddress;
                copyTo.HasAdjacentLocation = copytoHasAdjacentLocation;
                copyTo.HasApplicationFunction = copytoHasApplicationFunction;
                copyTo.HasBuilding = copytoHasBuilding;
                copyTo.HasFloor = copytoHasFloor;
                copyTo.HasLocation = copytoHasLocation;
                copyTo.HasLocationUsage = copytoHasLocationUsage;
                copyTo.HasOutside = copytoHasOutside;
                copyTo.HasRoom = copytoHasRoom;
                copyTo.HasRoomSegment = copytoHasRoomSegment;
                copyTo.HasSiteSegment = copytoHasSiteSegment;
                copyTo.HasSpace = copytoHasSpace;
                // Returned as IMutableSpace, but the object is always a new MutableSpace created
                // by the private constructor.
                return copyTo;
            }
        }
    }
}
