/*
 * Holds one room segment as read-only literal values and typed relations to other location
 * entities, and builds fresh copies of it. Values come in once, through the public constructor or
 * through the private setters that the copy routines use, and after that they are only read. The
 * ILocation view returns each relation collection as the same object, typed by its base interface.
 * CopyToIImmutableRoomSegment and CopyFromIMutableRoomSegment both open a shared CopyToEntityScope
 * and register the new instance before they copy any nested relation. They assign fields only
 * after every collection has been fully built. The explicit CopyTo members for the space,
 * location, thing and entity interfaces all return a room segment through those two class-specific
 * copy methods.
 */
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using En5009062.Core;
using System.Collections.Generic;
using System.Linq;
using VDS.RDF;
using En5009062.Tag;
using Vcard.Ns;

namespace En5009062.Loc
{
    /// <summary>
    /// A room segment is a partitioning of a room. A room (technically: each point in this room) is located in a building
    /// (European Commission, 2022c). This room may have several realities in the form of room segments. For example: it
    /// may contain pillars, table cells or single rows and thus consist of room segments. The corresponding points in this
    /// room are located in the partitioning of a room, which are described by room segments.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#RoomSegment")]
    public class ImmutableRoomSegment: UniqueKimInstance, IImmutableRoomSegment
    {
        /// <summary>
        /// Stores every argument as given, with no copy and no null check, so the instance shares
        /// the caller's collections. If a caller keeps a mutable list behind one of these
        /// arguments, later changes to that list show up here. Checks on the collection-valued
        /// fields and the IRI happen only when those fields are read through their properties.
        /// </summary>
        public ImmutableRoomSegment(IReadOnlyCollection<(string, INode)> additionalproperties, string iri, IReadOnlyCollection<string> comment, IReadOnlyCollection<ILanguageTaggedString> description, string number, string state, IReadOnlyCollection<ILanguageTaggedString> title, IReadOnlyCollection<IImmutableEquipment> containsEquipment, IReadOnlyCollection<IImmutableAddress> hasAddress, IReadOnlyCollection<IImmutableLocation> hasAdjacentLocation, IReadOnlyCollection<IImmutableApplicationFunction> hasApplicationFunction, IReadOnlyCollection<IImmutableBuilding> hasBuilding, IReadOnlyCollection<IImmutableFloor> hasFloor, IReadOnlyCollection<IImmutableLocation> hasLocation, IReadOnlyCollection<IImmutableLocationUsage> hasLocationUsage, IReadOnlyCollection<IImmutableOutside> hasOutside, IReadOnlyCollection<IImmutableRoom> hasRoom, IReadOnlyCollection<IImmutableRoomSegment> hasRoomSegment, IReadOnlyCollection<IImmutableSiteSegment> hasSiteSegment, IReadOnlyCollection<IImmutableSpace> hasSpace)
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
        /// Parameterless constructor, for use in EntityCopy
        /// </summary>
        private ImmutableRoomSegment() { }
        
        /// <summary>
        /// Extra relations not covered by the generated properties, each a string paired with a
        /// dotNetRDF INode; both copy routines duplicate the list but keep the same tuples.
        /// </summary>
        private IReadOnlyCollection<(string, INode)> additionalproperties;

