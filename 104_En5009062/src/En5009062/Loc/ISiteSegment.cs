/*
 * Defines the site segment entity in three forms: a read-only interface, a mutable interface, and
 * a mutable class that keeps each property in a nullable backing field. Through its public
 * properties the class hands out its own lists. Through the read-only interface members it returns
 * a fresh list snapshot on every access. Copying goes through a CopyToEntityScope: the new
 * instance is registered against its source first, then plain-valued lists are copied shallowly
 * and each related entity is passed to the scope, and only then are all values assigned to the new
 * instance. Every base-interface copy method forwards to the two site-segment copy methods.
 */
#nullable enable

using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Common;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using VDS.RDF;
using Cyteza.Kim.Kim.Predefined;
using En5009062.Core;
using Vcard.Ns;
using En5009062.Tag;

namespace En5009062.Loc
{

    /// <summary>
    /// A site segment is a referable entity of a sub-site with its own name. Properties listed in table loc-010 describe the properties of this type. It must be assigned to exactly one site.
    /// </summary>
    [AbstractEntityStatus(true)]
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#SiteSegment")]
    public partial interface ISiteSegment
        : Loc.ILocation
    {
    }

    /// <summary>
    /// A site segment is a referable entity of a sub-site with its own name. Properties listed in table loc-010 describe the properties of this type. It must be assigned to exactly one site.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#SiteSegment")]
    public interface IMutableSiteSegment
        : Loc.ISiteSegment, Loc.IMutableLocation
    {
        /// <summary>
        /// Converts to an instance of an immutable entity. 
        /// </summary>
        public new IImmutableSiteSegment CopyToIImmutableSiteSegment();

        /// <summary>
        /// Converts to a new instance of the same type, which shares all references to the same property values (like a shallow copy).
        /// </summary>
        public new IMutableSiteSegment CopyToIMutableSiteSegment();
    }

