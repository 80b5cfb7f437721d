/*
 * Defines the mutable, editable form of an RDF-mapped location entity for an outdoor area, and
 * copies it both ways: into a new mutable copy and, by way of ImmutableOutside, into an immutable
 * one. Each property sits in a private field behind a public get/set pair, and a second, explicit
 * interface member hands out a fresh List snapshot as a read-only collection. The copy methods
 * pair the new object with its source in a CopyToEntityScope before walking any related entities.
 * Related entities are reached through CopyOrReturnExistingCopy with a per-item copy delegate. The
 * copy's setters are filled only after every value has been read.
 */
using Cyteza.Kim.Kim.AttributeAnnotations;
using En5009062.Core;
using En5009062.Tag;
using VDS.RDF;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Vcard.Ns;
using Cyteza.Kim.Kim.Predefined.Owl;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Common;

namespace En5009062.Loc
{
    /*
     * This file contains the class defintions for MutableOutside and the conversions of mutable to concrete immutable classes.
     */

    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#Outside")]
    public class MutableOutside : UniqueKimInstance, IMutableOutside
    {
        /// <summary>
        /// Stores each argument by reference and copies nothing, so the caller and this instance
        /// share the same list objects, and later edits made through either are visible to both; no
        /// argument is checked here.
        /// </summary>
        public MutableOutside(IList<(string propertyName, INode value)> additionalproperties, string iri, IList<string> comment, IList<ILanguageTaggedString> description, string number, string state, IList<ILanguageTaggedString> title, IList<IEquipment> containsEquipment, IList<IAddress> hasAddress, IList<ILocation> hasAdjacentLocation, IList<IApplicationFunction> hasApplicationFunction, IList<IBuilding> hasBuilding, IList<IFloor> hasFloor, IList<ILocation> hasLocation, IList<ILocationUsage> hasLocationUsage, IList<IOutside> hasOutside, IList<IRoom> hasRoom, IList<IRoomSegment> hasRoomSegment, IList<ISiteSegment> hasSiteSegment, IList<ISpace> hasSpace) : base() {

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

        #pragma warning disable CS8618 // Using KIM compile-time guaranteed no null values for required properties.
        #pragma warning disable CS8603 // Ditto.
        /// <summary>
        /// Used only by the copy methods below, which fill every field through the setters; until
        /// then the fields are null, which is why the nullable warnings are switched off around it.
        /// </summary>
        private MutableOutside() { }
        #pragma warning restore CS8618
        #pragma warning restore CS8603

        /// <summary>
        /// Backing store for extra (property name, node) pairs; its getter, like those of the other
        /// list properties, passes the field through Required, while Number and State return their
        /// fields directly and so may yield null.
        /// </summary>
        private IList<(string propertyName, INode value)> additionalproperties;
        
        [Order(118)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IList<(string, INode)> _additionalProperties { get => additionalproperties.Required(); set { additionalproperties = value; } }
        /// <summary>
        /// Explicit interface views such as this one build a new List from the current contents on
        /// every call, so a caller gets a snapshot that does not track later Add or Remove calls on
        /// the mutable list, though the elements themselves are shared.
        /// </summary>
        IReadOnlyCollection<(string, INode)> Core.IThing._additionalProperties => new List<(string propertyName, INode value)>(_additionalProperties);

        private string iri;
        
        [Order(130)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri { get => iri.Required(); set { iri = value; } }
        /// <summary>
        /// Returns the same string as the public getter, including its Required call.
        /// </summary>
        string Core.IThing._iri => _iri;

        private IList<string> comment;
        
        [Order(142)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public IList<string> Comment { get => comment.Required(); set { comment = value; } }
        /// <summary>
        /// Snapshot copy of Comment, same pattern as the other list views.
        /// </summary>
        IReadOnlyCollection<string> ILocation.Comment => new List<string>(Comment);

        private IList<ILanguageTaggedString> description;
        
        [Order(155)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Description { get => description.Required(); set { description = value; } }
        IReadOnlyCollection<ILanguageTaggedString> Core.IThing.Description => new List<ILanguageTaggedString>(Description);

        private string number;
        
        /// <summary>
        /// Number has no Required call on its getter, so a null value passes straight through both
        /// this getter and the interface view below.
        /// </summary>
        [Order(168)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string Number { get => number; set { number = value; } }
        /// <summary>
        /// Passes Number through unchanged, null included.
        /// </summary>
        string ILocation.Number => Number;

        private string state;
        
        /// <summary>
        /// State, like Number, returns its field unchecked and may be null.
        /// </summary>
        [Order(181)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string State { get => state; set { state = value; } }
        /// <summary>
        /// Passes State through unchanged, null included.
        /// </summary>
        string ILocation.State => State;

        private IList<ILanguageTaggedString> title;
        
        [Order(194)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Title { get => title.Required(); set { title = value; } }
        IReadOnlyCollection<ILanguageTaggedString> Core.IThing.Title => new List<ILanguageTaggedString>(Title);

        /// <summary>
        /// The properties from here on hold references to other entities rather than literals; the
        /// copy methods below copy these items one by one instead of only copying the list.
        /// </summary>
        private IList<IEquipment> containsEquipment;
        
        [Order(207)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
        public IList<IEquipment> ContainsEquipment { get => containsEquipment.Required(); set { containsEquipment = value; } }
        IReadOnlyCollection<IEquipment> ILocation.ContainsEquipment => new List<IEquipment>(ContainsEquipment);

        private IList<IAddress> hasAddress;
        
        [Order(219)]
        [Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
        public IList<IAddress> HasAddress { get => hasAddress.Required(); set { hasAddress = value; } }
        IReadOnlyCollection<IAddress> ILocation.HasAddress => new List<IAddress>(HasAddress);

        private IList<ILocation> hasAdjacentLocation;
        
        [Order(231)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
        public IList<ILocation> HasAdjacentLocation { get => hasAdjacentLocation.Required(); set { hasAdjacentLocation = value; } }
        IReadOnlyCollection<ILocation> ILocation.HasAdjacentLocation => new List<ILocation>(HasAdjacentLocation);

        private IList<IApplicationFunction> hasApplicationFunction;
        
        [Order(243)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
        public IList<IApplicationFunction> HasApplicationFunction { get => hasApplicationFunction.Required(); set { hasApplicationFunction = value; } }
        IReadOnlyCollection<IApplicationFunction> ILocation.HasApplicationFunction => new List<IApplicationFunction>(HasApplicationFunction);

        private IList<IBuilding> hasBuilding;
        
        [Order(255)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
        public IList<IBuilding> HasBuilding { get => hasBuilding.Required(); set { hasBuilding = value; } }
        IReadOnlyCollection<IBuilding> ILocation.HasBuilding => new List<IBuilding>(HasBuilding);

        private IList<IFloor> hasFloor;
        
        [Order(267)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
        public IList<IFloor> HasFloor { get => hasFloor.Required(); set { hasFloor = value; } }
        IReadOnlyCollection<IFloor> ILocation.HasFloor => new List<IFloor>(HasFloor);

        private IList<ILocation> hasLocation;
        
        [Order(279)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
        public IList<ILocation> HasLocation { get => hasLocation.Required(); set { hasLocation = value; } }
        IReadOnlyCollection<ILocation> ILocation.HasLocation => new List<ILocation>(HasLocation);

        private IList<ILocationUsage> hasLocationUsage;
        
        [Order(291)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
        public IList<ILocationUsage> HasLocationUsage { get => hasLocationUsage.Required(); set { hasLocationUsage = value; } }
        IReadOnlyCollection<ILocationUsage> ILocation.HasLocationUsage => new List<ILocationUsage>(HasLocationUsage);

        private IList<IOutside> hasOutside;
        
        [Order(303)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
        public IList<IOutside> HasOutside { get => hasOutside.Required(); set { hasOutside = value; } }
        /// <summary>
        /// HasOutside can hold other entities of this same type, so copying walks back into
        /// CopyToIMutableOutside for each such item.
        /// </summary>
        IReadOnlyCollection<IOutside> ILocation.HasOutside => new List<IOutside>(HasOutside);

        private IList<IRoom> hasRoom;
        
        [Order(315)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
        public IList<IRoom> HasRoom { get => hasRoom.Required(); set { hasRoom = value; } }
        IReadOnlyCollection<IRoom> ILocation.HasRoom => new List<IRoom>(HasRoom);

        private IList<IRoomSegment> hasRoomSegment;
        
        [Order(327)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
        public IList<IRoomSegment> HasRoomSegment { get => hasRoomSegment.Required(); set { hasRoomSegment = value; } }
        IReadOnlyCollection<IRoomSegment> ILocation.HasRoomSegment => new List<IRoomSegment>(HasRoomSegment);

        private IList<ISiteSegment> hasSiteSegment;
        
        [Order(339)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
        public IList<ISiteSegment> HasSiteSegment { get => hasSiteSegment.Required(); set { hasSiteSegment = value; } }
        IReadOnlyCollection<ISiteSegment> ILocation.HasSiteSegment => new List<ISiteSegment>(HasSiteSegment);

        private IList<ISpace> hasSpace;
        
        [Order(351)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
        public IList<ISpace> HasSpace { get => hasSpace.Required(); set { hasSpace = value; } }
        IReadOnlyCollection<ISpace> ILocation.HasSpace => new List<ISpace>(HasSpace);

        /// <summary>
        /// Returns a new MutableOutside whose literal lists are new List instances holding the same
        /// elements, and whose related entities are each replaced by a mutable copy obtained
        /// through the shared scope.
        /// </summary>
        public IMutableOutside CopyToIMutableOutside() {

            var __source = this;
            // Built with the private constructor, so every field stays null until the assignments
            // at the end of the scope.
            var copy = new MutableOutside();
            // GetOrCreateScope may hand back a scope that is already open, which lets nested copy
            // calls made for related entities use the same source-to-copy pairings as this call.
            using (var __copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
            {
                // The pairing is recorded before any related list is walked, so lookups made while
                // copying items, including ones whose references lead back to this object, can see
                // this copy.
                __copyToEntityScope.RegisterCopy(__source, copy);
                // Copies the list but not the nodes inside it; the copy and the source share the
                // same INode objects.
                var __additionalProperties = new List<(string propertyName, INode value)>(__source._additionalProperties);
                // Strings cannot change, so the IRI, Number and State are simply shared with the
                // source.
                var __iri = __source._iri;
                // New list, same string elements, so adding or removing comments on either object
                // does not affect the other.
                var __comment = new List<string>(__source.Comment);
                // Language-tagged strings are shared by reference; only the list holding them is
                // new.
                var __description = new List<ILanguageTaggedString>(__source.Description);
                var __number = __source.Number;
                var __state = __source.State;
                var __title = new List<ILanguageTaggedString>(__source.Title);
                // For each item, a mutable item supplies its own CopyToIMutableEquipment as the
                // delegate; any other item is cast with as to the immutable interface, and a
                // failed cast gives null, which goes to InvalidOperationWhenNull. That receiver is
                // evaluated while the delegate is built, before CopyOrReturnExistingCopy decides
                // whether to reuse an existing copy. Example: an immutable equipment already
                // copied earlier in this scope still has its cast and InvalidOperationWhenNull
                // run, and then the earlier copy is returned.
                var __containsEquipment = new List<IEquipment>(__source.ContainsEquipment.Select(propertyToCopy => propertyToCopy is IMutableEquipment mutableItem ? __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableItem.CopyToIMutableEquipment) : __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableEquipment).InvalidOperationWhenNull().CopyToIMutableEquipment)).ToList());
                // Same per-item rule as ContainsEquipment, using the address interfaces.
                var __hasAddress = new List<IAddress>(__source.HasAddress.Select(propertyToCopy => propertyToCopy is IMutableAddress mutableItem ? __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableItem.CopyToIMutableAddress) : __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableAddress).InvalidOperationWhenNull().CopyToIMutableAddress)).ToList());
                // Adjacent locations use the general location interfaces, so each item's own
                // CopyToIMutableLocation decides which concrete mutable type comes back.
                var __hasAdjacentLocation = new List<ILocation>(__source.HasAdjacentLocation.Select(propertyToCopy => propertyToCopy is IMutableLocation mutableItem ? __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableItem.CopyToIMutableLocation) : __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableLocation).InvalidOperationWhenNull().CopyToIMutableLocation)).ToList());
                var __hasApplicationFunction = new List<IApplicationFunction>(__source.HasApplicationFunction.Select(propertyToCopy => propertyToCopy is IMutableApplicationFunction mutableItem ? __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableItem.CopyToIMutableApplicationFunction) : __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableApplicationFunction).InvalidOperationWhenNull().CopyToIMutableApplicationFunction)).ToList());
                var __hasBuilding = new List<IBuilding>(__source.HasBuilding.Select(propertyToCopy => propertyToCopy is IMutableBuilding mutableItem ? __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableItem.CopyToIMutableBuilding) : __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableBuilding).InvalidOperationWhenNull().CopyToIMutableBuilding)).ToList());
                var __hasFloor = new List<IFloor>(__source.HasFloor.Select(propertyToCopy => propertyToCopy is IMutableFloor mutableItem ? __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableItem.CopyToIMutableFloor) : __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableFloor).InvalidOperationWhenNull().CopyToIMutableFloor)).ToList());
                // HasLocation follows the same pattern as HasAdjacentLocation; an entity listed in
                // both is copied once if the scope returns the existing copy for the second
                // sighting.
                var __hasLocation = new List<ILocation>(__source.HasLocation.Select(propertyToCopy => propertyToCopy is IMutableLocation mutableItem ? __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableItem.CopyToIMutableLocation) : __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableLocation).InvalidOperationWhenNull().CopyToIMutableLocation)).ToList());
                var __hasLocationUsage = new List<ILocationUsage>(__source.HasLocationUsage.Select(propertyToCopy => propertyToCopy is IMutableLocationUsage mutableItem ? __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableItem.CopyToIMutableLocationUsage) : __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableLocationUsage).InvalidOperationWhenNull().CopyToIMutableLocationUsage)).ToList());
                // For mutable items this calls CopyToIMutableOutside on another instance, a
                // recursive call that opens its scope with GetOrCreateScope and therefore joins
                // this one; an item that is this very object is looked up through the pairing
                // registered above.
                var __hasOutside = new List<IOutside>(__source.HasOutside.Select(propertyToCopy => propertyToCopy is IMutableOutside mutableItem ? __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableItem.CopyToIMutableOutside) : __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableOutside).InvalidOperationWhenNull().CopyToIMutableOutside)).ToList());
                var __hasRoom = new List<IRoom>(__source.HasRoom.Select(propertyToCopy => propertyToCopy is IMutableRoom mutableItem ? __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableItem.CopyToIMutableRoom) : __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableRoom).InvalidOperationWhenNull().CopyToIMutableRoom)).ToList());
                var __hasRoomSegment = new List<IRoomSegment>(__source.HasRoomSegment.Select(propertyToCopy => propertyToCopy is IMutableRoomSegment mutableItem ? __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableItem.CopyToIMutableRoomSegment) : __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableRoomSegment).InvalidOperationWhenNull().CopyToIMutableRoomSegment)).ToList());
                var __hasSiteSegment = new List<ISiteSegment>(__source.HasSiteSegment.Select(propertyToCopy => propertyToCopy is IMutableSiteSegment mutableItem ? __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableItem.CopyToIMutableSiteSegment) : __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableSiteSegment).InvalidOperationWhenNull().CopyToIMutableSiteSegment)).ToList());
                // The last related list; after it every value needed for the copy is held in
                // locals.
                var __hasSpace = new List<ISpace>(__source.HasSpace.Select(propertyToCopy => propertyToCopy is IMutableSpace mutableItem ? __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, mutableItem.CopyToIMutableSpace) : __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableSpace).InvalidOperationWhenNull().CopyToIMutableSpace)).ToList());

                // Assignment happens only after all reads, so if any item copy throws above, copy
                // is left with null fields even though it is already registered in the scope.
                copy._additionalProperties = __additionalProperties;
                copy._iri = __iri;
                copy.Comment = __comment;
                copy.Description = __description;
                copy.Number = __number;
                copy.State = __state;
                copy.Title = __title;
                // The setters take the new lists as they are, so the copy owns lists that nothing
                // else references.
                copy.ContainsEquipment = __containsEquipment;
                copy.HasAddress = __hasAddress;
                copy.HasAdjacentLocation = __hasAdjacentLocation;
                copy.HasApplicationFunction = __hasApplicationFunction;
                copy.HasBuilding = __hasBuilding;
                copy.HasFloor = __hasFloor;
                copy.HasLocation = __hasLocation;
                copy.HasLocationUsage = __hasLocationUsage;
                copy.HasOutside = __hasOutside;
                copy.HasRoom = __hasRoom;
                copy.HasRoomSegment = __hasRoomSegment;
                copy.HasSiteSegment = __hasSiteSegment;
                copy.HasSpace = __hasSpace;
                // Returning inside the using block still disposes the scope before control leaves
                // the method.
                return copy;
            }
        }

        /// <summary>
        /// Delegates all work to ImmutableOutside.CopyFromIMutableOutside, passing this instance as
        /// the source.
        /// </summary>
        public IImmutableOutside CopyToIImmutableOutside() {

            return ImmutableOutside.CopyFromIMutableOutside(this);
        }

        /// <summary>
        /// Each inherited copy method, whether from the local, Core or Owl interfaces or the
        /// code-generated entity interface, is routed to one of the two Outside copy methods, so a
        /// caller holding this object under any base interface still gets an Outside copy back.
        /// </summary>
        IImmutableLocation IMutableLocation.CopyToIImmutableLocation() => CopyToIImmutableOutside();
        IMutableLocation IMutableLocation.CopyToIMutableLocation() => CopyToIMutableOutside();
        Core.IImmutableLocation Core.IMutableLocation.CopyToIImmutableLocation() => CopyToIImmutableOutside();
        Core.IMutableLocation Core.IMutableLocation.CopyToIMutableLocation() => CopyToIMutableOutside();
        /// <summary>
        /// The Core thing interfaces resolve to the same Outside copies as the location ones above.
        /// </summary>
        Core.IImmutableThing Core.IMutableThing.CopyToIImmutableThing() => CopyToIImmutableOutside();
        Core.IMutableThing Core.IMutableThing.CopyToIMutableThing() => CopyToIMutableOutside();
        /// <summary>
        /// The Owl thing interfaces are qualified in full because Core declares interfaces with the
        /// same names.
        /// </summary>
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing() => CopyToIImmutableOutside();
        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing() => CopyToIMutableOutside();
        /// <summary>
        /// The code-generated entity interface is routed the same way, immutable to immutable and
        /// mutable to mutable.
        /// </summary>
        ICodeGeneratedImmutableEntity ICodeGeneratedMutableEntity.CopyToImmutableEntity() => CopyToIImmutableOutside();
        ICodeGeneratedMutableEntity ICodeGeneratedMutableEntity.CopyToMutableEntity() => CopyToIMutableOutside();

        /// <summary>
        /// Builds a mutable copy from an immutable source; it mirrors CopyToIMutableOutside step
        /// for step, but because every item on an immutable source is called through its own
        /// CopyToIMutable member, no mutable-or-immutable test or cast is needed here.
        /// </summary>
        internal static IMutableOutside CopyFromIImmutableOutside(IImmutableOutside copyFrom) {

            // Starts empty, exactly as in CopyToIMutableOutside, and receives its values only at
            // the end of the scope.
            var copy = new MutableOutside();
            using (var __copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
            {
                // Registers the immutable source against the new copy before any related entity is
                // visited, for the same reason as in CopyToIMutableOutside.
                __copyToEntityScope.RegisterCopy(copyFrom, copy);
                // The literal lists are copied shallowly here too: new lists, shared elements.
                var __additionalProperties = new List<(string propertyName, INode value)>(copyFrom._additionalProperties);
                var __iri = copyFrom._iri;
                var __comment = new List<string>(copyFrom.Comment);
                var __description = new List<ILanguageTaggedString>(copyFrom.Description);
                var __number = copyFrom.Number;
                var __state = copyFrom.State;
                var __title = new List<ILanguageTaggedString>(copyFrom.Title);
                // Each item's own CopyToIMutableEquipment becomes the delegate, and
                // CopyOrReturnExistingCopy may return a copy already made in this scope instead of
                // calling it.
                var __containsEquipment = new List<IEquipment>(copyFrom.ContainsEquipment.Select(propertyToCopy => __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipment)).ToList());
                var __hasAddress = new List<IAddress>(copyFrom.HasAddress.Select(propertyToCopy => __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableAddress)).ToList());
                // Adjacent locations and HasLocation below both go through CopyToIMutableLocation,
                // so the concrete mutable type comes from each item.
                var __hasAdjacentLocation = new List<ILocation>(copyFrom.HasAdjacentLocation.Select(propertyToCopy => __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableLocation)).ToList());
                var __hasApplicationFunction = new List<IApplicationFunction>(copyFrom.HasApplicationFunction.Select(propertyToCopy => __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableApplicationFunction)).ToList());
                var __hasBuilding = new List<IBuilding>(copyFrom.HasBuilding.Select(propertyToCopy => __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableBuilding)).ToList());
                var __hasFloor = new List<IFloor>(copyFrom.HasFloor.Select(propertyToCopy => __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableFloor)).ToList());
                var __hasLocation = new List<ILocation>(copyFrom.HasLocation.Select(propertyToCopy => __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableLocation)).ToList());
                var __hasLocationUsage = new List<ILocationUsage>(copyFrom.HasLocationUsage.Select(propertyToCopy => __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableLocationUsage)).ToList());
                // The delegate here is the item's CopyToIMutableOutside, so nested outside
                // entities are copied through the shared scope as well.
                var __hasOutside = new List<IOutside>(copyFrom.HasOutside.Select(propertyToCopy => __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableOutside)).ToList());
                var __hasRoom = new List<IRoom>(copyFrom.HasRoom.Select(propertyToCopy => __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableRoom)).ToList());
                var __hasRoomSegment = new List<IRoomSegment>(copyFrom.HasRoomSegment.Select(propertyToCopy => __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableRoomSegment)).ToList());
                var __hasSiteSegment = new List<ISiteSegment>(copyFrom.HasSiteSegment.Select(propertyToCopy => __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableSiteSegment)).ToList());
                // The last related list; the copy's setters are filled only after it has been
                // read.
                var __hasSpace = new List<ISpace>(copyFrom.HasSpace.Select(propertyToCopy => __copyToEntityScope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableSpace)).ToList());

                // As in the other copy method, the setters run only after every read has
                // succeeded, and the freshly built lists become owned by the copy.
                copy._additionalProperties = __additionalProperties;
                copy._iri = __iri;
                copy.Comment = __comment;
                copy.Description = __description;
                copy.Number = __number;
                copy.State = __state;
                copy.Title = __title;
                copy.ContainsEquipment = __containsEquipment;
                copy.HasAddress = __hasAddress;
                copy.HasAdjacentLocation = __hasAdjacentLocation;
                copy.HasApplicationFunction = __hasApplicationFunction;
                copy.HasBuilding = __hasBuilding;
                copy.HasFloor = __hasFloor;
                copy.HasLocation = __hasLocation;
                copy.HasLocationUsage = __hasLocationUsage;
                copy.HasOutside = __hasOutside;
                copy.HasRoom = __hasRoom;
                copy.HasRoomSegment = __hasRoomSegment;
                copy.HasSiteSegment = __hasSiteSegment;
                copy.HasSpace = __hasSpace;
                // The scope opened above is disposed as this return leaves the using block.
                return copy;
            }
        }

    }
}