        /// <summary>
        /// Members of this type can have undefined relations to other instances
        /// </summary>
        [Order(118)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        
        public IReadOnlyCollection<(string, INode)> _additionalProperties
        {
            // Every collection-valued getter and the IRI getter pass their field through
            // Required() before returning it, so the check runs on each read rather than once at
            // construction. Number and State are the two properties that skip it.
            get { return additionalproperties.Required(); }
            // The private setters are used only by the copy routines, which fill a blank instance
            // after creating it; from outside this class, values can be set only through the
            // public constructor.
            private set { additionalproperties = value; }
        }

        /// <summary>
        /// Copied verbatim by both copy routines, so a copy carries the same IRI as its source and
        /// is not given a new identity.
        /// </summary>
        private string iri;

        /// <summary>
        /// The IRI of this instance
        /// </summary>
        [Order(127)]
        [Iri("http://iot.cyteza.org/_iri")]
        
        public string _iri
        {
            get { return iri.Required(); }
            private set { iri = value; }
        }

        private IReadOnlyCollection<string> comment;

        /// <summary>
        /// Comment is an unspecific annotation that generators MAY use as code comments
        /// </summary>
        [Order(136)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        
        public IReadOnlyCollection<string> Comment
        {
            get { return comment.Required(); }
            private set { comment = value; }
        }

        /// <summary>
        /// The elements are ILanguageTaggedString references; the copy routines build a new list
        /// but put the same element objects into it.
        /// </summary>
        private IReadOnlyCollection<ILanguageTaggedString> description;

        /// <summary>
        /// Describes the semantics of this class.
        /// </summary>
        [Order(146)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        
        public IReadOnlyCollection<ILanguageTaggedString> Description
        {
            get { return description.Required(); }
            private set { description = value; }
        }

        private string number;

        /// <summary>
        /// "room segment" reference number at the level of its specific room
        /// </summary>
        [Order(156)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        
        public string Number
        {
            // Unlike the other getters, this returns the field untouched, so a null passed to the
            // constructor, or a null copied from a source, comes back as null.
            get { return number; }
            private set { number = value; }
        }

        private string state;

        /// <summary>
        /// state, See 3.4.3.5. &#96;co:businessState&#96; for details
        /// </summary>
        [Order(166)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        
        public string State
        {
            // Like Number, this has no Required() call, so State may be null, and both copy
            // routines carry a null value across unchanged.
            get { return state; }
            private set { state = value; }
        }

        private IReadOnlyCollection<ILanguageTaggedString> title;

        /// <summary>
        /// A human readable title for this class. This title is the result of the &#96;rdfs:comment&#96; translation (See 10.4.3.6. &#96;kim:actualLanguage&#96; ) into the prefered language.
        /// </summary>
        [Order(176)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        
        public IReadOnlyCollection<ILanguageTaggedString> Title
        {
            get { return title.Required(); }
            private set { title = value; }
        }

        /// <summary>
        /// Related entities are held through their immutable interfaces, so both copy routines turn
        /// each element into an immutable copy before storing it here.
        /// </summary>
        private IReadOnlyCollection<IImmutableEquipment> containsEquipment;

        /// <summary>
        /// The term equipment specifies: installed equipment (= all technical plant and appliances)
        /// </summary>
        [Order(186)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
        
        public IReadOnlyCollection<IImmutableEquipment> ContainsEquipment
        {
            get { return containsEquipment.Required(); }
            private set { containsEquipment = value; }
        }
        /// <summary>
        /// Explicit ILocation member that returns the very same collection object as
        /// ContainsEquipment, viewed as a collection of IEquipment through the covariance of
        /// IReadOnlyCollection&lt;T&gt;. Nothing is copied, and Required() still runs because the
        /// call goes through the public property.
        /// </summary>
        IReadOnlyCollection<IEquipment> ILocation.ContainsEquipment
        {
            get
            {
                // This conversion compiles only because IImmutableEquipment converts to
                // IEquipment; each ILocation relation below depends on the same kind of conversion
                // for its own element type.
                return ContainsEquipment;
            }
        }

        /// <summary>
        /// The address elements come from the vCard namespace and are copied through their own
        /// CopyToIImmutableAddress, the same way as the location relations.
        /// </summary>
        private IReadOnlyCollection<IImmutableAddress> hasAddress;

        /// <summary>
        /// connects a vCard object with its address one address can belong to
        /// multiple vCard objects; a kind of symmetric relationship compared to
        /// 'vcard:adr'
        /// </summary>
        [Order(198)]
        [Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
        
        public IReadOnlyCollection<IImmutableAddress> HasAddress
        {
            get { return hasAddress.Required(); }
            private set { hasAddress = value; }
        }
        IReadOnlyCollection<IAddress> ILocation.HasAddress
        {
            get
            {
                return HasAddress;
            }
        }

        /// <summary>
        /// Has the same element type, IImmutableLocation, as hasLocation; the two differ only in
        /// the IRI on their properties, and both are copied through CopyToIImmutableLocation.
        /// </summary>
        private IReadOnlyCollection<IImmutableLocation> hasAdjacentLocation;

        /// <summary>
        /// has adjacent location
        /// </summary>
        [Order(210)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
        
        public IReadOnlyCollection<IImmutableLocation> HasAdjacentLocation
        {
            get { return hasAdjacentLocation.Required(); }
            private set { hasAdjacentLocation = value; }
        }
        IReadOnlyCollection<ILocation> ILocation.HasAdjacentLocation
        {
            get
            {
                return HasAdjacentLocation;
            }
        }

        private IReadOnlyCollection<IImmutableApplicationFunction> hasApplicationFunction;

        /// <summary>
        /// The application function for a location or for a device. The
        /// application function of a device is what a device does „in its self“.
        /// </summary>
        [Order(222)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
        
        public IReadOnlyCollection<IImmutableApplicationFunction> HasApplicationFunction
        {
            get { return hasApplicationFunction.Required(); }
            private set { hasApplicationFunction = value; }
        }
        IReadOnlyCollection<IApplicationFunction> ILocation.HasApplicationFunction
        {
            get
            {
                return HasApplicationFunction;
            }
        }

        private IReadOnlyCollection<IImmutableBuilding> hasBuilding;

        /// <summary>
        /// This term specifies: locations linked to or located in a particular
        /// building
        /// </summary>
        [Order(234)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
        
        public IReadOnlyCollection<IImmutableBuilding> HasBuilding
        {
            get { return hasBuilding.Required(); }
            private set { hasBuilding = value; }
        }
        IReadOnlyCollection<IBuilding> ILocation.HasBuilding
        {
            get
            {
                return HasBuilding;
            }
        }

        private IReadOnlyCollection<IImmutableFloor> hasFloor;

        /// <summary>
        /// This term specifies: locations linked to or located on a particular
        /// floor
        /// </summary>
        [Order(246)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
        
        public IReadOnlyCollection<IImmutableFloor> HasFloor
        {
            get { return hasFloor.Required(); }
            private set { hasFloor = value; }
        }
        IReadOnlyCollection<IFloor> ILocation.HasFloor
        {
            get
            {
                return HasFloor;
            }
        }

        private IReadOnlyCollection<IImmutableLocation> hasLocation;

        /// <summary>
        /// generic relation: any location has location any location
        /// </summary>
        [Order(258)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
        
        public IReadOnlyCollection<IImmutableLocation> HasLocation
        {
            get { return hasLocation.Required(); }
            private set { hasLocation = value; }
        }
        IReadOnlyCollection<ILocation> ILocation.HasLocation
        {
            get
            {
                return HasLocation;
            }
        }

        /// <summary>
        /// Its element type comes from the tag namespace, but it is stored, exposed and copied in
        /// exactly the same way as the location relations.
        /// </summary>
        private IReadOnlyCollection<IImmutableLocationUsage> hasLocationUsage;

        /// <summary>
        /// This term specifies: locations linked with particular tags
        /// </summary>
        [Order(270)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
        
        public IReadOnlyCollection<IImmutableLocationUsage> HasLocationUsage
        {
            get { return hasLocationUsage.Required(); }
            private set { hasLocationUsage = value; }
        }
        IReadOnlyCollection<ILocationUsage> ILocation.HasLocationUsage
        {
            get
            {
                return HasLocationUsage;
            }
        }

        private IReadOnlyCollection<IImmutableOutside> hasOutside;

        /// <summary>
        /// This term specifies: locations linked to or located outside
        /// </summary>
        [Order(282)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
        
        public IReadOnlyCollection<IImmutableOutside> HasOutside
        {
            get { return hasOutside.Required(); }
            private set { hasOutside = value; }
        }
        IReadOnlyCollection<IOutside> ILocation.HasOutside
        {
            get
            {
                return HasOutside;
            }
        }

        private IReadOnlyCollection<IImmutableRoom> hasRoom;

        /// <summary>
        /// This term specifies: locations linked to or located in a particular
        /// room
        /// </summary>
        [Order(294)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
        
        public IReadOnlyCollection<IImmutableRoom> HasRoom
        {
            get { return hasRoom.Required(); }
            private set { hasRoom = value; }
        }
        IReadOnlyCollection<IRoom> ILocation.HasRoom
        {
            get
            {
                return HasRoom;
            }
        }

        /// <summary>
        /// This relation is typed with this class's own interface, so a segment can point to other
        /// segments or to itself; the copy routines handle such entries inside the same scope as
        /// the outer copy.
        /// </summary>
        private IReadOnlyCollection<IImmutableRoomSegment> hasRoomSegment;

        /// <summary>
        /// This term specifies: locations linked to or located in a particular
        /// room segment
        /// </summary>
        [Order(306)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
        
        public IReadOnlyCollection<IImmutableRoomSegment> HasRoomSegment
        {
            get { return hasRoomSegment.Required(); }
            private set { hasRoomSegment = value; }
        }
        IReadOnlyCollection<IRoomSegment> ILocation.HasRoomSegment
        {
            get
            {
                return HasRoomSegment;
            }
        }

        private IReadOnlyCollection<IImmutableSiteSegment> hasSiteSegment;

        /// <summary>
        /// This term specifies: all locations linked to or belonging to a site
        /// segment
        /// </summary>
        [Order(318)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
        
        public IReadOnlyCollection<IImmutableSiteSegment> HasSiteSegment
        {
            get { return hasSiteSegment.Required(); }
            private set { hasSiteSegment = value; }
        }
        IReadOnlyCollection<ISiteSegment> ILocation.HasSiteSegment
        {
            get
            {
                return HasSiteSegment;
            }
        }

        private IReadOnlyCollection<IImmutableSpace> hasSpace;

        /// <summary>
        /// This term specifies: locations linked to or located in a particular space
        /// </summary>
        [Order(330)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
        
        public IReadOnlyCollection<IImmutableSpace> HasSpace
        {
            get { return hasSpace.Required(); }
            private set { hasSpace = value; }
        }
        /// <summary>
        /// The last ILocation forwarding member; like the others, it hands out the stored
        /// collection itself rather than a snapshot.
        /// </summary>
        IReadOnlyCollection<ISpace> ILocation.HasSpace
        {
            get
            {
                return HasSpace;
            }
        }


        /// <inheritdoc/> 
        public IImmutableRoomSegment CopyToIImmutableRoomSegment()
        {
            var copyFrom = this;
            // Created with the private parameterless constructor, so every field stays null until
            // the assignments at the end of the scope fill them in.
            var returnValue = new ImmutableRoomSegment();
            // GetOrCreateScope either joins a scope that is already open or starts one. A nested
            // CopyToIImmutableRoomSegment call made for a HasRoomSegment entry calls it again
            // while this using block is still open, so a whole chain of segment copies works with
            // one registry.
            using (var copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
            {
                // The new, still empty instance is registered before any relation is copied, so if
                // a relation leads back to this segment during the copy, the scope already holds a
                // pair for it.
                copyToEntityScope.RegisterCopy(copyFrom, returnValue);
                IReadOnlyCollection<(string, INode)> additionalProperties__;
                // ToList creates a new list, so the copy no longer shares the source's collection
                // object, while the tuple contents, including the INode references, are the same
                // as in the source. Reading through _additionalProperties applies Required() to
                // the source value.
                additionalProperties__ = copyFrom._additionalProperties.ToList().AsReadOnly();
                string iri__;
                // Strings are immutable, so the IRI, number and state are shared by reference
                // rather than duplicated.
                iri__ = copyFrom._iri;
                IReadOnlyCollection<string> comment__;
                comment__ = copyFrom.Comment.ToList().AsReadOnly();
                IReadOnlyCollection<ILanguageTaggedString> description__;
                // The description and title lists are new, but their language-tagged string
                // elements are the source's own objects.
                description__ = copyFrom.Description.ToList().AsReadOnly();
                string number__;
                // Read straight from the property, which skips Required(), so a null number is
                // copied as null.
                number__ = copyFrom.Number;
                string state__;
                state__ = copyFrom.State;
                IReadOnlyCollection<ILanguageTaggedString> title__;
                title__ = copyFrom.Title.ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableEquipment> containsequipment__;
                // For each equipment entry, the scope is given the entry as key and the entry's
                // CopyToIImmutableEquipment as a method group, so the scope decides whether to
                // call it or return an earlier copy. ToList forces the lazy Select to run here,
                // inside the using block; without it, the lambdas would run only after the scope
                // had been disposed. For example, three entries where one was already copied
                // earlier in this scope give a new three-element list that holds that earlier copy
                // plus two new ones.
                containsequipment__ = copyFrom.ContainsEquipment.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy( propertyToCopy, propertyToCopy.CopyToIImmutableEquipment)).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableAddress> hasaddress__;
                hasaddress__ = copyFrom.HasAddress.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy( propertyToCopy, propertyToCopy.CopyToIImmutableAddress)).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableLocation> hasadjacentlocation__;
                // When an entry is itself an ImmutableRoomSegment, its explicit
                // CopyToIImmutableLocation member returns a full room-segment copy, so a
                // neighbouring segment stays a segment in the result.
                hasadjacentlocation__ = copyFrom.HasAdjacentLocation.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy( propertyToCopy, propertyToCopy.CopyToIImmutableLocation)).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableApplicationFunction> hasapplicationfunction__;
                hasapplicationfunction__ = copyFrom.HasApplicationFunction.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy( propertyToCopy, propertyToCopy.CopyToIImmutableApplicationFunction)).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableBuilding> hasbuilding__;
                hasbuilding__ = copyFrom.HasBuilding.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy( propertyToCopy, propertyToCopy.CopyToIImmutableBuilding)).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableFloor> hasfloor__;
                hasfloor__ = copyFrom.HasFloor.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy( propertyToCopy, propertyToCopy.CopyToIImmutableFloor)).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableLocation> haslocation__;
                haslocation__ = copyFrom.HasLocation.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy( propertyToCopy, propertyToCopy.CopyToIImmutableLocation)).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableLocationUsage> haslocationusage__;
                haslocationusage__ = copyFrom.HasLocationUsage.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy( propertyToCopy, propertyToCopy.CopyToIImmutableLocationUsage)).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableOutside> hasoutside__;
                hasoutside__ = copyFrom.HasOutside.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy( propertyToCopy, propertyToCopy.CopyToIImmutableOutside)).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableRoom> hasroom__;
                hasroom__ = copyFrom.HasRoom.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy( propertyToCopy, propertyToCopy.CopyToIImmutableRoom)).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableRoomSegment> hasroomsegment__;
                // If an entry is this same segment, its key matches the pair registered at the
                // start of the scope, so the entry can resolve to returnValue instead of starting
                // a second copy of the same source.
                hasroomsegment__ = copyFrom.HasRoomSegment.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy( propertyToCopy, propertyToCopy.CopyToIImmutableRoomSegment)).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableSiteSegment> hassitesegment__;
                hassitesegment__ = copyFrom.HasSiteSegment.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy( propertyToCopy, propertyToCopy.CopyToIImmutableSiteSegment)).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableSpace> hasspace__;
                // Space entries go through CopyToIImmutableSpace; for a room segment, that
                // explicit member also returns a room segment.
                hasspace__ = copyFrom.HasSpace.Select(propertyToCopy => copyToEntityScope.CopyOrReturnExistingCopy( propertyToCopy, propertyToCopy.CopyToIImmutableSpace)).ToList().AsReadOnly();
                // The assignments wait until every collection has been built. The private setters
                // can be reached because returnValue is of this class, and none of them checks the
                // value it receives.
                returnValue._additionalProperties = additionalProperties__;
                returnValue._iri = iri__;
                returnValue.Comment = comment__;
                returnValue.Description = description__;
                returnValue.Number = number__;
                returnValue.State = state__;
                returnValue.Title = title__;
                returnValue.ContainsEquipment = containsequipment__;
                returnValue.HasAddress = hasaddress__;
                returnValue.HasAdjacentLocation = hasadjacentlocation__;
                returnValue.HasApplicationFunction = hasapplicationfunction__;
                returnValue.HasBuilding = hasbuilding__;
                returnValue.HasFloor = hasfloor__;
                returnValue.HasLocation = haslocation__;
                returnValue.HasLocationUsage = haslocationusage__;
                returnValue.HasOutside = hasoutside__;
                returnValue.HasRoom = hasroom__;
                returnValue.HasRoomSegment = hasroomsegment__;
                returnValue.HasSiteSegment = hassitesegment__;
                returnValue.HasSpace = hasspace__;
                // Returning inside the using block still disposes the scope on the way out.
                return returnValue;
            }
        }

        /// <inheritdoc/> 
        public IMutableRoomSegment CopyToIMutableRoomSegment()
        {
            // The conversion to the mutable form is handed to MutableRoomSegment, which receives
            // this instance as its source.
            return MutableRoomSegment.CopyFromIImmutableRoomSegment(this);
        }

        /// <summary>
        /// Every explicit CopyTo member for a base interface calls one of the two room-segment copy
        /// methods. Copying a room segment seen as a space, location, thing or generated entity
        /// therefore still yields a room segment, typed as the requested interface.
        /// </summary>
        IImmutableSpace IImmutableSpace.CopyToIImmutableSpace()
        {
            return CopyToIImmutableRoomSegment();
        }

        IMutableSpace IImmutableSpace.CopyToIMutableSpace()
        {
            return CopyToIMutableRoomSegment();
        }

        /// <summary>
        /// The unqualified IImmutableLocation here is a different interface from
        /// En5009062.Core.IImmutableLocation below; both are implemented explicitly side by side,
        /// so each needs its own pair of members.
        /// </summary>
        IImmutableLocation IImmutableLocation.CopyToIImmutableLocation()
        {
            return CopyToIImmutableRoomSegment();
        }

        IMutableLocation IImmutableLocation.CopyToIMutableLocation()
        {
            return CopyToIMutableRoomSegment();
        }

        En5009062.Core.IImmutableLocation En5009062.Core.IImmutableLocation.CopyToIImmutableLocation()
        {
            return CopyToIImmutableRoomSegment();
        }

        En5009062.Core.IMutableLocation En5009062.Core.IImmutableLocation.CopyToIMutableLocation()
        {
            return CopyToIMutableRoomSegment();
        }

        /// <summary>
        /// Two different IImmutableThing interfaces are implemented, one from En5009062.Core and
        /// one from the Owl namespace, and both route to the same copy methods.
        /// </summary>
        En5009062.Core.IImmutableThing En5009062.Core.IImmutableThing.CopyToIImmutableThing()
        {
            return CopyToIImmutableRoomSegment();
        }

        En5009062.Core.IMutableThing En5009062.Core.IImmutableThing.CopyToIMutableThing()
        {
            return CopyToIMutableRoomSegment();
        }

        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
        {
            return CopyToIImmutableRoomSegment();
        }

        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
        {
            return CopyToIMutableRoomSegment();
        }

        /// <summary>
        /// The generated-entity interface asks for CopyToImmutableEntity and CopyToMutableEntity,
        /// and these also resolve to the room-segment copies.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
        {
            return CopyToIImmutableRoomSegment();
        }

        Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToMutableEntity()
        {
            return CopyToIMutableRoomSegment();
        }

        /// <summary>
        /// Builds an immutable room segment from a mutable one with the same steps as
        /// CopyToIImmutableRoomSegment. The difference is that the source's relation collections
        /// may hold mutable or immutable entries, so each element is checked before it is copied.
        /// </summary>
        internal static IImmutableRoomSegment CopyFromIMutableRoomSegment(IMutableRoomSegment copyFrom)
        {
            var returnValue = new ImmutableRoomSegment();
            using (var copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
            {
                // The key registered for the new instance is the mutable source itself, so a
                // relation that leads back to this mutable object can resolve to returnValue.
                copyToEntityScope.RegisterCopy(copyFrom, returnValue);
                IReadOnlyCollection<(string, INode)> additionalProperties__;
                // new List<T>(...) takes a snapshot of the mutable source's current contents, so
                // later edits to the source do not show up in the copy.
                additionalProperties__ = new List<(string, INode)>(copyFrom._additionalProperties).AsReadOnly();
                string iri__;
                iri__ = copyFrom._iri;
                IReadOnlyCollection<string> comment__;
                comment__ = new List<string>(copyFrom.Comment).AsReadOnly();
                IReadOnlyCollection<ILanguageTaggedString> description__;
                description__ = new List<ILanguageTaggedString>(copyFrom.Description).AsReadOnly();
                string number__;
                // Number and State are read as they are, so nulls in the mutable source carry
                // over.
                number__ = copyFrom.Number;
                string state__;
                state__ = copyFrom.State;
                IReadOnlyCollection<ILanguageTaggedString> title__;
                title__ = new List<ILanguageTaggedString>(copyFrom.Title).AsReadOnly();
                IReadOnlyCollection<IImmutableEquipment> containsequipment__;
                // An entry that is IMutableEquipment is copied through its own
                // CopyToIImmutableEquipment. Any other entry is cast with as to
                // IImmutableEquipment; an entry of neither kind, or a null entry, gives null,
                // which is passed to InvalidOperationWhenNull rather than used directly. Both
                // branches use the original entry as the scope key, so two paths that reach the
                // same entry meet the same registry key.
                containsequipment__ = copyFrom.ContainsEquipment.Select(propertyToCopy => { if(propertyToCopy is IMutableEquipment mutable) { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableEquipment); } else { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableEquipment).InvalidOperationWhenNull().CopyToIImmutableEquipment); } }).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableAddress> hasaddress__;
                hasaddress__ = copyFrom.HasAddress.Select(propertyToCopy => { if(propertyToCopy is IMutableAddress mutable) { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableAddress); } else { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableAddress).InvalidOperationWhenNull().CopyToIImmutableAddress); } }).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableLocation> hasadjacentlocation__;
                // Both location relations test against IMutableLocation and fall back to the
                // unqualified IImmutableLocation, the same interface that the explicit members
                // above implement.
                hasadjacentlocation__ = copyFrom.HasAdjacentLocation.Select(propertyToCopy => { if(propertyToCopy is IMutableLocation mutable) { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableLocation); } else { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableLocation).InvalidOperationWhenNull().CopyToIImmutableLocation); } }).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableApplicationFunction> hasapplicationfunction__;
                hasapplicationfunction__ = copyFrom.HasApplicationFunction.Select(propertyToCopy => { if(propertyToCopy is IMutableApplicationFunction mutable) { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableApplicationFunction); } else { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableApplicationFunction).InvalidOperationWhenNull().CopyToIImmutableApplicationFunction); } }).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableBuilding> hasbuilding__;
                hasbuilding__ = copyFrom.HasBuilding.Select(propertyToCopy => { if(propertyToCopy is IMutableBuilding mutable) { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableBuilding); } else { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableBuilding).InvalidOperationWhenNull().CopyToIImmutableBuilding); } }).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableFloor> hasfloor__;
                hasfloor__ = copyFrom.HasFloor.Select(propertyToCopy => { if(propertyToCopy is IMutableFloor mutable) { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableFloor); } else { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableFloor).InvalidOperationWhenNull().CopyToIImmutableFloor); } }).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableLocation> haslocation__;
                haslocation__ = copyFrom.HasLocation.Select(propertyToCopy => { if(propertyToCopy is IMutableLocation mutable) { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableLocation); } else { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableLocation).InvalidOperationWhenNull().CopyToIImmutableLocation); } }).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableLocationUsage> haslocationusage__;
                haslocationusage__ = copyFrom.HasLocationUsage.Select(propertyToCopy => { if(propertyToCopy is IMutableLocationUsage mutable) { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableLocationUsage); } else { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableLocationUsage).InvalidOperationWhenNull().CopyToIImmutableLocationUsage); } }).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableOutside> hasoutside__;
                hasoutside__ = copyFrom.HasOutside.Select(propertyToCopy => { if(propertyToCopy is IMutableOutside mutable) { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableOutside); } else { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableOutside).InvalidOperationWhenNull().CopyToIImmutableOutside); } }).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableRoom> hasroom__;
                hasroom__ = copyFrom.HasRoom.Select(propertyToCopy => { if(propertyToCopy is IMutableRoom mutable) { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableRoom); } else { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableRoom).InvalidOperationWhenNull().CopyToIImmutableRoom); } }).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableRoomSegment> hasroomsegment__;
                // A mutable room-segment entry becomes immutable through its own
                // CopyToIImmutableRoomSegment; if that entry is copyFrom itself, it matches the
                // key registered at the start of this scope.
                hasroomsegment__ = copyFrom.HasRoomSegment.Select(propertyToCopy => { if(propertyToCopy is IMutableRoomSegment mutable) { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableRoomSegment); } else { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableRoomSegment).InvalidOperationWhenNull().CopyToIImmutableRoomSegment); } }).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableSiteSegment> hassitesegment__;
                hassitesegment__ = copyFrom.HasSiteSegment.Select(propertyToCopy => { if(propertyToCopy is IMutableSiteSegment mutable) { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableSiteSegment); } else { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableSiteSegment).InvalidOperationWhenNull().CopyToIImmutableSiteSegment); } }).ToList().AsReadOnly();
                IReadOnlyCollection<IImmutableSpace> hasspace__;
                // An immutable entry here falls back to CopyToIImmutableSpace, which for an
                // ImmutableRoomSegment entry returns a room segment rather than a plain space.
                hasspace__ = copyFrom.HasSpace.Select(propertyToCopy => { if(propertyToCopy is IMutableSpace mutable) { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutable.CopyToIImmutableSpace); } else { return copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableSpace).InvalidOperationWhenNull().CopyToIImmutableSpace); } }).ToList().AsReadOnly();
                // As in the instance copy, fields are set only after every list has been built
                // within the scope, so returnValue is either fully filled or never returned.
                returnValue._additionalProperties = additionalProperties__;
                returnValue._iri = iri__;
                returnValue.Comment = comment__;
                returnValue.Description = description__;
                returnValue.Number = number__;
                returnValue.State = state__;
                returnValue.Title = title__;
                returnValue.ContainsEquipment = containsequipment__;
                returnValue.HasAddress = hasaddress__;
                returnValue.HasAdjacentLocation = hasadjacentlocation__;
                returnValue.HasApplicationFunction = hasapplicationfunction__;
                returnValue.HasBuilding = hasbuilding__;
                returnValue.HasFloor = hasfloor__;
                returnValue.HasLocation = haslocation__;
                returnValue.HasLocationUsage = haslocationusage__;
                returnValue.HasOutside = hasoutside__;
                returnValue.HasRoom = hasroom__;
                returnValue.HasRoomSegment = hasroomsegment__;
                returnValue.HasSiteSegment = hassitesegment__;
                returnValue.HasSpace = hasspace__;
                // The using block disposes the scope as this return leaves it.
                return returnValue;
            }
        }
    }
}