    /// <summary>
    /// A site segment is a referable entity of a sub-site with its own name. Properties listed in table loc-010 describe the properties of this type. It must be assigned to exactly one site.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#SiteSegment")]
    public partial class MutableSiteSegment
        : UniqueKimInstance, Loc.IMutableSiteSegment
    {

        /// <summary>
        /// Stores each argument as given, with no null checks and no copying, so the instance
        /// shares the caller's lists: an Add on a passed list later is visible through this entity,
        /// and the reverse. Every parameter is nullable, so a caller can leave any property unset.
        /// Number and State then read back as null, while the other properties read their null
        /// field through Required().
        /// </summary>
        public MutableSiteSegment(IList<(string NameSpaceAndPropertyName, INode ValueNNode)>? additionalproperties, string? iri, IList<string>? comment, IList<ILanguageTaggedString>? description, string? number, string? state, IList<ILanguageTaggedString>? title, IList<En5009062.Core.IEquipment>? containsEquipment, IList<Vcard.Ns.IAddress>? hasAddress, IList<Loc.ILocation>? hasAdjacentLocation, IList<En5009062.Core.IApplicationFunction>? hasApplicationFunction, IList<IBuilding>? hasBuilding, IList<IFloor>? hasFloor, IList<Loc.ILocation>? hasLocation, IList<En5009062.Tag.ILocationUsage>? hasLocationUsage, IList<IOutside>? hasOutside, IList<IRoom>? hasRoom, IList<IRoomSegment>? hasRoomSegment, IList<Loc.ISiteSegment>? hasSiteSegment, IList<ISpace>? hasSpace)
        {
            // Assignments run in declaration order, but none depends on another, so reordering
            // them changes nothing.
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
        /// Leaves all twenty backing fields null. The copy methods below create their target with
        /// it and fill every field through the property setters before returning the instance.
        /// </summary>
        private MutableSiteSegment()
        {
        }

        /// <summary>
        /// Additional properties are properties which are not namespace-known by the application, but which occurred within the parsed data.
        /// </summary>
        [Order(118)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IList<(string, INode)> _additionalProperties { get => this.additionalproperties.Required(); set => this.additionalproperties = value; }

        /// <summary>
        /// The read-only view copies the list into a new List on every access, so each call
        /// allocates and the caller gets a snapshot of that moment. For example, if two entries are
        /// present when the snapshot is taken and a third is added afterwards, the snapshot still
        /// has Count 2. Changes to the snapshot never reach this entity. The same pattern repeats
        /// for every list-valued interface member below.
        /// </summary>
        IReadOnlyCollection<(string, INode)> En5009062.Core.IThing._additionalProperties => new List<(string NameSpaceAndPropertyName, INode ValueNNode)>(_additionalProperties);

        /// <summary>
        /// The Iri defines the unique identifier by which the entity is known to the outside world...
        /// </summary>
        [Order(130)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get => this.iri.Required(); set => this.iri = value; }

        /// <summary>
        /// Strings are returned unchanged here; no snapshot is needed, since a string cannot be
        /// altered.
        /// </summary>
        string En5009062.Core.IThing._iri => _iri;

        /// <summary>
        /// Comments might help to inform applications on the meaning of this obligation or to document the decisions for including this obligation. Any content can be used. Tools might filter the content of this property.
        /// </summary>
        [Order(142)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public IList<string> Comment { get => this.comment.Required(); set => this.comment = value; }

        /// <summary>
        /// A fresh List of the same comment strings, so reading Comment through ILocation twice
        /// gives two distinct list objects with equal contents.
        /// </summary>
        IReadOnlyCollection<string> Loc.ILocation.Comment => new List<string>(Comment);

        /// <summary>
        /// A free description of the context, more detailed than allowed by the name. You should not enter very long content.
        /// </summary>
        [Order(155)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Description { get => this.description.Required(); set => this.description = value; }

        /// <summary>
        /// Only the list is new; the ILanguageTaggedString objects inside are the same instances
        /// this entity holds.
        /// </summary>
        IReadOnlyCollection<ILanguageTaggedString> En5009062.Core.IThing.Description => new List<ILanguageTaggedString>(Description);

        /// <summary>
        /// A unique technical name within the project.
        /// </summary>
        [Order(168)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string? Number { get => this.number; set => this.number = value; }

        /// <summary>
        /// Number is optional. Unlike the list properties, its getter reads the field directly, so
        /// an unset value comes back as null instead of passing through Required().
        /// </summary>
        string? Loc.ILocation.Number => Number;

        /// <summary>
        /// An enumerated value defines which state the entity is in from a design to commissioning point of view.
        /// </summary>
        [Order(181)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string? State { get => this.state; set => this.state = value; }

        /// <summary>
        /// State behaves like Number: it is nullable and is returned as stored, with no wrapping.
        /// </summary>
        string? Loc.ILocation.State => State;

        /// <summary>
        /// A short name of the context which is used, for example, when tools wish to identify the context.
        /// </summary>
        [Order(194)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Title { get => this.title.Required(); set => this.title = value; }

        /// <summary>
        /// Title is snapshotted like Description, so both language-tagged lists stay independent of
        /// later edits made through the mutable properties.
        /// </summary>
        IReadOnlyCollection<ILanguageTaggedString> En5009062.Core.IThing.Title => new List<ILanguageTaggedString>(Title);

        /// <summary>
        /// A relation to an instance of Cyteza.Ontology.KG.En5009062.Core.Equipment , which is directly part of this entity.
        /// </summary>
        [Order(207)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
        public IList<En5009062.Core.IEquipment> ContainsEquipment { get => this.containsEquipment.Required(); set => this.containsEquipment = value; }

        /// <summary>
        /// Only the list is copied: the equipment objects in the snapshot are the instances this
        /// entity holds, so a change made to one of them through a mutable reference is still
        /// visible here.
        /// </summary>
        IReadOnlyCollection<En5009062.Core.IEquipment> Loc.ILocation.ContainsEquipment => new List<En5009062.Core.IEquipment>(ContainsEquipment);

        /// <summary>
        /// A relation to an instance of Cyteza.Ontology.KG.Vcard.Address , which is directly part of this entity.
        /// </summary>
        [Order(219)]
        [Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
        public IList<Vcard.Ns.IAddress> HasAddress { get => this.hasAddress.Required(); set => this.hasAddress = value; }

        IReadOnlyCollection<Vcard.Ns.IAddress> Loc.ILocation.HasAddress => new List<Vcard.Ns.IAddress>(HasAddress);

        /// <summary>
        /// A relation to an instance of Cyteza.Ontology.KG.En5009062.Loc.Location , which is directly part of this entity.
        /// </summary>
        [Order(231)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
        public IList<Loc.ILocation> HasAdjacentLocation { get => this.hasAdjacentLocation.Required(); set => this.hasAdjacentLocation = value; }

        /// <summary>
        /// HasAdjacentLocation and HasLocation share the element type ILocation, so the same
        /// location may appear in both. Each snapshot is built separately.
        /// </summary>
        IReadOnlyCollection<Loc.ILocation> Loc.ILocation.HasAdjacentLocation => new List<Loc.ILocation>(HasAdjacentLocation);

        /// <summary>
        /// A relation to an instance of Cyteza.Ontology.KG.En5009062.Core.ApplicationFunction , which is directly part of this entity.
        /// </summary>
        [Order(243)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
        public IList<En5009062.Core.IApplicationFunction> HasApplicationFunction { get => this.hasApplicationFunction.Required(); set => this.hasApplicationFunction = value; }

        IReadOnlyCollection<En5009062.Core.IApplicationFunction> Loc.ILocation.HasApplicationFunction => new List<En5009062.Core.IApplicationFunction>(HasApplicationFunction);

        /// <summary>
        /// A relation to an instance of Cyteza.Ontology.KG.En5009062.Loc.Building , which is directly part of this entity.
        /// </summary>
        [Order(255)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
        public IList<IBuilding> HasBuilding { get => this.hasBuilding.Required(); set => this.hasBuilding = value; }

        IReadOnlyCollection<IBuilding> Loc.ILocation.HasBuilding => new List<IBuilding>(HasBuilding);

        /// <summary>
        /// A relation to an instance of Cyteza.Ontology.KG.En5009062.Loc.Floor , which is directly part of this entity.
        /// </summary>
        [Order(267)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
        public IList<IFloor> HasFloor { get => this.hasFloor.Required(); set => this.hasFloor = value; }

        IReadOnlyCollection<IFloor> Loc.ILocation.HasFloor => new List<IFloor>(HasFloor);

        /// <summary>
        /// A relation to an instance of Cyteza.Ontology.KG.En5009062.Loc.Location , which is directly part of this entity.
        /// </summary>
        [Order(279)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
        public IList<Loc.ILocation> HasLocation { get => this.hasLocation.Required(); set => this.hasLocation = value; }

        /// <summary>
        /// Returns a snapshot of HasLocation distinct from the HasAdjacentLocation one, even when
        /// the two hold the same entries.
        /// </summary>
        IReadOnlyCollection<Loc.ILocation> Loc.ILocation.HasLocation => new List<Loc.ILocation>(HasLocation);

        /// <summary>
        /// A relation to an instance of Cyteza.Ontology.KG.En5009062.Tag.LocationUsage , which is directly part of this entity.
        /// </summary>
        [Order(291)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
        public IList<En5009062.Tag.ILocationUsage> HasLocationUsage { get => this.hasLocationUsage.Required(); set => this.hasLocationUsage = value; }

        IReadOnlyCollection<En5009062.Tag.ILocationUsage> Loc.ILocation.HasLocationUsage => new List<En5009062.Tag.ILocationUsage>(HasLocationUsage);

        /// <summary>
        /// A relation to an instance of Cyteza.Ontology.KG.En5009062.Loc.Outside , which is directly part of this entity.
        /// </summary>
        [Order(303)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
        public IList<IOutside> HasOutside { get => this.hasOutside.Required(); set => this.hasOutside = value; }

        IReadOnlyCollection<IOutside> Loc.ILocation.HasOutside => new List<IOutside>(HasOutside);

        /// <summary>
        /// A relation to an instance of Cyteza.Ontology.KG.En5009062.Loc.Room , which is directly part of this entity.
        /// </summary>
        [Order(315)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
        public IList<IRoom> HasRoom { get => this.hasRoom.Required(); set => this.hasRoom = value; }

        IReadOnlyCollection<IRoom> Loc.ILocation.HasRoom => new List<IRoom>(HasRoom);

        /// <summary>
        /// A relation to an instance of Cyteza.Ontology.KG.En5009062.Loc.RoomSegment , which is directly part of this entity.
        /// </summary>
        [Order(327)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
        public IList<IRoomSegment> HasRoomSegment { get => this.hasRoomSegment.Required(); set => this.hasRoomSegment = value; }

        IReadOnlyCollection<IRoomSegment> Loc.ILocation.HasRoomSegment => new List<IRoomSegment>(HasRoomSegment);

        /// <summary>
        /// A relation to an instance of Cyteza.Ontology.KG.En5009062.Loc.SiteSegment , which is directly part of this entity.
        /// </summary>
        [Order(339)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
        public IList<Loc.ISiteSegment> HasSiteSegment { get => this.hasSiteSegment.Required(); set => this.hasSiteSegment = value; }

        /// <summary>
        /// HasSiteSegment holds other site segments, and nothing here stops it from holding this
        /// instance. That is why the copy methods pass these entries through the copy scope like
        /// any other related entity.
        /// </summary>
        IReadOnlyCollection<Loc.ISiteSegment> Loc.ILocation.HasSiteSegment => new List<Loc.ISiteSegment>(HasSiteSegment);

        /// <summary>
        /// A relation to an instance of Cyteza.Ontology.KG.En5009062.Loc.Space , which is directly part of this entity.
        /// </summary>
        [Order(351)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
        public IList<ISpace> HasSpace { get => this.hasSpace.Required(); set => this.hasSpace = value; }

        /// <summary>
        /// The last snapshot member. Every collection exposed through ILocation or IThing follows
        /// the same copy-on-read rule.
        /// </summary>
        IReadOnlyCollection<ISpace> Loc.ILocation.HasSpace => new List<ISpace>(HasSpace);

        /// <summary>
        /// The backing fields stay null until a public constructor argument, a setter or a copy
        /// method fills them. The getters of all list properties and of _iri wrap these fields in
        /// Required().
        /// </summary>
        IList<(string NameSpaceAndPropertyName, INode ValueNNode)>? additionalproperties;

        /// <summary>
        /// Holds the identifier read by both _iri and IThing._iri.
        /// </summary>
        string? iri;

        IList<string>? comment;

        IList<ILanguageTaggedString>? description;

        /// <summary>
        /// number and state are the only fields whose getters read them without Required(), so null
        /// is a normal value for them.
        /// </summary>
        string? number;

        string? state;

        IList<ILanguageTaggedString>? title;

        IList<En5009062.Core.IEquipment>? containsEquipment;

        IList<Vcard.Ns.IAddress>? hasAddress;

        IList<Loc.ILocation>? hasAdjacentLocation;

        IList<En5009062.Core.IApplicationFunction>? hasApplicationFunction;

        IList<IBuilding>? hasBuilding;

        IList<IFloor>? hasFloor;

        IList<Loc.ILocation>? hasLocation;

        IList<En5009062.Tag.ILocationUsage>? hasLocationUsage;

        IList<IOutside>? hasOutside;

        IList<IRoom>? hasRoom;

        IList<IRoomSegment>? hasRoomSegment;

        IList<Loc.ISiteSegment>? hasSiteSegment;

        IList<ISpace>? hasSpace;



        /// <summary>
        /// Builds a new MutableSiteSegment. Its plain lists (additional properties, comments,
        /// descriptions, titles) are new lists holding the same elements. Its related-entity lists
        /// hold whatever the scope returns for each related entity. Identifier, Number and State
        /// are carried over as the same string references.
        /// </summary>
        public IMutableSiteSegment CopyToIMutableSiteSegment()
        {
            var source = this;
            // The target is created before any property is read, so it can be registered with the
            // scope ahead of the nested copies.
            var copyTo = new MutableSiteSegment();
            // using var disposes the scope when the method returns. By then every Select below has
            // been forced by ToList, so none of the lazy lambdas runs after disposal.
            using var scope = CopyToEntityScope.GetOrCreateScope();
            // Registration happens before the related-entity copies. For example, if this segment
            // lists itself in HasSiteSegment, the pair source→copyTo is already registered by the
            // time CopyOrReturnExistingCopy is asked about that entry.
            scope.RegisterCopy(source, copyTo);
            // A shallow copy: a new list, but the tuples keep the same INode values. Reading
            // through the public getter means the list passes through Required() before anything
            // is assigned to copyTo.
            var additionalPropertiesToCopy = new List<(string NameSpaceAndPropertyName, INode ValueNNode)>(source._additionalProperties);
            // _iri also goes through Required(), so the identifier is read here, before any
            // related entity is copied.
            var iriToCopy = source._iri;
            var commentToCopy = new List<string>(source.Comment);
            var descriptionToCopy = new List<ILanguageTaggedString>(source.Description);
            // Number and State may be null and are copied as they are.
            var numberToCopy = source.Number;
            var stateToCopy = source.State;
            // Like Comment and Description, Title gets a new list whose elements are the source's
            // own tagged-string instances.
            var titleToCopy = new List<ILanguageTaggedString>(source.Title);
            // A mutable equipment entry is copied with its own CopyToIMutableEquipment. Any other
            // entry is cast with as to the immutable interface, so an entry implementing neither
            // becomes null and is handed to InvalidOperationWhenNull. In both branches the factory
            // goes to CopyOrReturnExistingCopy instead of being called directly. ToList forces the
            // sequence while the scope is alive, and the typed list then copies it once more. The
            // following lines repeat this pattern for each related type.
            var containsEquipmentToCopy = new List<En5009062.Core.IEquipment>(source.ContainsEquipment.Select(propertyToCopy => { if (propertyToCopy is En5009062.Core.IMutableEquipment mutable) { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutable.CopyToIMutableEquipment()); } return scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> (propertyToCopy as En5009062.Core.IImmutableEquipment).InvalidOperationWhenNull().CopyToIMutableEquipment()); }).ToList());
            var hasAddressToCopy = new List<Vcard.Ns.IAddress>(source.HasAddress.Select(propertyToCopy => { if (propertyToCopy is Vcard.Ns.IMutableAddress mutable) { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutable.CopyToIMutableAddress()); } return scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> (propertyToCopy as Vcard.Ns.IImmutableAddress).InvalidOperationWhenNull().CopyToIMutableAddress()); }).ToList());
            // A location that appears in both HasAdjacentLocation and HasLocation reaches
            // CopyOrReturnExistingCopy twice with the same entry as key.
            var hasAdjacentLocationToCopy = new List<Loc.ILocation>(source.HasAdjacentLocation.Select(propertyToCopy => { if (propertyToCopy is Loc.IMutableLocation mutable) { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutable.CopyToIMutableLocation()); } return scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> (propertyToCopy as Loc.IImmutableLocation).InvalidOperationWhenNull().CopyToIMutableLocation()); }).ToList());
            var hasApplicationFunctionToCopy = new List<En5009062.Core.IApplicationFunction>(source.HasApplicationFunction.Select(propertyToCopy => { if (propertyToCopy is En5009062.Core.IMutableApplicationFunction mutable) { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutable.CopyToIMutableApplicationFunction()); } return scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> (propertyToCopy as En5009062.Core.IImmutableApplicationFunction).InvalidOperationWhenNull().CopyToIMutableApplicationFunction()); }).ToList());
            var hasBuildingToCopy = new List<IBuilding>(source.HasBuilding.Select(propertyToCopy => { if (propertyToCopy is IMutableBuilding mutable) { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutable.CopyToIMutableBuilding()); } return scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> (propertyToCopy as IImmutableBuilding).InvalidOperationWhenNull().CopyToIMutableBuilding()); }).ToList());
            var hasFloorToCopy = new List<IFloor>(source.HasFloor.Select(propertyToCopy => { if (propertyToCopy is IMutableFloor mutable) { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutable.CopyToIMutableFloor()); } return scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> (propertyToCopy as IImmutableFloor).InvalidOperationWhenNull().CopyToIMutableFloor()); }).ToList());
            // Uses the same Location copy methods as the adjacent-location list, so both lists go
            // through identical scope lookups.
            var hasLocationToCopy = new List<Loc.ILocation>(source.HasLocation.Select(propertyToCopy => { if (propertyToCopy is Loc.IMutableLocation mutable) { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutable.CopyToIMutableLocation()); } return scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> (propertyToCopy as Loc.IImmutableLocation).InvalidOperationWhenNull().CopyToIMutableLocation()); }).ToList());
            var hasLocationUsageToCopy = new List<En5009062.Tag.ILocationUsage>(source.HasLocationUsage.Select(propertyToCopy => { if (propertyToCopy is En5009062.Tag.IMutableLocationUsage mutable) { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutable.CopyToIMutableLocationUsage()); } return scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> (propertyToCopy as En5009062.Tag.IImmutableLocationUsage).InvalidOperationWhenNull().CopyToIMutableLocationUsage()); }).ToList());
            var hasOutsideToCopy = new List<IOutside>(source.HasOutside.Select(propertyToCopy => { if (propertyToCopy is IMutableOutside mutable) { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutable.CopyToIMutableOutside()); } return scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> (propertyToCopy as IImmutableOutside).InvalidOperationWhenNull().CopyToIMutableOutside()); }).ToList());
            var hasRoomToCopy = new List<IRoom>(source.HasRoom.Select(propertyToCopy => { if (propertyToCopy is IMutableRoom mutable) { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutable.CopyToIMutableRoom()); } return scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> (propertyToCopy as IImmutableRoom).InvalidOperationWhenNull().CopyToIMutableRoom()); }).ToList());
            var hasRoomSegmentToCopy = new List<IRoomSegment>(source.HasRoomSegment.Select(propertyToCopy => { if (propertyToCopy is IMutableRoomSegment mutable) { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutable.CopyToIMutableRoomSegment()); } return scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> (propertyToCopy as IImmutableRoomSegment).InvalidOperationWhenNull().CopyToIMutableRoomSegment()); }).ToList());
            // A mutable nested segment calls CopyToIMutableSiteSegment again, which for a
            // MutableSiteSegment is this very method. It therefore gets its own GetOrCreateScope
            // call and its own registration.
            var hasSiteSegmentToCopy = new List<Loc.ISiteSegment>(source.HasSiteSegment.Select(propertyToCopy => { if (propertyToCopy is Loc.IMutableSiteSegment mutable) { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutable.CopyToIMutableSiteSegment()); } return scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> (propertyToCopy as Loc.IImmutableSiteSegment).InvalidOperationWhenNull().CopyToIMutableSiteSegment()); }).ToList());
            // This is the last related list, and its ToList completes every nested copy before any
            // value is assigned to copyTo.
            var hasSpaceToCopy = new List<ISpace>(source.HasSpace.Select(propertyToCopy => { if (propertyToCopy is IMutableSpace mutable) { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutable.CopyToIMutableSpace()); } return scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> (propertyToCopy as IImmutableSpace).InvalidOperationWhenNull().CopyToIMutableSpace()); }).ToList());
            // Values are assigned only after all reads and nested copies are done. While the
            // nested copies run, copyTo is registered but every field is still null.
            copyTo._additionalProperties = additionalPropertiesToCopy;
            copyTo._iri = iriToCopy;
            copyTo.Comment = commentToCopy;
            copyTo.Description = descriptionToCopy;
            copyTo.Number = numberToCopy;
            copyTo.State = stateToCopy;
            copyTo.Title = titleToCopy;
            // Each related list assigned from here on holds the items returned by the scope, not
            // the source's own list object.
            copyTo.ContainsEquipment = containsEquipmentToCopy;
            copyTo.HasAddress = hasAddressToCopy;
            copyTo.HasAdjacentLocation = hasAdjacentLocationToCopy;
            copyTo.HasApplicationFunction = hasApplicationFunctionToCopy;
            copyTo.HasBuilding = hasBuildingToCopy;
            copyTo.HasFloor = hasFloorToCopy;
            copyTo.HasLocation = hasLocationToCopy;
            copyTo.HasLocationUsage = hasLocationUsageToCopy;
            copyTo.HasOutside = hasOutsideToCopy;
            copyTo.HasRoom = hasRoomToCopy;
            copyTo.HasRoomSegment = hasRoomSegmentToCopy;
            copyTo.HasSiteSegment = hasSiteSegmentToCopy;
            copyTo.HasSpace = hasSpaceToCopy;
            // The return type is the interface, but the object is always the MutableSiteSegment
            // built above.
            return copyTo;
        }

        public IImmutableSiteSegment CopyToIImmutableSiteSegment()
        {
            // Passes this entity to ImmutableSiteSegment.CopyFromIMutableSiteSegment and returns
            // its result unchanged.
            return ImmutableSiteSegment.CopyFromIMutableSiteSegment(this);
        }

        /// <summary>
        /// These explicit implementations make a copy requested through any base interface still
        /// produce a site segment: the Loc or Core location, the Core or OWL thing, or the generic
        /// code-generated entity. Each one forwards to one of the two methods above.
        /// </summary>
        Loc.IImmutableLocation Loc.IMutableLocation.CopyToIImmutableLocation() => CopyToIImmutableSiteSegment();

        Loc.IMutableLocation Loc.IMutableLocation.CopyToIMutableLocation() => CopyToIMutableSiteSegment();

        En5009062.Core.IImmutableLocation En5009062.Core.IMutableLocation.CopyToIImmutableLocation() => CopyToIImmutableSiteSegment();

        En5009062.Core.IMutableLocation En5009062.Core.IMutableLocation.CopyToIMutableLocation() => CopyToIMutableSiteSegment();

        /// <summary>
        /// The Core thing conversions narrow nothing: the result is the site-segment copy seen
        /// through a base type.
        /// </summary>
        En5009062.Core.IImmutableThing En5009062.Core.IMutableThing.CopyToIImmutableThing() => CopyToIImmutableSiteSegment();

        En5009062.Core.IMutableThing En5009062.Core.IMutableThing.CopyToIMutableThing() => CopyToIMutableSiteSegment();

        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing() => CopyToIImmutableSiteSegment();

        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing() => CopyToIMutableSiteSegment();

        /// <summary>
        /// The generic entity interface gets the same two results, so generic copying code keeps
        /// the concrete site-segment type.
        /// </summary>
        ICodeGeneratedImmutableEntity ICodeGeneratedMutableEntity.CopyToImmutableEntity() => CopyToIImmutableSiteSegment();

        ICodeGeneratedMutableEntity ICodeGeneratedMutableEntity.CopyToMutableEntity() => CopyToIMutableSiteSegment();

        /// <summary>
        /// Builds a mutable segment from an immutable one in the same four steps: create, register,
        /// read and copy, then assign. It is internal and static, so it is called by type name from
        /// within the assembly and not on an instance.
        /// </summary>
        internal static IMutableSiteSegment CopyFromIImmutableSiteSegment(IImmutableSiteSegment copyFrom)
        {
            // Starts empty through the private constructor, just like the mutable-to-mutable copy.
            var copyTo = new MutableSiteSegment();
            using var scope = CopyToEntityScope.GetOrCreateScope();
            // Maps the immutable source to the new mutable copy before any nested copy runs, so a
            // nested copy that reaches copyFrom again finds it already registered.
            scope.RegisterCopy(copyFrom, copyTo);
            // Additional properties, comments, descriptions and titles are again copied as new
            // lists that share their elements.
            var additionalPropertiesToCopy = new List<(string NameSpaceAndPropertyName, INode ValueNNode)>(copyFrom._additionalProperties);
            var iriToCopy = copyFrom._iri;
            var commentToCopy = new List<string>(copyFrom.Comment);
            var descriptionToCopy = new List<ILanguageTaggedString>(copyFrom.Description);
            // Number and State are carried over, null included, with no check.
            var numberToCopy = copyFrom.Number;
            var stateToCopy = copyFrom.State;
            var titleToCopy = new List<ILanguageTaggedString>(copyFrom.Title);
            // No type test is needed here. Each element is used directly as a value offering
            // CopyToIMutableEquipment, and the factory still goes through
            // CopyOrReturnExistingCopy, so the scope decides whether it runs.
            var containsEquipmentToCopy = new List<En5009062.Core.IEquipment>(copyFrom.ContainsEquipment.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> propertyToCopy.CopyToIMutableEquipment())).ToList());
            var hasAddressToCopy = new List<Vcard.Ns.IAddress>(copyFrom.HasAddress.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> propertyToCopy.CopyToIMutableAddress())).ToList());
            var hasAdjacentLocationToCopy = new List<Loc.ILocation>(copyFrom.HasAdjacentLocation.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> propertyToCopy.CopyToIMutableLocation())).ToList());
            var hasApplicationFunctionToCopy = new List<En5009062.Core.IApplicationFunction>(copyFrom.HasApplicationFunction.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> propertyToCopy.CopyToIMutableApplicationFunction())).ToList());
            var hasBuildingToCopy = new List<IBuilding>(copyFrom.HasBuilding.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> propertyToCopy.CopyToIMutableBuilding())).ToList());
            var hasFloorToCopy = new List<IFloor>(copyFrom.HasFloor.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> propertyToCopy.CopyToIMutableFloor())).ToList());
            // Like the adjacent-location list, each entry's CopyToIMutableLocation is wrapped in
            // the scope call, so an entry listed in both lists is looked up twice.
            var hasLocationToCopy = new List<Loc.ILocation>(copyFrom.HasLocation.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> propertyToCopy.CopyToIMutableLocation())).ToList());
            var hasLocationUsageToCopy = new List<En5009062.Tag.ILocationUsage>(copyFrom.HasLocationUsage.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> propertyToCopy.CopyToIMutableLocationUsage())).ToList());
            var hasOutsideToCopy = new List<IOutside>(copyFrom.HasOutside.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> propertyToCopy.CopyToIMutableOutside())).ToList());
            var hasRoomToCopy = new List<IRoom>(copyFrom.HasRoom.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> propertyToCopy.CopyToIMutableRoom())).ToList());
            var hasRoomSegmentToCopy = new List<IRoomSegment>(copyFrom.HasRoomSegment.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> propertyToCopy.CopyToIMutableRoomSegment())).ToList());
            // Each nested site segment calls its own CopyToIMutableSiteSegment inside the scope
            // lookup.
            var hasSiteSegmentToCopy = new List<Loc.ISiteSegment>(copyFrom.HasSiteSegment.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> propertyToCopy.CopyToIMutableSiteSegment())).ToList());
            var hasSpaceToCopy = new List<ISpace>(copyFrom.HasSpace.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, ()=> propertyToCopy.CopyToIMutableSpace())).ToList());
            // Assignment waits until every nested copy has been built, so copyTo holds null fields
            // throughout the nested copies.
            copyTo._additionalProperties = additionalPropertiesToCopy;
            copyTo._iri = iriToCopy;
            copyTo.Comment = commentToCopy;
            copyTo.Description = descriptionToCopy;
            copyTo.Number = numberToCopy;
            copyTo.State = stateToCopy;
            copyTo.Title = titleToCopy;
            copyTo.ContainsEquipment = containsEquipmentToCopy;
            copyTo.HasAddress = hasAddressToCopy;
            copyTo.HasAdjacentLocation = hasAdjacentLocationToCopy;
            copyTo.HasApplicationFunction = hasApplicationFunctionToCopy;
            copyTo.HasBuilding = hasBuildingToCopy;
            copyTo.HasFloor = hasFloorToCopy;
            copyTo.HasLocation = hasLocationToCopy;
            copyTo.HasLocationUsage = hasLocationUsageToCopy;
            copyTo.HasOutside = hasOutsideToCopy;
            copyTo.HasRoom = hasRoomToCopy;
            copyTo.HasRoomSegment = hasRoomSegmentToCopy;
            copyTo.HasSiteSegment = hasSiteSegmentToCopy;
            copyTo.HasSpace = hasSpaceToCopy;
            // Returns the filled mutable copy; using var disposes the scope as the method exits.
            return copyTo;
        }
    }
}
