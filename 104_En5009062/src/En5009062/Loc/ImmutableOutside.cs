/*
 * Represents one read-only Outside location as an RDF-mapped entity. Each property is tagged with
 * the IRI of the predicate it maps to, and holds either literals or links to equipment, addresses,
 * usages and other locations. An instance is built in one of two ways: the public constructor
 * stores the collections it is given as they are, or a copy path creates it.
 * CopyToIImmutableOutside clones this instance, CopyFromIMutableOutside builds one from a mutable
 * counterpart, and CopyToIMutableOutside hands the work to MutableOutside. Both local copy paths
 * share a CopyToEntityScope, register the new object before walking its links, and write the
 * gathered values through private setters last. The explicit interface members let callers holding
 * a base location, thing or generated-entity interface reach the same data and copies.
 */
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using En5009062.Core;
using En5009062.Tag;
using VDS.RDF;
using Vcard.Ns;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace En5009062.Loc
{
    /// <summary>
    /// A location located outside in nature (even if contained in buildings).
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#Outside")]
    public class ImmutableOutside : UniqueKimInstance, IImmutableOutside
    {
        
        /// <summary>
        /// Takes one argument per stored field, in the same order as the fields, and assigns each
        /// one unchanged; nothing here checks for null or copies a collection.
        /// </summary>
        public ImmutableOutside(IReadOnlyCollection<(string AttributeName, INode PropertyValue)> additionalproperties, string iri, IReadOnlyCollection<string> comment, IReadOnlyCollection<ILanguageTaggedString> description, string number, string state, IReadOnlyCollection<ILanguageTaggedString> title, IReadOnlyCollection<IImmutableEquipment> containsEquipment, IReadOnlyCollection<IImmutableAddress> hasAddress, IReadOnlyCollection<IImmutableLocation> hasAdjacentLocation, IReadOnlyCollection<IImmutableApplicationFunction> hasApplicationFunction, IReadOnlyCollection<IImmutableBuilding> hasBuilding, IReadOnlyCollection<IImmutableFloor> hasFloor, IReadOnlyCollection<IImmutableLocation> hasLocation, IReadOnlyCollection<IImmutableLocationUsage> hasLocationUsage, IReadOnlyCollection<IImmutableOutside> hasOutside, IReadOnlyCollection<IImmutableRoom> hasRoom, IReadOnlyCollection<IImmutableRoomSegment> hasRoomSegment, IReadOnlyCollection<IImmutableSiteSegment> hasSiteSegment, IReadOnlyCollection<IImmutableSpace> hasSpace)
        {
            // The constructor keeps collections by reference, not as copies. If a caller passes a
            // List and later changes it, that change shows through this instance's getters.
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
        /// Used only by the copy methods below. It leaves every field null until those methods
        /// assign values through the private setters, so no getter should be read on the new object
        /// before then.
        /// </summary>
        private ImmutableOutside()
        {
        }
        
        #region IImmutableKimEntity implementation
        
        /// <summary>
        /// The field's tuple names AttributeName and PropertyValue are absent from the property
        /// type; tuple element names only exist at compile time, so the two types convert freely.
        /// </summary>
        private IReadOnlyCollection<(string AttributeName, INode PropertyValue)> additionalproperties;
        /// <summary>
        /// Set of additional properties for this entity. Properties are of the form (predicate, object) and thus
        /// the set is represented as an IReadOnlyCollection of ValueTuples, convertible to KeyValuePairs for use
        /// with the VDS.RDF library API.
        /// </summary>
        [Order(118)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<(string, INode)> _additionalProperties
        {
            get
            {
                // This getter, like every collection getter and the IRI getter, passes the field
                // through Required. Number and State are the exceptions and return their raw
                // field.
                return this.additionalproperties.Required(null, 122);
            }
            // This setter and the other private setters are called only by CopyToIImmutableOutside
            // and CopyFromIMutableOutside inside this class. Outside code cannot change an
            // instance after construction.
            private set
            {
                this.additionalproperties = value;
            }
        }
        
        /// <summary>
        /// A single string rather than a collection, so the copy methods share it as is; .NET
        /// strings cannot be changed in place.
        /// </summary>
        private string iri;
        /// <summary>
        /// The entity IRI. Dictated by the graph according to linked data principles.
        /// </summary>
        [Order(127)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get
            {
                // The copy methods read the IRI through this getter, so a clone carries the same
                // IRI as its source instead of getting a new one.
                return this.iri.Required(null, 131);
            }
            private set
            {
                this.iri = value;
            }
        }
        
        #endregion
        
        /// <summary>
        /// Holds plain strings with no language tag, unlike Description and Title, which hold
        /// ILanguageTaggedString values.
        /// </summary>
        private IReadOnlyCollection<string> comment;
        /// <summary>
        /// A human readable description. It is similar to an RDFS comment and it serves for documenting items.
        /// </summary>
        [Order(136)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public IReadOnlyCollection<string> Comment
        {
            get
            {
                // Because this getter goes through Required, the copy methods' ToList call on
                // Comment always sees whatever Required returns, never the field directly.
                return this.comment.Required(null, 141);
            }
            private set
            {
				this.comment = value;
            }
        }
        
        private IReadOnlyCollection<ILanguageTaggedString> description;
        /// <summary>
        /// The description of the object.
        /// </summary>
        [Order(146)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Description
        {
            get
            {
                return this.description.Required(null, 151);
            }
            private set
            {
				this.description = value;
            }
        }
        
        /// <summary>
        /// Optional single value; the getter below does no Required check, so the field may stay
        /// null if the constructor was given null.
        /// </summary>
        private string number;
        /// <summary>
        /// Number is related to the numbering of locations.
        ///   Each location has a type (e.g. floor) and a number. Usually, the number is numeric and the numbering is "folder-style",
        ///   so that two levels are not using the same numbers. For example let's look at a two-storey house with ground floor and
        ///   first floor. A possible addressing could be:
        /// loc:House number = 1
        ///   loc: Floor number = 11
        ///            loc: Floor number = 12 As an example, an office has the address 1.11.6.2.
        /// </summary>
        [Order(156)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string Number
        {
            get
            {
                // Returns null unchanged when no number was supplied; callers must handle that
                // case themselves.
                return this.number;
            }
            private set
            {
				this.number = value;
            }
        }
        
        /// <summary>
        /// Like Number, a single optional string with no Required check on read.
        /// </summary>
        private string state;
        /// <summary>
        /// State of an entity.
        /// </summary>
        [Order(166)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string State
        {
            get
            {
                // Both copy methods copy this value directly, including a null.
                return this.state;
            }
            private set
            {
				this.state = value;
            }
        }
        
        /// <summary>
        /// Language-tagged like Description; a title may appear once per language, which is why it
        /// is a collection.
        /// </summary>
        private IReadOnlyCollection<ILanguageTaggedString> title;
        /// <summary>
        /// The title of an entity..
        /// </summary>
        [Order(176)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<ILanguageTaggedString> Title
        {
            get
            {
                // Required is applied here as for Description and Comment, so an entity without
                // any title passes null into that call.
                return this.title.Required(null, 181);
            }
            private set
            {
				this.title = value;
            }
        }
        
        /// <summary>
        /// Holds immutable equipment only. The copy methods enforce this by turning each mutable
        /// equipment into an immutable one before storing it.
        /// </summary>
        private IReadOnlyCollection<IImmutableEquipment> containsEquipment;
        /// <summary>
        /// Specifies a equipment that is contained by a Location.
        /// </summary>
        [Order(186)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
        public IReadOnlyCollection<IImmutableEquipment> ContainsEquipment
        {
            get
            {
                // Returns the same collection object the constructor or copy method stored; no
                // defensive copy is made on read.
                return this.containsEquipment.Required(null, 190);
            }
            private set
            {
				this.containsEquipment = value;
            }
        }
        
        /// <summary>
        /// Works without a new collection because IReadOnlyCollection&lt;T&gt; is covariant. A
        /// collection of IImmutableEquipment can be returned as
        /// IReadOnlyCollection&lt;IEquipment&gt; when one interface derives from the other.
        /// </summary>
        IReadOnlyCollection<IEquipment> ILocation.ContainsEquipment
        {
            get
            {
                return ContainsEquipment;
            }
        }
        
        /// <summary>
        /// Address entities come from the vCard vocabulary rather than the location namespace, as
        /// the Iri on the property shows.
        /// </summary>
        private IReadOnlyCollection<IImmutableAddress> hasAddress;
        /// <summary>
        /// A location has an address
        /// </summary>
        [Order(198)]
        [Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
        public IReadOnlyCollection<IImmutableAddress> HasAddress
        {
            get
            {
                // As with the other link collections, the copy methods read this getter and
                // rebuild each element inside the copy scope.
                return this.hasAddress.Required(null, 202);
            }
            private set
            {
				this.hasAddress = value;
            }
        }
        
        /// <summary>
        /// Same covariant view as ContainsEquipment, here exposing the immutable addresses as
        /// IAddress.
        /// </summary>
        IReadOnlyCollection<IAddress> ILocation.HasAddress
        {
            get
            {
                return HasAddress;
            }
        }
        
        /// <summary>
        /// Typed as the general location interface, so the elements can be any location kind.
        /// Copying goes through each element's own CopyToIImmutableLocation, which lets that
        /// element produce its own subtype.
        /// </summary>
        private IReadOnlyCollection<IImmutableLocation> hasAdjacentLocation;
        /// <summary>
        /// Relation to Locations in close proximity
        /// </summary>
        [Order(210)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
        public IReadOnlyCollection<IImmutableLocation> HasAdjacentLocation
        {
            get
            {
                // The related locations may link back to this one. Such cycles are why the copy
                // methods register this entity in the scope before walking the collection.
                return this.hasAdjacentLocation.Required(null, 214);
            }
            private set
            {
				this.hasAdjacentLocation = value;
            }
        }
        
        /// <summary>
        /// The ILocation view hands out the same objects as HasAdjacentLocation, only typed more
        /// broadly.
        /// </summary>
        IReadOnlyCollection<ILocation> ILocation.HasAdjacentLocation
        {
            get
            {
                return HasAdjacentLocation;
            }
        }
        
        /// <summary>
        /// Application functions are linked entities, not literals, so both copy methods route each
        /// element through the copy scope.
        /// </summary>
        private IReadOnlyCollection<IImmutableApplicationFunction> hasApplicationFunction;
        /// <summary>
        /// Specifies a application function that is contained in a Location.
        /// </summary>
        [Order(222)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
        public IReadOnlyCollection<IImmutableApplicationFunction> HasApplicationFunction
        {
            get
            {
                // The value comes from the constructor argument or the copy methods; nothing else
                // writes it.
                return this.hasApplicationFunction.Required(null, 226);
            }
            private set
            {
				this.hasApplicationFunction = value;
            }
        }
        
        /// <summary>
        /// Covariant view over the application-function collection for callers using ILocation.
        /// </summary>
        IReadOnlyCollection<IApplicationFunction> ILocation.HasApplicationFunction
        {
            get
            {
                return HasApplicationFunction;
            }
        }
        
        /// <summary>
        /// Holds the buildings this outside location includes; each element is copied by its own
        /// CopyToIImmutableBuilding during cloning.
        /// </summary>
        private IReadOnlyCollection<IImmutableBuilding> hasBuilding;
        /// <summary>
        /// Includes one or more buildings.
        /// </summary>
        [Order(234)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
        public IReadOnlyCollection<IImmutableBuilding> HasBuilding
        {
            get
            {
                return this.hasBuilding.Required(null, 238);
            }
            private set
            {
				this.hasBuilding = value;
            }
        }
        
        /// <summary>
        /// Returns the stored building collection typed as IBuilding for the ILocation interface.
        /// </summary>
        IReadOnlyCollection<IBuilding> ILocation.HasBuilding
        {
            get
            {
                return HasBuilding;
            }
        }
        
        /// <summary>
        /// Floors are linked entities like buildings, and are copied one element at a time inside
        /// the shared scope.
        /// </summary>
        private IReadOnlyCollection<IImmutableFloor> hasFloor;
        /// <summary>
        /// Includes floors of one or more buildings.
        /// </summary>
        [Order(246)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
        public IReadOnlyCollection<IImmutableFloor> HasFloor
        {
            get
            {
                return this.hasFloor.Required(null, 250);
            }
            private set
            {
				this.hasFloor = value;
            }
        }
        
        /// <summary>
        /// Same covariant pass-through as the other ILocation members.
        /// </summary>
        IReadOnlyCollection<IFloor> ILocation.HasFloor
        {
            get
            {
                return HasFloor;
            }
        }
        
        /// <summary>
        /// Typed as the general location interface, like HasAdjacentLocation. Both collections are
        /// copied through the same CopyToIImmutableLocation call, but they are stored as separate
        /// collections.
        /// </summary>
        private IReadOnlyCollection<IImmutableLocation> hasLocation;
        /// <summary>
        /// other location
        /// </summary>
        [Order(258)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
        public IReadOnlyCollection<IImmutableLocation> HasLocation
        {
            get
            {
                return this.hasLocation.Required(null, 262);
            }
            private set
            {
				this.hasLocation = value;
            }
        }
        
        /// <summary>
        /// Exposes HasLocation through ILocation without wrapping or copying it.
        /// </summary>
        IReadOnlyCollection<ILocation> ILocation.HasLocation
        {
            get
            {
                return HasLocation;
            }
        }
        
        /// <summary>
        /// The usage type and its predicate come from the tag namespace rather than the location
        /// namespace, which is why En5009062.Tag is imported.
        /// </summary>
        private IReadOnlyCollection<IImmutableLocationUsage> hasLocationUsage;
        /// <summary>
        /// A location has a usage
        /// </summary>
        [Order(270)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
        public IReadOnlyCollection<IImmutableLocationUsage> HasLocationUsage
        {
            get
            {
                // The getter applies Required like the other link collections.
                return this.hasLocationUsage.Required(null, 274);
            }
            private set
            {
				this.hasLocationUsage = value;
            }
        }
        
        /// <summary>
        /// Covariant pass-through for ILocationUsage callers.
        /// </summary>
        IReadOnlyCollection<ILocationUsage> ILocation.HasLocationUsage
        {
            get
            {
                return HasLocationUsage;
            }
        }
        
        /// <summary>
        /// Holds other Outside entities, so the element type is this class's own interface. Copying
        /// an element can therefore call CopyToIImmutableOutside again from inside a running copy.
        /// </summary>
        private IReadOnlyCollection<IImmutableOutside> hasOutside;
        /// <summary>
        /// Specifies the Locations that are outside of a Location.
        /// </summary>
        [Order(282)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
        public IReadOnlyCollection<IImmutableOutside> HasOutside
        {
            get
            {
                // A chain of Outside entities that refer to each other is resolved during copying
                // through the scope that is registered first, not by recursion in this getter.
                return this.hasOutside.Required(null, 286);
            }
            private set
            {
				this.hasOutside = value;
            }
        }
        
        /// <summary>
        /// Returns the stored collection typed as IOutside for ILocation callers.
        /// </summary>
        IReadOnlyCollection<IOutside> ILocation.HasOutside
        {
            get
            {
                return HasOutside;
            }
        }
        
        /// <summary>
        /// Room links are copied one element at a time through each room's own
        /// CopyToIImmutableRoom.
        /// </summary>
        private IReadOnlyCollection<IImmutableRoom> hasRoom;
        /// <summary>
        /// A room contained in this Location.
        /// </summary>
        [Order(294)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
        public IReadOnlyCollection<IImmutableRoom> HasRoom
        {
            get
            {
                return this.hasRoom.Required(null, 298);
            }
            private set
            {
				this.hasRoom = value;
            }
        }
        
        /// <summary>
        /// Covariant pass-through for IRoom.
        /// </summary>
        IReadOnlyCollection<IRoom> ILocation.HasRoom
        {
            get
            {
                return HasRoom;
            }
        }
        
        /// <summary>
        /// Room segments follow the same copy-by-scope rule as rooms.
        /// </summary>
        private IReadOnlyCollection<IImmutableRoomSegment> hasRoomSegment;
        /// <summary>
        /// The segment of a room. For example a part of a room.
        /// </summary>
        [Order(306)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
        public IReadOnlyCollection<IImmutableRoomSegment> HasRoomSegment
        {
            get
            {
                return this.hasRoomSegment.Required(null, 310);
            }
            private set
            {
				this.hasRoomSegment = value;
            }
        }
        
        /// <summary>
        /// Covariant pass-through for IRoomSegment.
        /// </summary>
        IReadOnlyCollection<IRoomSegment> ILocation.HasRoomSegment
        {
            get
            {
                return HasRoomSegment;
            }
        }
        
        /// <summary>
        /// Site segments are linked entities, not literals, and are copied element by element like
        /// the other links.
        /// </summary>
        private IReadOnlyCollection<IImmutableSiteSegment> hasSiteSegment;
        /// <summary>
        /// Segment of a Site, i.e. the segment of a site like a garden.
        /// </summary>
        [Order(318)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
        public IReadOnlyCollection<IImmutableSiteSegment> HasSiteSegment
        {
            get
            {
                return this.hasSiteSegment.Required(null, 322);
            }
            private set
            {
				this.hasSiteSegment = value;
            }
        }
        
        /// <summary>
        /// Covariant pass-through for ISiteSegment.
        /// </summary>
        IReadOnlyCollection<ISiteSegment> ILocation.HasSiteSegment
        {
            get
            {
                return HasSiteSegment;
            }
        }
        
        private IReadOnlyCollection<IImmutableSpace> hasSpace;
        /// <summary>
        /// The last linked collection. It is stored and copied like the others, with spaces cloned
        /// through CopyToIImmutableSpace.
        /// </summary>
        [Order(330)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
        public IReadOnlyCollection<IImmutableSpace> HasSpace
        {
            get
            {
                return this.hasSpace.Required(null, 334);
            }
            private set
            {
				this.hasSpace = value;
            }
        }
        
        /// <summary>
        /// Covariant pass-through for ISpace, completing the set of ILocation collection members.
        /// </summary>
        IReadOnlyCollection<ISpace> ILocation.HasSpace
        {
            get
            {
                return HasSpace;
            }
        }
        
        #region Copy constructors
        
        /// <summary>
        /// Implementation of Copy-To interfaces. Returns a new instance of the interface that stems from the same class
        /// as this entity, with different mutability.
        /// </summary>
        public IImmutableOutside CopyToIImmutableOutside()
        {
            // Works from the same properties as CopyFromIMutableOutside, so each value is read
            // through its getter, including the Required ones, rather than from the fields.
            ImmutableOutside entityToCopy = this;
            
            // Creates the target empty first, so it exists before any linked entity is visited.
            ImmutableOutside copy = new ImmutableOutside();
            // A nested copy started while this one runs calls GetOrCreateScope again. The using
            // block disposes the scope on every exit, whether through return or an exception.
            using (var copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
            {
                // Registering the pair before any link collection is walked lets a linked entity
                // that refers back to this one be looked up in the scope during the nested copies
                // below.
                copyToEntityScope.RegisterCopy(entityToCopy, copy);
                
                // Code generation for CopyToEntityScope logic
                IReadOnlyCollection<(string AttributeName, INode PropertyValue)> copyOf_additionalProperties = new ReadOnlyCollection<(string AttributeName, INode PropertyValue)>(entityToCopy._additionalProperties.ToList());
                // The IRI string is shared as is, so the copy keeps this entity's identity in the
                // graph.
                string copyOf_iri = entityToCopy._iri;
                // ToList builds a fresh list for each literal collection, so the clone never
                // shares a list object with its source. The string and tagged-string elements
                // themselves are the same references.
                IReadOnlyCollection<string> copyOfComment = new ReadOnlyCollection<string>(entityToCopy.Comment.ToList());
                IReadOnlyCollection<ILanguageTaggedString> copyOfDescription = new ReadOnlyCollection<ILanguageTaggedString>(entityToCopy.Description.ToList());
                string copyOfNumber = entityToCopy.Number;
                string copyOfState = entityToCopy.State;
                IReadOnlyCollection<ILanguageTaggedString> copyOfTitle = new ReadOnlyCollection<ILanguageTaggedString>(entityToCopy.Title.ToList());
                // Each linked entity goes through CopyOrReturnExistingCopy with its own copy
                // method as a delegate. The scope decides whether to call that delegate or return
                // a copy it already holds.
                IReadOnlyCollection<IImmutableEquipment> copyOfContainsEquipment = new ReadOnlyCollection<IImmutableEquipment>(entityToCopy.ContainsEquipment.Select((IImmutableEquipment propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableEquipment)).ToList());
                IReadOnlyCollection<IImmutableAddress> copyOfHasAddress = new ReadOnlyCollection<IImmutableAddress>(entityToCopy.HasAddress.Select((IImmutableAddress propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableAddress)).ToList());
                // Adjacent and contained locations use the same location copy method, so an entity
                // in both lists passes through the same scope and lookup twice.
                IReadOnlyCollection<IImmutableLocation> copyOfHasAdjacentLocation = new ReadOnlyCollection<IImmutableLocation>(entityToCopy.HasAdjacentLocation.Select((IImmutableLocation propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableLocation)).ToList());
                IReadOnlyCollection<IImmutableApplicationFunction> copyOfHasApplicationFunction = new ReadOnlyCollection<IImmutableApplicationFunction>(entityToCopy.HasApplicationFunction.Select((IImmutableApplicationFunction propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableApplicationFunction)).ToList());
                IReadOnlyCollection<IImmutableBuilding> copyOfHasBuilding = new ReadOnlyCollection<IImmutableBuilding>(entityToCopy.HasBuilding.Select((IImmutableBuilding propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableBuilding)).ToList());
                IReadOnlyCollection<IImmutableFloor> copyOfHasFloor = new ReadOnlyCollection<IImmutableFloor>(entityToCopy.HasFloor.Select((IImmutableFloor propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableFloor)).ToList());
                IReadOnlyCollection<IImmutableLocation> copyOfHasLocation = new ReadOnlyCollection<IImmutableLocation>(entityToCopy.HasLocation.Select((IImmutableLocation propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableLocation)).ToList());
                IReadOnlyCollection<IImmutableLocationUsage> copyOfHasLocationUsage = new ReadOnlyCollection<IImmutableLocationUsage>(entityToCopy.HasLocationUsage.Select((IImmutableLocationUsage propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableLocationUsage)).ToList());
                // Copying an Outside link calls CopyToIImmutableOutside on that element, which
                // re-enters this method under the same scope.
                IReadOnlyCollection<IImmutableOutside> copyOfHasOutside = new ReadOnlyCollection<IImmutableOutside>(entityToCopy.HasOutside.Select((IImmutableOutside propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableOutside)).ToList());
                IReadOnlyCollection<IImmutableRoom> copyOfHasRoom = new ReadOnlyCollection<IImmutableRoom>(entityToCopy.HasRoom.Select((IImmutableRoom propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableRoom)).ToList());
                IReadOnlyCollection<IImmutableRoomSegment> copyOfHasRoomSegment = new ReadOnlyCollection<IImmutableRoomSegment>(entityToCopy.HasRoomSegment.Select((IImmutableRoomSegment propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableRoomSegment)).ToList());
                IReadOnlyCollection<IImmutableSiteSegment> copyOfHasSiteSegment = new ReadOnlyCollection<IImmutableSiteSegment>(entityToCopy.HasSiteSegment.Select((IImmutableSiteSegment propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableSiteSegment)).ToList());
                IReadOnlyCollection<IImmutableSpace> copyOfHasSpace = new ReadOnlyCollection<IImmutableSpace>(entityToCopy.HasSpace.Select((IImmutableSpace propertyToCopy) => copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIImmutableSpace)).ToList());
                
                // Assignments happen only after every value above is built. Until then the
                // registered copy has all-null fields, even while nested copies that found it in
                // the scope are running.
                copy._additionalProperties = copyOf_additionalProperties;
                copy._iri = copyOf_iri;
                copy.Comment = copyOfComment;
                copy.Description = copyOfDescription;
                copy.Number = copyOfNumber;
                copy.State = copyOfState;
                copy.Title = copyOfTitle;
                copy.ContainsEquipment = copyOfContainsEquipment;
                copy.HasAddress = copyOfHasAddress;
                copy.HasAdjacentLocation = copyOfHasAdjacentLocation;
                copy.HasApplicationFunction = copyOfHasApplicationFunction;
                copy.HasBuilding = copyOfHasBuilding;
                copy.HasFloor = copyOfHasFloor;
                copy.HasLocation = copyOfHasLocation;
                copy.HasLocationUsage = copyOfHasLocationUsage;
                copy.HasOutside = copyOfHasOutside;
                copy.HasRoom = copyOfHasRoom;
                copy.HasRoomSegment = copyOfHasRoomSegment;
                copy.HasSiteSegment = copyOfHasSiteSegment;
                copy.HasSpace = copyOfHasSpace;
                
                // The scope is disposed after this return value is computed, because the return
                // statement is inside the using block.
                return copy;
            }
        }
        
        /// <summary>
        /// Implementation of Copy-To interfaces. Returns a new instance of the interface that stems from the same class
        /// as this entity, with different mutability.
        /// </summary>
        public IMutableOutside CopyToIMutableOutside()
        {
        	// The mutable copy is built by MutableOutside from this instance, not by code in this
        	// class.
        	return MutableOutside.CopyFromIImmutableOutside(this);
        }

        /// <summary>
        /// Callers holding this entity as the unqualified IImmutableLocation get a full Outside
        /// clone. The method returns the result of CopyToIImmutableOutside, typed more broadly.
        /// </summary>
        IImmutableLocation IImmutableLocation.CopyToIImmutableLocation()
        {
            return this.CopyToIImmutableOutside();
        }
        
        /// <summary>
        /// Same forwarding for the mutable direction, so a mutable copy of an Outside stays an
        /// Outside.
        /// </summary>
        IMutableLocation IImmutableLocation.CopyToIMutableLocation()
        {
            return this.CopyToIMutableOutside();
        }
        
        /// <summary>
        /// A separate member from the unqualified one above because the Core interface is a
        /// different type with the same name. Without both, the class would not fulfil both
        /// interfaces.
        /// </summary>
        En5009062.Core.IImmutableLocation En5009062.Core.IImmutableLocation.CopyToIImmutableLocation()
        {
            return this.CopyToIImmutableOutside();
        }
        
        /// <summary>
        /// Mutable counterpart of the Core location copy, also forwarding to CopyToIMutableOutside.
        /// </summary>
        En5009062.Core.IMutableLocation En5009062.Core.IImmutableLocation.CopyToIMutableLocation()
        {
            return this.CopyToIMutableOutside();
        }

        /// <summary>
        /// The Core thing interface is another base of this entity; its copy methods route to the
        /// same two Outside copy methods.
        /// </summary>
        En5009062.Core.IImmutableThing En5009062.Core.IImmutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableOutside();
        }
        
        /// <summary>
        /// Returns a mutable Outside typed as the Core mutable thing.
        /// </summary>
        En5009062.Core.IMutableThing En5009062.Core.IImmutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableOutside();
        }

        /// <summary>
        /// The predefined Owl thing interface also needs both copy directions, and again both
        /// forward to the Outside-specific methods.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
        {
            return this.CopyToIImmutableOutside();
        }
        
        /// <summary>
        /// Mutable direction for the Owl thing interface.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
        {
            return this.CopyToIMutableOutside();
        }

        /// <summary>
        /// The generic generated-entity interface lets code copy any generated entity without
        /// knowing its class; here that still yields an Outside.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
        {
            return this.CopyToIImmutableOutside();
        }
        
        /// <summary>
        /// Generic mutable copy, forwarding to CopyToIMutableOutside.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToMutableEntity()
        {
            return this.CopyToIMutableOutside();
        }
        
        /// <summary>
        /// Builds an immutable Outside from a mutable one. Link elements are typed only by their
        /// base interfaces (IEquipment, ILocation and so on), so each element may be either mutable
        /// or immutable and is handled case by case.
        /// </summary>
        internal static IImmutableOutside CopyFromIMutableOutside(IMutableOutside copyFrom)
        {
            // Created empty first and filled through the private setters at the end, as in
            // CopyToIImmutableOutside.
            ImmutableOutside copy = new ImmutableOutside();
            using (var copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
            {
                // The scope is keyed by the mutable source object, so a mutable entity reached
                // again during the nested copies can be matched to this immutable copy.
                copyToEntityScope.RegisterCopy(copyFrom, copy);
                
                // Code generation for CopyToEntityScope logic
                IReadOnlyCollection<(string AttributeName, INode PropertyValue)> copyOf_additionalProperties = new ReadOnlyCollection<(string AttributeName, INode PropertyValue)>(new List<(string AttributeName, INode PropertyValue)>(copyFrom._additionalProperties));
                // Strings are shared as is; literal collections below are copied into new lists,
                // so later edits to the mutable source do not reach the result.
                string copyOf_iri = copyFrom._iri;
                // new List<string>(...) takes a snapshot of the current contents; the
                // ReadOnlyCollection wrapper only reads that private list.
                IReadOnlyCollection<string> copyOfComment = new ReadOnlyCollection<string>(new List<string>(copyFrom.Comment));
                IReadOnlyCollection<ILanguageTaggedString> copyOfDescription = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Description));
                string copyOfNumber = copyFrom.Number;
                string copyOfState = copyFrom.State;
                IReadOnlyCollection<ILanguageTaggedString> copyOfTitle = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Title));
                // An element that is not IMutableEquipment is cast to IImmutableEquipment and
                // passed to InvalidOperationWhenNull. An element of neither kind reaches that call
                // as null. Mutable elements use their own CopyToIImmutableEquipment. The receiver
                // of each method group is evaluated when the delegate is built, before the scope
                // decides whether to call it.
                IReadOnlyCollection<IImmutableEquipment> copyOfContainsEquipment = new ReadOnlyCollection<IImmutableEquipment>(copyFrom.ContainsEquipment.Select((IEquipment propertyToCopy) => (propertyToCopy as IMutableEquipment == null ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableEquipment).InvalidOperationWhenNull().CopyToIImmutableEquipment) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableEquipment).CopyToIImmutableEquipment))).ToList());
                IReadOnlyCollection<IImmutableAddress> copyOfHasAddress = new ReadOnlyCollection<IImmutableAddress>(copyFrom.HasAddress.Select((IAddress propertyToCopy) => (propertyToCopy as IMutableAddress == null ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableAddress).InvalidOperationWhenNull().CopyToIImmutableAddress) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableAddress).CopyToIImmutableAddress))).ToList());
                // Adjacent locations go through the same mutable-or-immutable branch. Either
                // branch yields an IImmutableLocation, so a mix of both kinds ends up all
                // immutable.
                IReadOnlyCollection<IImmutableLocation> copyOfHasAdjacentLocation = new ReadOnlyCollection<IImmutableLocation>(copyFrom.HasAdjacentLocation.Select((ILocation propertyToCopy) => (propertyToCopy as IMutableLocation == null ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableLocation).InvalidOperationWhenNull().CopyToIImmutableLocation) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableLocation).CopyToIImmutableLocation))).ToList());
                IReadOnlyCollection<IImmutableApplicationFunction> copyOfHasApplicationFunction = new ReadOnlyCollection<IImmutableApplicationFunction>(copyFrom.HasApplicationFunction.Select((IApplicationFunction propertyToCopy) => (propertyToCopy as IMutableApplicationFunction == null ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableApplicationFunction).InvalidOperationWhenNull().CopyToIImmutableApplicationFunction) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableApplicationFunction).CopyToIImmutableApplicationFunction))).ToList());
                IReadOnlyCollection<IImmutableBuilding> copyOfHasBuilding = new ReadOnlyCollection<IImmutableBuilding>(copyFrom.HasBuilding.Select((IBuilding propertyToCopy) => (propertyToCopy as IMutableBuilding == null ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableBuilding).InvalidOperationWhenNull().CopyToIImmutableBuilding) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableBuilding).CopyToIImmutableBuilding))).ToList());
                IReadOnlyCollection<IImmutableFloor> copyOfHasFloor = new ReadOnlyCollection<IImmutableFloor>(copyFrom.HasFloor.Select((IFloor propertyToCopy) => (propertyToCopy as IMutableFloor == null ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableFloor).InvalidOperationWhenNull().CopyToIImmutableFloor) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableFloor).CopyToIImmutableFloor))).ToList());
                IReadOnlyCollection<IImmutableLocation> copyOfHasLocation = new ReadOnlyCollection<IImmutableLocation>(copyFrom.HasLocation.Select((ILocation propertyToCopy) => (propertyToCopy as IMutableLocation == null ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableLocation).InvalidOperationWhenNull().CopyToIImmutableLocation) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableLocation).CopyToIImmutableLocation))).ToList());
                IReadOnlyCollection<IImmutableLocationUsage> copyOfHasLocationUsage = new ReadOnlyCollection<IImmutableLocationUsage>(copyFrom.HasLocationUsage.Select((ILocationUsage propertyToCopy) => (propertyToCopy as IMutableLocationUsage == null ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableLocationUsage).InvalidOperationWhenNull().CopyToIImmutableLocationUsage) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableLocationUsage).CopyToIImmutableLocationUsage))).ToList());
                // For Outside links, the mutable branch calls the mutable entity's own
                // CopyToIImmutableOutside, which may lead back into this method under the same
                // scope.
                IReadOnlyCollection<IImmutableOutside> copyOfHasOutside = new ReadOnlyCollection<IImmutableOutside>(copyFrom.HasOutside.Select((IOutside propertyToCopy) => (propertyToCopy as IMutableOutside == null ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableOutside).InvalidOperationWhenNull().CopyToIImmutableOutside) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableOutside).CopyToIImmutableOutside))).ToList());
                IReadOnlyCollection<IImmutableRoom> copyOfHasRoom = new ReadOnlyCollection<IImmutableRoom>(copyFrom.HasRoom.Select((IRoom propertyToCopy) => (propertyToCopy as IMutableRoom == null ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableRoom).InvalidOperationWhenNull().CopyToIImmutableRoom) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableRoom).CopyToIImmutableRoom))).ToList());
                IReadOnlyCollection<IImmutableRoomSegment> copyOfHasRoomSegment = new ReadOnlyCollection<IImmutableRoomSegment>(copyFrom.HasRoomSegment.Select((IRoomSegment propertyToCopy) => (propertyToCopy as IMutableRoomSegment == null ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableRoomSegment).InvalidOperationWhenNull().CopyToIImmutableRoomSegment) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableRoomSegment).CopyToIImmutableRoomSegment))).ToList());
                IReadOnlyCollection<IImmutableSiteSegment> copyOfHasSiteSegment = new ReadOnlyCollection<IImmutableSiteSegment>(copyFrom.HasSiteSegment.Select((ISiteSegment propertyToCopy) => (propertyToCopy as IMutableSiteSegment == null ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableSiteSegment).InvalidOperationWhenNull().CopyToIImmutableSiteSegment) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableSiteSegment).CopyToIImmutableSiteSegment))).ToList());
                IReadOnlyCollection<IImmutableSpace> copyOfHasSpace = new ReadOnlyCollection<IImmutableSpace>(copyFrom.HasSpace.Select((ISpace propertyToCopy) => (propertyToCopy as IMutableSpace == null ? copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableSpace).InvalidOperationWhenNull().CopyToIImmutableSpace) : copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IMutableSpace).CopyToIImmutableSpace))).ToList());
                
                // All values are assigned only after every collection has been converted, so a
                // failure in any element leaves this copy unreturned.
                copy._additionalProperties = copyOf_additionalProperties;
                copy._iri = copyOf_iri;
                copy.Comment = copyOfComment;
                copy.Description = copyOfDescription;
                copy.Number = copyOfNumber;
                copy.State = copyOfState;
                copy.Title = copyOfTitle;
                copy.ContainsEquipment = copyOfContainsEquipment;
                copy.HasAddress = copyOfHasAddress;
                copy.HasAdjacentLocation = copyOfHasAdjacentLocation;
                copy.HasApplicationFunction = copyOfHasApplicationFunction;
                copy.HasBuilding = copyOfHasBuilding;
                copy.HasFloor = copyOfHasFloor;
                copy.HasLocation = copyOfHasLocation;
                copy.HasLocationUsage = copyOfHasLocationUsage;
                copy.HasOutside = copyOfHasOutside;
                copy.HasRoom = copyOfHasRoom;
                copy.HasRoomSegment = copyOfHasRoomSegment;
                copy.HasSiteSegment = copyOfHasSiteSegment;
                copy.HasSpace = copyOfHasSpace;
                
                // Returned inside the using block, so the scope is released only after the result
                // is ready.
                return copy;
            }
		}

        #endregion
    }
}
