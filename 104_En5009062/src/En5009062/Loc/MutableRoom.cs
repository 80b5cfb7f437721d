/*
 * Holds one room as a mutable object: each mapped property sits in a private field behind a public
 * read-write property, and the same values are offered again as read-only snapshots through
 * explicit interface members. The public constructor and the setters store the caller's lists and
 * strings without copying them, so this room and its caller share them. CopyToIMutableRoom and
 * CopyFromIImmutableRoom build a fresh MutableRoom through the private constructor. They register
 * it in a CopyToEntityScope, give every literal list a new list that holds the same items, and
 * send each referenced entity through that scope. CopyToIImmutableRoom hands off to ImmutableRoom,
 * and every explicit CopyTo member for a base interface routes to one of the two room copy
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Kim_Common = global::Cyteza.Kim.Common;
using Kim_Pre = global::Cyteza.Kim.Kim.Predefined;
using Kim_Owl = global::Cyteza.Kim.Kim.Predefined.Owl;
using Kim_Attr = global::Cyteza.Kim.Kim.AttributeAnnotations;
using Rdf_Mgmt = global::VDS.RDF;

namespace En5009062.Loc
{
    /// <summary>
    /// The Iri attribute ties the class to the room class of the loc schema. The class is not
    /// partial, so the private constructor at the end is reachable only from the two copy methods
    /// in this body.
    /// </summary>
    [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#Room")]
    public class MutableRoom : global::Cyteza.Kim.Kim.Predefined.UniqueKimInstance, IMutableRoom
    {
        /// <summary>
        /// Pairs of a predicate string and a dotNetRDF INode. A copy of this list duplicates each
        /// ValueTuple, but a tuple holds only a reference to its INode, so copies share the node
        /// objects.
        /// </summary>
        private global::System.Collections.Generic.IList<global::System.ValueTuple<string, global::VDS.RDF.INode>> additionalproperties;
        /// <summary>
        /// Identifier of the room. Both copy methods pass the same string reference across, since
        /// strings are immutable.
        /// </summary>
        private string iri;
        /// <summary>
        /// Plain string comments. Copies get a new list holding the same strings.
        /// </summary>
        private global::System.Collections.Generic.IList<string> comment;
        /// <summary>
        /// Language-tagged description entries. Copies get a new list, but the
        /// ILanguageTaggedString objects in it are shared.
        /// </summary>
        private global::System.Collections.Generic.IList<Kim_Common.TaggedString.Interfaces.ILanguageTaggedString> description;
        /// <summary>
        /// Unlike the list fields, this is read back with no NullableHelper call. A null stored
        /// here reaches callers of Number and of the ILocation view unchanged.
        /// </summary>
        private string number;
        /// <summary>
        /// Handled like number: returned exactly as stored, null included.
        /// </summary>
        private string state;
        /// <summary>
        /// Language-tagged titles, copied the same way as description: new list, shared entries.
        /// </summary>
        private global::System.Collections.Generic.IList<Kim_Common.TaggedString.Interfaces.ILanguageTaggedString> title;
        /// <summary>
        /// Equipment references. Unlike the literal lists, the copy methods copy each element
        /// through the entity scope instead of sharing it.
        /// </summary>
        private global::System.Collections.Generic.IList<global::En5009062.Core.IEquipment> containsEquipment;
        /// <summary>
        /// Address entities. Element copies go through IMutableAddress or IImmutableAddress,
        /// depending on which copy method runs.
        /// </summary>
        private global::System.Collections.Generic.IList<global::Vcard.Ns.IAddress> hasAddress;
        /// <summary>
        /// Adjacent locations, typed by the loc ILocation interface and copied element by element
        /// like the other entity lists.
        /// </summary>
        private global::System.Collections.Generic.IList<global::En5009062.Loc.ILocation> hasAdjacentLocation;
        /// <summary>
        /// Application functions of the core namespace, copied per element through the scope.
        /// </summary>
        private global::System.Collections.Generic.IList<global::En5009062.Core.IApplicationFunction> hasApplicationFunction;
        /// <summary>
        /// Buildings linked to this room. Each one is copied through the scope when the room is
        /// copied.
        /// </summary>
        private global::System.Collections.Generic.IList<global::En5009062.Loc.IBuilding> hasBuilding;
        /// <summary>
        /// Floors linked to this room. They are handled like the building list.
        /// </summary>
        private global::System.Collections.Generic.IList<global::En5009062.Loc.IFloor> hasFloor;
        /// <summary>
        /// Linked locations, using the same element type as hasAdjacentLocation. A location present
        /// in both lists is handed to the scope once from each list.
        /// </summary>
        private global::System.Collections.Generic.IList<global::En5009062.Loc.ILocation> hasLocation;
        /// <summary>
        /// Location usages from the tag namespace. This is the only reference list here whose
        /// element type lives outside the loc and core namespaces and the address type.
        /// </summary>
        private global::System.Collections.Generic.IList<global::En5009062.Tag.ILocationUsage> hasLocationUsage;
        /// <summary>
        /// Outside areas linked to this room, copied per element through the scope.
        /// </summary>
        private global::System.Collections.Generic.IList<global::En5009062.Loc.IOutside> hasOutside;
        /// <summary>
        /// Rooms linked to this room. Copying a mutable element here calls that element's own
        /// CopyToIMutableRoom.
        /// </summary>
        private global::System.Collections.Generic.IList<global::En5009062.Loc.IRoom> hasRoom;
        /// <summary>
        /// Room segments, copied per element through the scope.
        /// </summary>
        private global::System.Collections.Generic.IList<global::En5009062.Loc.IRoomSegment> hasRoomSegment;
        /// <summary>
        /// Site segments, copied per element through the scope.
        /// </summary>
        private global::System.Collections.Generic.IList<global::En5009062.Loc.ISiteSegment> hasSiteSegment;
        /// <summary>
        /// Spaces linked to this room. The explicit CopyToIMutableSpace member below shows that
        /// this class's own copies convert to IMutableSpace.
        /// </summary>
        private global::System.Collections.Generic.IList<global::En5009062.Loc.ISpace> hasSpace;

        /// <summary>
        /// Stores each of the twenty arguments in the field of the same name, one to one. No list
        /// is copied and nothing is tested for null, so later Add or Remove calls the caller makes
        /// on a passed list show through this room's properties and its read-only views.
        /// </summary>
        public MutableRoom(
            global::System.Collections.Generic.IList<global::System.ValueTuple<string, global::VDS.RDF.INode>> additionalproperties,
            string iri,
            global::System.Collections.Generic.IList<string> comment,
            global::System.Collections.Generic.IList<Kim_Common.TaggedString.Interfaces.ILanguageTaggedString> description,
            string number,
            string state,
            global::System.Collections.Generic.IList<Kim_Common.TaggedString.Interfaces.ILanguageTaggedString> title,
            global::System.Collections.Generic.IList<global::En5009062.Core.IEquipment> containsEquipment,
            global::System.Collections.Generic.IList<global::Vcard.Ns.IAddress> hasAddress,
            global::System.Collections.Generic.IList<global::En5009062.Loc.ILocation> hasAdjacentLocation,
            global::System.Collections.Generic.IList<global::En5009062.Core.IApplicationFunction> hasApplicationFunction,
            global::System.Collections.Generic.IList<global::En5009062.Loc.IBuilding> hasBuilding,
            global::System.Collections.Generic.IList<global::En5009062.Loc.IFloor> hasFloor,
            global::System.Collections.Generic.IList<global::En5009062.Loc.ILocation> hasLocation,
            global::System.Collections.Generic.IList<global::En5009062.Tag.ILocationUsage> hasLocationUsage,
            global::System.Collections.Generic.IList<global::En5009062.Loc.IOutside> hasOutside,
            global::System.Collections.Generic.IList<global::En5009062.Loc.IRoom> hasRoom,
            global::System.Collections.Generic.IList<global::En5009062.Loc.IRoomSegment> hasRoomSegment,
            global::System.Collections.Generic.IList<global::En5009062.Loc.ISiteSegment> hasSiteSegment,
            global::System.Collections.Generic.IList<global::En5009062.Loc.ISpace> hasSpace)
        {
            // Each assignment touches only its own field, so their order has no effect. A null
            // argument is stored as is and meets NullableHelper.Required only when the matching
            // getter is read.
            this.additionalproperties = additionalproperties;
            this.iri = iri;
            this.comment = comment;
            this.description = description;
            // Number and state are plain strings with no wrapping on either side. Whatever is
            // passed, null or empty, is what the properties later return.
            this.number = number;
            this.state = state;
            this.title = title;
            // From here on, every field holds entity references. The copy methods treat these
            // differently from the literal lists above.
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
        /// Like every mapped property in this class, it carries an Iri and an Order attribute. The
        /// Order values rise in declaration order, from 118 here in steps of 12 or 13 up to 351 on
        /// HasSpace.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://iot.cyteza.org/_additionalProperties")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(118)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        public global::System.Collections.Generic.IList<global::System.ValueTuple<string, global::VDS.RDF.INode>> _additionalProperties
        {
            // Reads pass the field through NullableHelper.Required instead of returning it
            // directly. This matters after the private constructor, where the field stays null
            // until a setter runs.
            get => Kim_Common.NullableHelper.Required(this.additionalproperties);
            // The setter keeps the given list object itself, null included. Nothing is copied and
            // nothing is checked.
            set => this.additionalproperties = value;
        }

        /// <summary>
        /// Read-only view for IThing. Each read builds a new List from the current contents, so the
        /// caller gets a snapshot that later edits to this room do not change. Each call costs one
        /// allocation and one pass over the list.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        System.Collections.Generic.IReadOnlyCollection<global::System.ValueTuple<string, global::VDS.RDF.INode>> global::En5009062.Core.IThing._additionalProperties => new List<global::System.ValueTuple<string, global::VDS.RDF.INode>>(this._additionalProperties);

        /// <summary>
        /// Order 130 places the identifier right after _additionalProperties among the mapped
        /// properties.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://iot.cyteza.org/_iri")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(130)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        public string _iri
        {
            // Same read path as the list properties. The stored string goes through
            // NullableHelper.Required before it is returned.
            get => Kim_Common.NullableHelper.Required(this.iri);
            // Any string, or null, is stored. Nothing here keeps the identifier stable once the
            // room has been registered or copied elsewhere.
            set => this.iri = value;
        }

        /// <summary>
        /// The IThing view returns exactly what the public _iri getter returns, so both go through
        /// the same Required call.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        string global::En5009062.Core.IThing._iri => this._iri;

        /// <summary>
        /// Besides its Iri and Order attributes, Comment carries a LiteralType attribute naming the
        /// XML Schema string type. Title and Description name the RDF Schema literal type instead.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(142)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        public global::System.Collections.Generic.IList<string> Comment
        {
            // Returns whatever NullableHelper.Required gives for the stored list.
            get => Kim_Common.NullableHelper.Required(this.comment);
            // Stores the caller's list as is. The copy methods use this setter to install their
            // freshly built lists.
            set => this.comment = value;
        }

        /// <summary>
        /// Snapshot for ILocation. For example, with two comments stored, the view holds those two
        /// strings even if a third is added to Comment afterwards.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        System.Collections.Generic.IReadOnlyCollection<string> global::En5009062.Loc.ILocation.Comment => new List<string>(this.Comment);

        /// <summary>
        /// Description is a list of language-tagged strings, so one room can hold a text per
        /// language.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://purl.org/dc/terms/description")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(155)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        public global::System.Collections.Generic.IList<Kim_Common.TaggedString.Interfaces.ILanguageTaggedString> Description
        {
            // Read through NullableHelper.Required, like the other list getters.
            get => Kim_Common.NullableHelper.Required(this.description);
            // Replacing the list here does not affect snapshots already taken through the IThing
            // view.
            set => this.description = value;
        }

        /// <summary>
        /// IThing view: a new List over the same ILanguageTaggedString objects on every read.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        System.Collections.Generic.IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> global::En5009062.Core.IThing.Description => new global::System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(this.Description);

        /// <summary>
        /// Number has no inheritdoc marker and no Required call. It is a plain pass-through to its
        /// field.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(168)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        public string Number
        {
            // Returns the field directly, so a room built with a null number reports null here.
            get => this.number;
            // Stores any value, null included.
            set => this.number = value;
        }

        /// <summary>
        /// The ILocation view returns the same string as the public property, with no snapshot
        /// needed because strings are immutable.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        string global::En5009062.Loc.ILocation.Number => this.Number;

        /// <summary>
        /// State is mapped the same way as Number: a single string with an Iri, a LiteralType and
        /// an Order.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(181)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        public string State
        {
            // Returned directly, null included, with no NullableHelper call.
            get => this.state;
            // Stores any value as given.
            set => this.state = value;
        }

        /// <summary>
        /// The ILocation view of State is the same string as the public property.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        string global::En5009062.Loc.ILocation.State => this.State;

        /// <summary>
        /// Title pairs with Description: both hold language-tagged strings of the RDF Schema
        /// literal type.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://purl.org/dc/terms/title")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(194)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        public global::System.Collections.Generic.IList<Kim_Common.TaggedString.Interfaces.ILanguageTaggedString> Title
        {
            // Read through NullableHelper.Required before returning.
            get => Kim_Common.NullableHelper.Required(this.title);
            // Stores the given list itself.
            set => this.title = value;
        }

        /// <summary>
        /// IThing view: each read is a fresh List snapshot of the current titles.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        System.Collections.Generic.IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> global::En5009062.Core.IThing.Title => new global::System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(this.Title);

        /// <summary>
        /// First of the reference properties. Its elements are entities that the copy methods copy
        /// through the entity scope rather than share.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(207)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        public global::System.Collections.Generic.IList<global::En5009062.Core.IEquipment> ContainsEquipment
        {
            // Read through NullableHelper.Required. Adding equipment to the returned list changes
            // this room only if Required hands back the stored list.
            get => Kim_Common.NullableHelper.Required(this.containsEquipment);
            // The setter replaces the whole list and keeps the caller's object.
            set => this.containsEquipment = value;
        }

        /// <summary>
        /// ILocation view: a new List holding the same IEquipment references. Only the list is new,
        /// not the equipment.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        System.Collections.Generic.IReadOnlyCollection<global::En5009062.Core.IEquipment> global::En5009062.Loc.ILocation.ContainsEquipment => new List<global::En5009062.Core.IEquipment>(this.ContainsEquipment);

        /// <summary>
        /// The address property uses an Iri from the vCard vocabulary, while the other reference
        /// properties use the loc or tag schemas.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(219)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        public global::System.Collections.Generic.IList<global::Vcard.Ns.IAddress> HasAddress
        {
            // Read through NullableHelper.Required.
            get => Kim_Common.NullableHelper.Required(this.hasAddress);
            // Stores the given list as is.
            set => this.hasAddress = value;
        }

        /// <summary>
        /// Snapshot of the current address references for ILocation readers.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        System.Collections.Generic.IReadOnlyCollection<global::Vcard.Ns.IAddress> global::En5009062.Loc.ILocation.HasAddress => new List<global::Vcard.Ns.IAddress>(this.HasAddress);

        /// <summary>
        /// Adjacent locations are typed by the loc ILocation interface, which this class's own
        /// explicit members implement.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(231)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        public global::System.Collections.Generic.IList<global::En5009062.Loc.ILocation> HasAdjacentLocation
        {
            // Read through NullableHelper.Required.
            get => Kim_Common.NullableHelper.Required(this.hasAdjacentLocation);
            // Stores the given list as is.
            set => this.hasAdjacentLocation = value;
        }

        /// <summary>
        /// A new List on each read, holding the same ILocation references.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        System.Collections.Generic.IReadOnlyCollection<global::En5009062.Loc.ILocation> global::En5009062.Loc.ILocation.HasAdjacentLocation => new List<global::En5009062.Loc.ILocation>(this.HasAdjacentLocation);

        /// <summary>
        /// Application functions come from the core namespace and are copied through
        /// IMutableApplicationFunction or IImmutableApplicationFunction.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(243)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        public global::System.Collections.Generic.IList<global::En5009062.Core.IApplicationFunction> HasApplicationFunction
        {
            // Read through NullableHelper.Required.
            get => Kim_Common.NullableHelper.Required(this.hasApplicationFunction);
            // Stores the given list as is.
            set => this.hasApplicationFunction = value;
        }

        /// <summary>
        /// ILocation snapshot of the application functions.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        System.Collections.Generic.IReadOnlyCollection<global::En5009062.Core.IApplicationFunction> global::En5009062.Loc.ILocation.HasApplicationFunction => new List<global::En5009062.Core.IApplicationFunction>(this.HasApplicationFunction);

        /// <summary>
        /// Buildings linked to this room, mapped by their own Iri with Order 255.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(255)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        public global::System.Collections.Generic.IList<global::En5009062.Loc.IBuilding> HasBuilding
        {
            // Read through NullableHelper.Required.
            get => Kim_Common.NullableHelper.Required(this.hasBuilding);
            // Stores the given list as is.
            set => this.hasBuilding = value;
        }

        /// <summary>
        /// ILocation snapshot of the building references.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        System.Collections.Generic.IReadOnlyCollection<global::En5009062.Loc.IBuilding> global::En5009062.Loc.ILocation.HasBuilding => new List<global::En5009062.Loc.IBuilding>(this.HasBuilding);

        /// <summary>
        /// Floors linked to this room, mapped with Order 267.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(267)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        public global::System.Collections.Generic.IList<global::En5009062.Loc.IFloor> HasFloor
        {
            // Read through NullableHelper.Required.
            get => Kim_Common.NullableHelper.Required(this.hasFloor);
            // Stores the given list as is.
            set => this.hasFloor = value;
        }

        /// <summary>
        /// ILocation snapshot of the floor references.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        System.Collections.Generic.IReadOnlyCollection<global::En5009062.Loc.IFloor> global::En5009062.Loc.ILocation.HasFloor => new List<global::En5009062.Loc.IFloor>(this.HasFloor);

        /// <summary>
        /// HasLocation shares its element type with HasAdjacentLocation but has a separate Iri,
        /// field and list.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(279)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        public global::System.Collections.Generic.IList<global::En5009062.Loc.ILocation> HasLocation
        {
            // Read through NullableHelper.Required.
            get => Kim_Common.NullableHelper.Required(this.hasLocation);
            // Stores the given list as is.
            set => this.hasLocation = value;
        }

        /// <summary>
        /// ILocation snapshot of the linked locations.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        System.Collections.Generic.IReadOnlyCollection<global::En5009062.Loc.ILocation> global::En5009062.Loc.ILocation.HasLocation => new List<global::En5009062.Loc.ILocation>(this.HasLocation);

        /// <summary>
        /// This property's Iri belongs to the tag schema even though the class is in the loc
        /// namespace.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(291)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        public global::System.Collections.Generic.IList<global::En5009062.Tag.ILocationUsage> HasLocationUsage
        {
            // Read through NullableHelper.Required.
            get => Kim_Common.NullableHelper.Required(this.hasLocationUsage);
            // Stores the given list as is.
            set => this.hasLocationUsage = value;
        }

        /// <summary>
        /// ILocation snapshot of the location usages.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        System.Collections.Generic.IReadOnlyCollection<global::En5009062.Tag.ILocationUsage> global::En5009062.Loc.ILocation.HasLocationUsage => new List<global::En5009062.Tag.ILocationUsage>(this.HasLocationUsage);

        /// <summary>
        /// Outside areas, mapped with Order 303.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(303)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        public global::System.Collections.Generic.IList<global::En5009062.Loc.IOutside> HasOutside
        {
            // Read through NullableHelper.Required.
            get => Kim_Common.NullableHelper.Required(this.hasOutside);
            // Stores the given list as is.
            set => this.hasOutside = value;
        }

        /// <summary>
        /// ILocation snapshot of the outside references.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        System.Collections.Generic.IReadOnlyCollection<global::En5009062.Loc.IOutside> global::En5009062.Loc.ILocation.HasOutside => new List<global::En5009062.Loc.IOutside>(this.HasOutside);

        /// <summary>
        /// Rooms linked to this room. When a linked room is mutable, copying this room calls into
        /// that room's own CopyToIMutableRoom.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(315)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        public global::System.Collections.Generic.IList<global::En5009062.Loc.IRoom> HasRoom
        {
            // Read through NullableHelper.Required.
            get => Kim_Common.NullableHelper.Required(this.hasRoom);
            // Stores the given list as is.
            set => this.hasRoom = value;
        }

        /// <summary>
        /// ILocation snapshot of the linked rooms.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        System.Collections.Generic.IReadOnlyCollection<global::En5009062.Loc.IRoom> global::En5009062.Loc.ILocation.HasRoom => new List<global::En5009062.Loc.IRoom>(this.HasRoom);

        /// <summary>
        /// Room segments, mapped with Order 327.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(327)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        public global::System.Collections.Generic.IList<global::En5009062.Loc.IRoomSegment> HasRoomSegment
        {
            // Read through NullableHelper.Required.
            get => Kim_Common.NullableHelper.Required(this.hasRoomSegment);
            // Stores the given list as is.
            set => this.hasRoomSegment = value;
        }

        /// <summary>
        /// ILocation snapshot of the room segments.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        System.Collections.Generic.IReadOnlyCollection<global::En5009062.Loc.IRoomSegment> global::En5009062.Loc.ILocation.HasRoomSegment => new List<global::En5009062.Loc.IRoomSegment>(this.HasRoomSegment);

        /// <summary>
        /// Site segments, mapped with Order 339.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(339)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        public global::System.Collections.Generic.IList<global::En5009062.Loc.ISiteSegment> HasSiteSegment
        {
            // Read through NullableHelper.Required.
            get => Kim_Common.NullableHelper.Required(this.hasSiteSegment);
            // Stores the given list as is.
            set => this.hasSiteSegment = value;
        }

        /// <summary>
        /// ILocation snapshot of the site segments.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        System.Collections.Generic.IReadOnlyCollection<global::En5009062.Loc.ISiteSegment> global::En5009062.Loc.ILocation.HasSiteSegment => new List<global::En5009062.Loc.ISiteSegment>(this.HasSiteSegment);

        /// <summary>
        /// Last mapped property, with the highest Order, 351.
        /// </summary>
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
        [global::Cyteza.Kim.Kim.AttributeAnnotations.Order(351)]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        public global::System.Collections.Generic.IList<global::En5009062.Loc.ISpace> HasSpace
        {
            // Read through NullableHelper.Required.
            get => Kim_Common.NullableHelper.Required(this.hasSpace);
            // Stores the given list as is.
            set => this.hasSpace = value;
        }

        /// <summary>
        /// ILocation snapshot of the spaces, built fresh on every read like the other views.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        System.Collections.Generic.IReadOnlyCollection<global::En5009062.Loc.ISpace> global::En5009062.Loc.ILocation.HasSpace => new List<global::En5009062.Loc.ISpace>(this.HasSpace);

        /// <inheritdoc/>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1629:Documentation text should end with a period", Justification = "Generated code.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1611:ElementParametersMustBeDocumented", Justification = "Generated code.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313", Justification = "Generated code.")]
        public IMutableRoom CopyToIMutableRoom()
        {
            // _from is this room. Every value below is read through the public getters, so each
            // list field passes through NullableHelper.Required before copying starts.
            var _from = this;
            // The private constructor leaves all twenty fields null. Each one is assigned below
            // before the copy is returned.
            var copy = new global::En5009062.Loc.MutableRoom();

            // Because of using var, the scope from GetOrCreateScope is disposed when this method
            // returns. Every element copy on the lines below runs while it is still open.
            using var copyToEntityScope = global::Cyteza.Kim.Kim.Predefined.CopyToEntityScope.GetOrCreateScope();
            // The pair of this room and its empty copy is recorded in the scope before any
            // reference list is walked. Every CopyOrReturnExistingCopy call below therefore runs
            // with this room's copy already registered.
            copyToEntityScope.RegisterCopy(_from, copy);
            // New list, same tuples. Editing the copy's list leaves this room's list alone, but
            // both point at the same INode objects.
            var copy_additionalProperties = new global::System.Collections.Generic.List<global::System.ValueTuple<string, global::VDS.RDF.INode>>(_from._additionalProperties);
            // Strings are immutable, so passing the same reference is a complete copy.
            var copy__iri = _from._iri;
            // The copy gets its own list of the same comment strings. For example, three comments
            // give a new three-item list.
            var copy_Comment = new global::System.Collections.Generic.List<string>(_from.Comment);
            // A new list over the same ILanguageTaggedString objects.
            var copy_Description = new global::System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(_from.Description);
            // Read directly. A null number stays null in the copy.
            var copy_Number = _from.Number;
            // Read directly, like Number.
            var copy_State = _from.State;
            // A new list over the same title objects.
            var copy_Title = new global::System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(_from.Title);
            // For each equipment element, an IMutableEquipment supplies its own
            // CopyToIMutableEquipment as the factory handed to the scope. Any other element is
            // cast with as to IImmutableEquipment, passed through
            // NullableHelper.InvalidOperationWhenNull, and that object's CopyToIMutableEquipment
            // becomes the factory. The scope is always keyed by the original element, and the List
            // constructor enumerates the query on this line, inside the open scope.
            var copy_ContainsEquipment = new System.Collections.Generic.List<global::En5009062.Core.IEquipment>(_from.ContainsEquipment.Select(propertyToCopy => (propertyToCopy as global::En5009062.Core.IMutableEquipment) is { } mutableUnionParts ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableUnionParts.CopyToIMutableEquipment) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Core.IImmutableEquipment).CopyToIMutableEquipment)).ToList());
            // Same two-way test for addresses, using the vCard IMutableAddress and
            // IImmutableAddress interfaces and their CopyToIMutableAddress methods.
            var copy_HasAddress = new System.Collections.Generic.List<Vcard.Ns.IAddress>(_from.HasAddress.Select(propertyToCopy => (propertyToCopy as global::Vcard.Ns.IMutableAddress) is { } mutableUnionParts ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableUnionParts.CopyToIMutableAddress) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::Vcard.Ns.IImmutableAddress).CopyToIMutableAddress)).ToList());
            // Adjacent locations are tested against the loc IMutableLocation and
            // IImmutableLocation interfaces.
            var copy_HasAdjacentLocation = new System.Collections.Generic.List<global::En5009062.Loc.ILocation>(_from.HasAdjacentLocation.Select(propertyToCopy => (propertyToCopy as global::En5009062.Loc.IMutableLocation) is { } mutableUnionParts ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableUnionParts.CopyToIMutableLocation) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Loc.IImmutableLocation).CopyToIMutableLocation)).ToList());
            // Application functions use the core IMutableApplicationFunction or
            // IImmutableApplicationFunction pair.
            var copy_HasApplicationFunction = new System.Collections.Generic.List<global::En5009062.Core.IApplicationFunction>(_from.HasApplicationFunction.Select(propertyToCopy => (propertyToCopy as global::En5009062.Core.IMutableApplicationFunction) is { } mutableUnionParts ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableUnionParts.CopyToIMutableApplicationFunction) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Core.IImmutableApplicationFunction).CopyToIMutableApplicationFunction)).ToList());
            // Buildings use IMutableBuilding or IImmutableBuilding.
            var copy_HasBuilding = new System.Collections.Generic.List<global::En5009062.Loc.IBuilding>(_from.HasBuilding.Select(propertyToCopy => (propertyToCopy as global::En5009062.Loc.IMutableBuilding) is { } mutableUnionParts ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableUnionParts.CopyToIMutableBuilding) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Loc.IImmutableBuilding).CopyToIMutableBuilding)).ToList());
            // Floors use IMutableFloor or IImmutableFloor.
            var copy_HasFloor = new System.Collections.Generic.List<global::En5009062.Loc.IFloor>(_from.HasFloor.Select(propertyToCopy => (propertyToCopy as global::En5009062.Loc.IMutableFloor) is { } mutableUnionParts ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableUnionParts.CopyToIMutableFloor) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Loc.IImmutableFloor).CopyToIMutableFloor)).ToList());
            // Same interfaces as the adjacent-location line. A location listed in both lists
            // reaches CopyOrReturnExistingCopy twice with the same key.
            var copy_HasLocation = new System.Collections.Generic.List<global::En5009062.Loc.ILocation>(_from.HasLocation.Select(propertyToCopy => (propertyToCopy as global::En5009062.Loc.IMutableLocation) is { } mutableUnionParts ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableUnionParts.CopyToIMutableLocation) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Loc.IImmutableLocation).CopyToIMutableLocation)).ToList());
            // Location usages use the tag namespace's IMutableLocationUsage or
            // IImmutableLocationUsage.
            var copy_HasLocationUsage = new System.Collections.Generic.List<global::En5009062.Tag.ILocationUsage>(_from.HasLocationUsage.Select(propertyToCopy => (propertyToCopy as global::En5009062.Tag.IMutableLocationUsage) is { } mutableUnionParts ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableUnionParts.CopyToIMutableLocationUsage) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Tag.IImmutableLocationUsage).CopyToIMutableLocationUsage)).ToList());
            // Outside areas use IMutableOutside or IImmutableOutside.
            var copy_HasOutside = new System.Collections.Generic.List<global::En5009062.Loc.IOutside>(_from.HasOutside.Select(propertyToCopy => (propertyToCopy as global::En5009062.Loc.IMutableOutside) is { } mutableUnionParts ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableUnionParts.CopyToIMutableOutside) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Loc.IImmutableOutside).CopyToIMutableOutside)).ToList());
            // A linked room that is a MutableRoom recurses into this same method on that instance.
            // That nested call gets its own scope handle from GetOrCreateScope while this one is
            // still open.
            var copy_HasRoom = new System.Collections.Generic.List<global::En5009062.Loc.IRoom>(_from.HasRoom.Select(propertyToCopy => (propertyToCopy as global::En5009062.Loc.IMutableRoom) is { } mutableUnionParts ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableUnionParts.CopyToIMutableRoom) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Loc.IImmutableRoom).CopyToIMutableRoom)).ToList());
            // Room segments use IMutableRoomSegment or IImmutableRoomSegment.
            var copy_HasRoomSegment = new System.Collections.Generic.List<global::En5009062.Loc.IRoomSegment>(_from.HasRoomSegment.Select(propertyToCopy => (propertyToCopy as global::En5009062.Loc.IMutableRoomSegment) is { } mutableUnionParts ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableUnionParts.CopyToIMutableRoomSegment) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Loc.IImmutableRoomSegment).CopyToIMutableRoomSegment)).ToList());
            // Site segments use IMutableSiteSegment or IImmutableSiteSegment.
            var copy_HasSiteSegment = new System.Collections.Generic.List<global::En5009062.Loc.ISiteSegment>(_from.HasSiteSegment.Select(propertyToCopy => (propertyToCopy as global::En5009062.Loc.IMutableSiteSegment) is { } mutableUnionParts ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableUnionParts.CopyToIMutableSiteSegment) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Loc.IImmutableSiteSegment).CopyToIMutableSiteSegment)).ToList());
            // Spaces use IMutableSpace or IImmutableSpace, the same interfaces whose explicit
            // members on this class route back to the room copy methods.
            var copy_HasSpace = new System.Collections.Generic.List<global::En5009062.Loc.ISpace>(_from.HasSpace.Select(propertyToCopy => (propertyToCopy as global::En5009062.Loc.IMutableSpace) is { } mutableUnionParts ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableUnionParts.CopyToIMutableSpace) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, global::Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Loc.IImmutableSpace).CopyToIMutableSpace)).ToList());
            // Assignment starts only after every value has been computed. The setters keep each
            // new list as is, so the copy owns these lists outright.
            copy._additionalProperties = copy_additionalProperties;
            copy._iri = copy__iri;
            copy.Comment = copy_Comment;
            copy.Description = copy_Description;
            // Number and State reach the copy exactly as read, including null.
            copy.Number = copy_Number;
            copy.State = copy_State;
            copy.Title = copy_Title;
            // From here on, the copy's reference lists hold the objects the scope returned, not
            // this room's elements.
            copy.ContainsEquipment = copy_ContainsEquipment;
            copy.HasAddress = copy_HasAddress;
            copy.HasAdjacentLocation = copy_HasAdjacentLocation;
            copy.HasApplicationFunction = copy_HasApplicationFunction;
            copy.HasBuilding = copy_HasBuilding;
            copy.HasFloor = copy_HasFloor;
            copy.HasLocation = copy_HasLocation;
            copy.HasLocationUsage = copy_HasLocationUsage;
            copy.HasOutside = copy_HasOutside;
            copy.HasRoom = copy_HasRoom;
            copy.HasRoomSegment = copy_HasRoomSegment;
            copy.HasSiteSegment = copy_HasSiteSegment;
            copy.HasSpace = copy_HasSpace;

            // The returned room shares no list object with this one. Literal items, tuples' INode
            // objects and strings are still shared.
            return copy;
        }

        /// <inheritdoc/>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1629:Documentation text should end with a period", Justification = "Generated code.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1611:ElementParametersMustBeDocumented", Justification = "Generated code.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313", Justification = "Generated code.")]
        public IImmutableRoom CopyToIImmutableRoom()
        {
            // Delegates entirely to ImmutableRoom.CopyFromIMutableRoom, passing this room as the
            // source.
            return ImmutableRoom.CopyFromIMutableRoom(this);
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        global::En5009062.Loc.IImmutableSpace global::En5009062.Loc.IMutableSpace.CopyToIImmutableSpace()
        {
            // Explicit IMutableSpace member. A caller holding this object as a space still gets a
            // full room copy, and the return compiles only because IImmutableRoom converts
            // implicitly to IImmutableSpace.
            return CopyToIImmutableRoom();
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        global::En5009062.Loc.IMutableSpace global::En5009062.Loc.IMutableSpace.CopyToIMutableSpace()
        {
            // Mutable counterpart: a space-typed caller gets a new MutableRoom, seen as
            // IMutableSpace.
            return CopyToIMutableRoom();
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        global::En5009062.Loc.IImmutableLocation global::En5009062.Loc.IMutableLocation.CopyToIImmutableLocation()
        {
            // For the loc IMutableLocation interface, the immutable copy is again a room.
            return CopyToIImmutableRoom();
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        global::En5009062.Loc.IMutableLocation global::En5009062.Loc.IMutableLocation.CopyToIMutableLocation()
        {
            // Loc IMutableLocation's mutable copy is the same CopyToIMutableRoom result.
            return CopyToIMutableRoom();
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        global::En5009062.Core.IImmutableLocation global::En5009062.Core.IMutableLocation.CopyToIImmutableLocation()
        {
            // The core namespace has its own IMutableLocation interface. It is routed to the same
            // immutable room copy as the loc one.
            return CopyToIImmutableRoom();
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        global::En5009062.Core.IMutableLocation global::En5009062.Core.IMutableLocation.CopyToIMutableLocation()
        {
            // Core IMutableLocation's mutable copy is also a MutableRoom.
            return CopyToIMutableRoom();
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        global::En5009062.Core.IImmutableThing global::En5009062.Core.IMutableThing.CopyToIImmutableThing()
        {
            // The core IMutableThing immutable copy is a room, so no copy made through this object
            // loses its room properties.
            return CopyToIImmutableRoom();
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        global::En5009062.Core.IMutableThing global::En5009062.Core.IMutableThing.CopyToIMutableThing()
        {
            // The core IMutableThing mutable copy comes from CopyToIMutableRoom.
            return CopyToIMutableRoom();
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
        {
            // The OWL IMutableThing interface is routed to the immutable room copy as well.
            return CopyToIImmutableRoom();
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
        {
            // The OWL IMutableThing mutable copy comes from CopyToIMutableRoom.
            return CopyToIMutableRoom();
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity()
        {
            // CopyToImmutableEntity for the ICodeGeneratedMutableEntity interface ends in the same
            // ImmutableRoom call as every other immutable CopyTo member here.
            return CopyToIImmutableRoom();
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:Property summary documentation must match accessors", Justification = "Not needed")]
        /// <inheritdoc/>
        global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity()
        {
            // CopyToMutableEntity returns the same kind of MutableRoom copy as every other mutable
            // CopyTo member here.
            return CopyToIMutableRoom();
        }

        /// <summary>
        /// Builds a MutableRoom from an immutable room using the same steps as CopyToIMutableRoom:
        /// empty room, scope, register the pair, compute every value, then assign. Being internal
        /// and static, it is reachable only from code in this assembly, which passes the source
        /// room in.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1629:Documentation text should end with a period", Justification = "Generated code.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1611:ElementParametersMustBeDocumented", Justification = "Generated code.")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313", Justification = "Generated code.")]
        internal static IMutableRoom CopyFromIImmutableRoom(IImmutableRoom copyFrom)
        {
            // Starts from the private constructor, so all fields are null until the assignments
            // below.
            var copy = new global::En5009062.Loc.MutableRoom();

            // The scope is disposed when this method returns. The element copies below all run
            // before that.
            using var copyToEntityScope = global::Cyteza.Kim.Kim.Predefined.CopyToEntityScope.GetOrCreateScope();
            // Registers the source immutable room against its new mutable copy before any
            // reference list is copied.
            copyToEntityScope.RegisterCopy(copyFrom, copy);
            // A new list over the same tuples, so INode objects are shared with the source.
            var copy_additionalProperties = new global::System.Collections.Generic.List<global::System.ValueTuple<string, global::VDS.RDF.INode>>(copyFrom._additionalProperties);
            // The identifier string is passed across unchanged.
            var copy__iri = copyFrom._iri;
            // New list, same comment strings.
            var copy_Comment = new global::System.Collections.Generic.List<string>(copyFrom.Comment);
            // New list, same tagged description entries.
            var copy_Description = new global::System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description);
            // Copied as read, null included.
            var copy_Number = copyFrom.Number;
            // Copied as read, null included.
            var copy_State = copyFrom.State;
            // New list, same tagged title entries.
            var copy_Title = new global::System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title);
            // With no mutable-or-immutable test, each element's own CopyToIMutableEquipment is the
            // factory passed to the scope. The explicit cast to IMutableEquipment throws
            // InvalidCastException if the scope returns an object of another type.
            var copy_ContainsEquipment = new System.Collections.Generic.List<global::En5009062.Core.IEquipment>(copyFrom.ContainsEquipment.Select(propertyToCopy => (global::En5009062.Core.IMutableEquipment)copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipment)).ToList());
            // Addresses follow the same pattern, cast to IMutableAddress.
            var copy_HasAddress = new System.Collections.Generic.List<Vcard.Ns.IAddress>(copyFrom.HasAddress.Select(propertyToCopy => (Vcard.Ns.IMutableAddress)copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableAddress)).ToList());
            // Adjacent locations are cast to the loc IMutableLocation.
            var copy_HasAdjacentLocation = new System.Collections.Generic.List<global::En5009062.Loc.ILocation>(copyFrom.HasAdjacentLocation.Select(propertyToCopy => (global::En5009062.Loc.IMutableLocation)copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableLocation)).ToList());
            // Application functions are cast to IMutableApplicationFunction.
            var copy_HasApplicationFunction = new System.Collections.Generic.List<global::En5009062.Core.IApplicationFunction>(copyFrom.HasApplicationFunction.Select(propertyToCopy => (global::En5009062.Core.IMutableApplicationFunction)copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableApplicationFunction)).ToList());
            // Buildings are cast to IMutableBuilding.
            var copy_HasBuilding = new System.Collections.Generic.List<global::En5009062.Loc.IBuilding>(copyFrom.HasBuilding.Select(propertyToCopy => (global::En5009062.Loc.IMutableBuilding)copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableBuilding)).ToList());
            // Floors are cast to IMutableFloor.
            var copy_HasFloor = new System.Collections.Generic.List<global::En5009062.Loc.IFloor>(copyFrom.HasFloor.Select(propertyToCopy => (global::En5009062.Loc.IMutableFloor)copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableFloor)).ToList());
            // Linked locations use the same cast as adjacent locations, so one location in both
            // lists is passed to the scope twice.
            var copy_HasLocation = new System.Collections.Generic.List<global::En5009062.Loc.ILocation>(copyFrom.HasLocation.Select(propertyToCopy => (global::En5009062.Loc.IMutableLocation)copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableLocation)).ToList());
            // Location usages are cast to the tag namespace's IMutableLocationUsage.
            var copy_HasLocationUsage = new System.Collections.Generic.List<global::En5009062.Tag.ILocationUsage>(copyFrom.HasLocationUsage.Select(propertyToCopy => (global::En5009062.Tag.IMutableLocationUsage)copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableLocationUsage)).ToList());
            // Outside areas are cast to IMutableOutside.
            var copy_HasOutside = new System.Collections.Generic.List<global::En5009062.Loc.IOutside>(copyFrom.HasOutside.Select(propertyToCopy => (global::En5009062.Loc.IMutableOutside)copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableOutside)).ToList());
            // A linked room copies through its own CopyToIMutableRoom and is cast to IMutableRoom.
            var copy_HasRoom = new System.Collections.Generic.List<global::En5009062.Loc.IRoom>(copyFrom.HasRoom.Select(propertyToCopy => (global::En5009062.Loc.IMutableRoom)copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableRoom)).ToList());
            // Room segments are cast to IMutableRoomSegment.
            var copy_HasRoomSegment = new System.Collections.Generic.List<global::En5009062.Loc.IRoomSegment>(copyFrom.HasRoomSegment.Select(propertyToCopy => (global::En5009062.Loc.IMutableRoomSegment)copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableRoomSegment)).ToList());
            // Site segments are cast to IMutableSiteSegment.
            var copy_HasSiteSegment = new System.Collections.Generic.List<global::En5009062.Loc.ISiteSegment>(copyFrom.HasSiteSegment.Select(propertyToCopy => (global::En5009062.Loc.IMutableSiteSegment)copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableSiteSegment)).ToList());
            // Spaces are cast to IMutableSpace.
            var copy_HasSpace = new System.Collections.Generic.List<global::En5009062.Loc.ISpace>(copyFrom.HasSpace.Select(propertyToCopy => (global::En5009062.Loc.IMutableSpace)copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableSpace)).ToList());
            // The setters store the freshly built lists. None of them is the source room's list.
            copy._additionalProperties = copy_additionalProperties;
            copy._iri = copy__iri;
            copy.Comment = copy_Comment;
            copy.Description = copy_Description;
            // Number and State may carry null straight across from the source.
            copy.Number = copy_Number;
            copy.State = copy_State;
            copy.Title = copy_Title;
            copy.ContainsEquipment = copy_ContainsEquipment;
            copy.HasAddress = copy_HasAddress;
            copy.HasAdjacentLocation = copy_HasAdjacentLocation;
            copy.HasApplicationFunction = copy_HasApplicationFunction;
            copy.HasBuilding = copy_HasBuilding;
            copy.HasFloor = copy_HasFloor;
            copy.HasLocation = copy_HasLocation;
            copy.HasLocationUsage = copy_HasLocationUsage;
            copy.HasOutside = copy_HasOutside;
            copy.HasRoom = copy_HasRoom;
            copy.HasRoomSegment = copy_HasRoomSegment;
            copy.HasSiteSegment = copy_HasSiteSegment;
            copy.HasSpace = copy_HasSpace;

            // Returned as IMutableRoom. The source immutable room is left as it was, since it is
            // only read.
            return copy;
        }

        /// <summary>
        /// Used only by the two copy methods above. Because it leaves every field null, each list
        /// getter would hand NullableHelper.Required a null field if read before those methods
        /// assign it.
        /// </summary>
        private MutableRoom()
        {
        }
    }
}
