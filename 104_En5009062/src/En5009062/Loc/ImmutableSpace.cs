/*
 * Holds a read-only snapshot of one RDF entity of the class named in the Iri attribute below. It
 * carries literal values: comments, a number, a state, titles, descriptions and extra
 * predicate/node pairs. It also carries collections of related immutable entities such as
 * equipment, addresses, buildings, floors, rooms and other spaces. Values come in either through
 * the public constructor or through the two copy methods, which create a blank instance and fill
 * it through private setters. CopyToIImmutableSpace and the static CopyFromIMutableSpace both open
 * a CopyToEntityScope, register the source and its copy first, and copy each related entity
 * through CopyOrReturnExistingCopy before assigning any field. The explicit interface members
 * forward the location, thing and entity views, and their copy methods, to these same properties
 * and methods.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Cyteza.Kim.Common;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;

using VDS.RDF;

using Vcard.Ns;

namespace En5009062.Loc
{
    /// <summary>
    /// Carries the RDF class IRI for this type, just as each property below carries its predicate
    /// IRI in an Iri attribute and, for literal values, a datatype IRI in LiteralType.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#Space")]
    public class ImmutableSpace : UniqueKimInstance,  IImmutableSpace
    {
        #region private fields
        /// <summary>
        /// Predicate/node pairs kept beside the typed properties, each a predicate string and a
        /// dotNetRDF INode; the copy methods put the pairs into a new list but keep the same INode
        /// objects.
        /// </summary>
        private IReadOnlyCollection<ValueTuple<string, INode>> additionalproperties;
        /// <summary>
        /// Exposed as _iri; both copy methods hand the same string to the copy, so an original and
        /// its copy report the same IRI.
        /// </summary>
        private string iri;
        private IReadOnlyCollection<string> comment;
        private IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> description;
        /// <summary>
        /// Number and State are single strings, and unlike the collection fields their getters
        /// return them without the Required call, so a null passed to the constructor comes back as
        /// null.
        /// </summary>
        private string number;
        private string state;
        private IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> title;
        /// <summary>
        /// Each relation field holds immutable entity interfaces; the explicit ILocation members
        /// further down expose these same collections under broader element types.
        /// </summary>
        private IReadOnlyCollection<En5009062.Core.IImmutableEquipment> containsEquipment;
        private IReadOnlyCollection<IImmutableAddress> hasAddress;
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
        /// <summary>
        /// Spaces can list further spaces here, so the copy methods recurse through this collection
        /// as well as copying its elements one by one.
        /// </summary>
        private IReadOnlyCollection<IImmutableSpace> hasSpace;
        #endregion
#pragma warning restore
        /// <summary>
        /// Stores every argument as given, nulls included, with no checks and no copies of the
        /// collections; the getters later pass the collection fields and the IRI through
        /// Required(null), while Number and State are returned as stored.
        /// </summary>
        public ImmutableSpace(IReadOnlyCollection<ValueTuple<string, INode>> additionalproperties,string iri,IReadOnlyCollection<string> comment,IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> description,string number,string state,IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> title,IReadOnlyCollection<En5009062.Core.IImmutableEquipment> containsEquipment,IReadOnlyCollection<IImmutableAddress> hasAddress,IReadOnlyCollection<IImmutableLocation> hasAdjacentLocation,IReadOnlyCollection<En5009062.Core.IImmutableApplicationFunction> hasApplicationFunction,IReadOnlyCollection<IImmutableBuilding> hasBuilding,IReadOnlyCollection<IImmutableFloor> hasFloor,IReadOnlyCollection<IImmutableLocation> hasLocation,IReadOnlyCollection<En5009062.Tag.IImmutableLocationUsage> hasLocationUsage,IReadOnlyCollection<IImmutableOutside> hasOutside,IReadOnlyCollection<IImmutableRoom> hasRoom,IReadOnlyCollection<IImmutableRoomSegment> hasRoomSegment,IReadOnlyCollection<IImmutableSiteSegment> hasSiteSegment,IReadOnlyCollection<IImmutableSpace> hasSpace)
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
        /// Used only by the two copy methods in this class, which need an instance before any field
        /// is known so that it can be registered in the copy scope before its relations are copied.
        /// </summary>
        private ImmutableSpace()
        {
            /*
             * for cloning
             */
        }
        /// <summary>
        /// The getter routes the field through Required(null), as do the getters of _iri and of
        /// every collection property; the private setter exists so the copy methods can fill a
        /// blank instance after construction.
        /// </summary>
        [Order]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IReadOnlyCollection<ValueTuple<string, INode>> _additionalProperties
        {
            get { return this.additionalproperties.Required(null); }
            private set => this.additionalproperties = value;
        }
        [Order]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            // The IRI getter also goes through Required(null), so the copy methods read it through
            // the same path as the collections.
            get { return this.iri.Required(null); }
            private set => this.iri = value;
        }
        [Order]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public IReadOnlyCollection<string> Comment
        {
            get { return this.comment.Required(null); }
            private set => this.comment = value;
        }
        [Order]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description
        {
            get { return this.description.Required(null); }
            private set => this.description = value;
        }
        [Order]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string Number
        {
            // Returned straight from the field; both copy methods pass the value on unchanged,
            // null included.
            get { return this.number; }
            private set => this.number = value;
        }
        [Order]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string State
        {
            get { return this.state; }
            private set => this.state = value;
        }
        [Order]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title
        {
            get { return this.title.Required(null); }
            private set => this.title = value;
        }
        [Order]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
        public IReadOnlyCollection<En5009062.Core.IImmutableEquipment> ContainsEquipment
        {
            get { return this.containsEquipment.Required(null); }
            private set => this.containsEquipment = value;
        }
        /// <summary>
        /// Explicit ILocation member that returns the same collection object rather than a new
        /// list; converting it to a collection of the broader element interface works because
        /// IReadOnlyCollection&lt;T&gt; is covariant in T.
        /// </summary>
        IReadOnlyCollection<En5009062.Core.IEquipment> ILocation.ContainsEquipment => ContainsEquipment;
        [Order]
        [Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
        public IReadOnlyCollection<IImmutableAddress> HasAddress
        {
            get { return this.hasAddress.Required(null); }
            private set => this.hasAddress = value;
        }
        /// <summary>
        /// Same forwarding pattern as the other ILocation members: each relation has one getter
        /// that hands back the typed property's collection under the broader interface.
        /// </summary>
        IReadOnlyCollection<IAddress> ILocation.HasAddress => HasAddress;
        [Order]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
        public IReadOnlyCollection<IImmutableLocation> HasAdjacentLocation
        {
            get { return this.hasAdjacentLocation.Required(null); }
            private set => this.hasAdjacentLocation = value;
        }
        /// <summary>
        /// HasAdjacentLocation and HasLocation both hold IImmutableLocation, so an element may be
        /// an ImmutableSpace, whose explicit CopyToIImmutableLocation below forwards to
        /// CopyToIImmutableSpace when these collections are copied.
        /// </summary>
        IReadOnlyCollection<ILocation> ILocation.HasAdjacentLocation => HasAdjacentLocation;
        [Order]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
        public IReadOnlyCollection<En5009062.Core.IImmutableApplicationFunction> HasApplicationFunction
        {
            get { return this.hasApplicationFunction.Required(null); }
            private set => this.hasApplicationFunction = value;
        }
        IReadOnlyCollection<En5009062.Core.IApplicationFunction> ILocation.HasApplicationFunction => HasApplicationFunction;
        [Order]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
        public IReadOnlyCollection<IImmutableBuilding> HasBuilding
        {
            get { return this.hasBuilding.Required(null); }
            private set => this.hasBuilding = value;
        }
        IReadOnlyCollection<IBuilding> ILocation.HasBuilding => HasBuilding;
        [Order]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
        public IReadOnlyCollection<IImmutableFloor> HasFloor
        {
            get { return this.hasFloor.Required(null); }
            private set => this.hasFloor = value;
        }
        IReadOnlyCollection<IFloor> ILocation.HasFloor => HasFloor;
        [Order]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
        public IReadOnlyCollection<IImmutableLocation> HasLocation
        {
            get { return this.hasLocation.Required(null); }
            private set => this.hasLocation = value;
        }
        IReadOnlyCollection<ILocation> ILocation.HasLocation => HasLocation;
        [Order]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
        public IReadOnlyCollection<En5009062.Tag.IImmutableLocationUsage> HasLocationUsage
        {
            get { return this.hasLocationUsage.Required(null); }
            private set => this.hasLocationUsage = value;
        }
        IReadOnlyCollection<En5009062.Tag.ILocationUsage> ILocation.HasLocationUsage => HasLocationUsage;
        [Order]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
        public IReadOnlyCollection<IImmutableOutside> HasOutside
        {
            get { return this.hasOutside.Required(null); }
            private set => this.hasOutside = value;
        }
        IReadOnlyCollection<IOutside> ILocation.HasOutside => HasOutside;
        [Order]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
        public IReadOnlyCollection<IImmutableRoom> HasRoom
        {
            get { return this.hasRoom.Required(null); }
            private set => this.hasRoom = value;
        }
        IReadOnlyCollection<IRoom> ILocation.HasRoom => HasRoom;
        [Order]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
        public IReadOnlyCollection<IImmutableRoomSegment> HasRoomSegment
        {
            get { return this.hasRoomSegment.Required(null); }
            private set => this.hasRoomSegment = value;
        }
        IReadOnlyCollection<IRoomSegment> ILocation.HasRoomSegment => HasRoomSegment;
        [Order]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
        public IReadOnlyCollection<IImmutableSiteSegment> HasSiteSegment
        {
            get { return this.hasSiteSegment.Required(null); }
            private set => this.hasSiteSegment = value;
        }
        IReadOnlyCollection<ISiteSegment> ILocation.HasSiteSegment => HasSiteSegment;
        [Order]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
        public IReadOnlyCollection<IImmutableSpace> HasSpace
        {
            get { return this.hasSpace.Required(null); }
            private set => this.hasSpace = value;
        }
        /// <summary>
        /// Last of the ILocation forwards; like the others it returns the HasSpace collection
        /// itself, so what callers see through ILocation and through IImmutableSpace is always the
        /// same object.
        /// </summary>
        IReadOnlyCollection<ISpace> ILocation.HasSpace => HasSpace;
        #region Implementation of interface 'IImmutableSpace'
        /// <summary>
        /// Copies the current instance of <see cref="ImmutableSpace"/> to a new instance implementing <see cref="IImmutableSpace"/>.
        /// </summary>
        /// <returns>A new instance implementing <see cref="IImmutableSpace"/>, which is a copy of the current instance.</returns>
        public IImmutableSpace CopyToIImmutableSpace()
        {
            // Builds a new ImmutableSpace whose literal collections are fresh lists of the same
            // elements and whose related entities are copied through the shared scope.
            ImmutableSpace copyFrom = this;
            ImmutableSpace copyTo = new ImmutableSpace();
            // Copy calls made inside this block call GetOrCreateScope again while this scope is
            // still open; one example is CopyToIImmutableSpace on an ImmutableSpace found in
            // HasSpace.
            using (CopyToEntityScope copyScope = CopyToEntityScope.GetOrCreateScope())
            {
                // Registration happens before any relation is read, so the scope already holds
                // this instance paired with copyTo while nested copies run. Example: space A lists
                // space B in HasSpace and B lists A; copying A registers A, then copies B, and B's
                // own lookup for A is made while A and copyTo are already in the scope.
                copyScope.RegisterCopy(copyFrom, copyTo);
                // Literal collections get a new list with the same elements: the value-tuple pairs
                // are copied by value but still refer to the same INode objects, and strings and
                // tagged strings are shared rather than copied.
                var additionalproperties_Copy = new ReadOnlyCollection<ValueTuple<string, INode>>(copyFrom._additionalProperties.ToList());
                var iri_Copy = copyFrom._iri;
                var comment_Copy = new ReadOnlyCollection<string>(copyFrom.Comment.ToList());
                var description_Copy = new ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description.ToList());
                var number_Copy = copyFrom.Number;
                var state_Copy = copyFrom.State;
                var title_Copy = new ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title.ToList());
                // Select is lazy; ToList forces every CopyOrReturnExistingCopy call to run here,
                // inside the using block, before the scope is disposed. Each element is the key
                // for its own copy, and the lambda that makes a new copy is handed to the scope
                // rather than called directly.
                var containsEquipment_Copy = new ReadOnlyCollection<En5009062.Core.IImmutableEquipment>(copyFrom.ContainsEquipment.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableEquipment())).ToList());
                var hasAddress_Copy = new ReadOnlyCollection<IImmutableAddress>(copyFrom.HasAddress.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableAddress())).ToList());
                var hasAdjacentLocation_Copy = new ReadOnlyCollection<IImmutableLocation>(copyFrom.HasAdjacentLocation.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableLocation())).ToList());
                var hasApplicationFunction_Copy = new ReadOnlyCollection<En5009062.Core.IImmutableApplicationFunction>(copyFrom.HasApplicationFunction.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableApplicationFunction())).ToList());
                var hasBuilding_Copy = new ReadOnlyCollection<IImmutableBuilding>(copyFrom.HasBuilding.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableBuilding())).ToList());
                var hasFloor_Copy = new ReadOnlyCollection<IImmutableFloor>(copyFrom.HasFloor.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableFloor())).ToList());
                // An element that appears in both HasAdjacentLocation and HasLocation is passed to
                // CopyOrReturnExistingCopy twice, with the same key and the same open scope.
                var hasLocation_Copy = new ReadOnlyCollection<IImmutableLocation>(copyFrom.HasLocation.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableLocation())).ToList());
                var hasLocationUsage_Copy = new ReadOnlyCollection<En5009062.Tag.IImmutableLocationUsage>(copyFrom.HasLocationUsage.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableLocationUsage())).ToList());
                var hasOutside_Copy = new ReadOnlyCollection<IImmutableOutside>(copyFrom.HasOutside.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableOutside())).ToList());
                var hasRoom_Copy = new ReadOnlyCollection<IImmutableRoom>(copyFrom.HasRoom.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableRoom())).ToList());
                var hasRoomSegment_Copy = new ReadOnlyCollection<IImmutableRoomSegment>(copyFrom.HasRoomSegment.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableRoomSegment())).ToList());
                var hasSiteSegment_Copy = new ReadOnlyCollection<IImmutableSiteSegment>(copyFrom.HasSiteSegment.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableSiteSegment())).ToList());
                // Elements that are ImmutableSpace recurse into this method, which registers each
                // of them in the same open scope before walking their own relations.
                var hasSpace_Copy = new ReadOnlyCollection<IImmutableSpace>(copyFrom.HasSpace.Select(propertyToCopy => copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableSpace())).ToList());

                // Fields are set only after every copy above has finished; until then copyTo is
                // already registered in the scope but all its fields are still null, which is what
                // any nested lookup that reaches it would see.
                copyTo._additionalProperties  = additionalproperties_Copy;
                copyTo._iri  = iri_Copy;
                copyTo.Comment  = comment_Copy;
                copyTo.Description  = description_Copy;
                copyTo.Number = number_Copy;
                copyTo.State = state_Copy;
                copyTo.Title  = title_Copy;
                copyTo.ContainsEquipment = containsEquipment_Copy;
                copyTo.HasAddress = hasAddress_Copy;
                copyTo.HasAdjacentLocation = hasAdjacentLocation_Copy;
                copyTo.HasApplicationFunction = hasApplicationFunction_Copy;
                copyTo.HasBuilding = hasBuilding_Copy;
                copyTo.HasFloor = hasFloor_Copy;
                copyTo.HasLocation = hasLocation_Copy;
                copyTo.HasLocationUsage = hasLocationUsage_Copy;
                copyTo.HasOutside = hasOutside_Copy;
                copyTo.HasRoom = hasRoom_Copy;
                copyTo.HasRoomSegment = hasRoomSegment_Copy;
                copyTo.HasSiteSegment = hasSiteSegment_Copy;
                copyTo.HasSpace = hasSpace_Copy;

            }
#pragma warning restore
            // Handed back as IImmutableSpace; the object is the ImmutableSpace filled above, now
            // carrying all twenty values.
            return copyTo;
        }
        /// <summary>
        /// Copies the current instance of <see cref="ImmutableSpace"/> to a new instance implementing <see cref="IMutableSpace"/>.
        /// </summary>
        /// <returns>A new instance implementing <see cref="IMutableSpace"/>, which is a copy of the current instance.</returns>
        public IMutableSpace CopyToIMutableSpace()
        {
            // Mutable copies are built by MutableSpace from this instance, not in this class.
            return MutableSpace.CopyFromIImmutableSpace(this);
        }
        /// <summary>
        /// Every base interface's copy methods forward to the two concrete copy methods, so copying
        /// through a location or thing view still yields a full space copy rather than a reduced
        /// entity.
        /// </summary>
        IImmutableLocation IImmutableLocation.CopyToIImmutableLocation() => CopyToIImmutableSpace();
        IMutableLocation IImmutableLocation.CopyToIMutableLocation() => CopyToIMutableSpace();
        En5009062.Core.IImmutableLocation En5009062.Core.IImmutableLocation.CopyToIImmutableLocation() => CopyToIImmutableSpace();
        En5009062.Core.IMutableLocation En5009062.Core.IImmutableLocation.CopyToIMutableLocation() => CopyToIMutableSpace();
        En5009062.Core.IImmutableThing En5009062.Core.IImmutableThing.CopyToIImmutableThing() => CopyToIImmutableSpace();
        En5009062.Core.IMutableThing En5009062.Core.IImmutableThing.CopyToIMutableThing() => CopyToIMutableSpace();
        Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing() => CopyToIImmutableSpace();
        Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing() => CopyToIMutableSpace();
        /// <summary>
        /// The generic entity copy methods take the same route, so code that knows only
        /// ICodeGeneratedImmutableEntity gets the same result as the typed calls.
        /// </summary>
        ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity() => CopyToIImmutableSpace();
        ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity() => CopyToIMutableSpace();
        #endregion

        /// <summary>
        /// Turns an IMutableSpace into an ImmutableSpace with the same steps as
        /// CopyToIImmutableSpace: create a blank instance, register it, copy every relation, then
        /// assign all fields.
        /// </summary>
        internal static IImmutableSpace CopyFromIMutableSpace(IMutableSpace copyFrom)
        {
            ImmutableSpace copyTo = new ImmutableSpace();
            // As in the instance copy, nested copy calls made inside this block run while this
            // scope is open.
            using (CopyToEntityScope copyScope = CopyToEntityScope.GetOrCreateScope())
            {
                // The mutable source is the registration key here, so nested lookups keyed by that
                // mutable object run while it is already paired with copyTo.
                copyScope.RegisterCopy(copyFrom, copyTo);
                // Literal collections are read through the IMutableSpace interface and copied with
                // a List constructor; unlike CopyToIImmutableSpace, these reads do not go through
                // this class's Required getters.
                var additionalproperties_Copy = new ReadOnlyCollection<ValueTuple<string, INode>>(new List<ValueTuple<string, INode>>(copyFrom._additionalProperties));
                // Strings cannot change, so sharing _iri, Number and State with the source is
                // enough; a later assignment on the mutable source replaces its own value and
                // leaves this copy untouched.
                var iri_Copy = copyFrom._iri;
                var comment_Copy = new ReadOnlyCollection<string>(new List<string>(copyFrom.Comment));
                var description_Copy = new ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description));
                var number_Copy = copyFrom.Number;
                var state_Copy = copyFrom.State;
                var title_Copy = new ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title));
                // Each related element is first tested for the mutable interface and otherwise
                // treated as immutable; both routes end in an immutable copy obtained through the
                // scope.
                var containsEquipment_Copy = new ReadOnlyCollection<En5009062.Core.IImmutableEquipment>(copyFrom.ContainsEquipment.Select(propertyToCopy =>
                {
                    // An element that implements both the mutable and the immutable interface
                    // takes the mutable branch.
                    var mutableToCopy = propertyToCopy as En5009062.Core.IMutableEquipment;
                    if (mutableToCopy == null)
                    {
                        // Reached when the element is not mutable; an element that is neither
                        // mutable nor immutable, or a null element, reaches
                        // InvalidOperationWhenNull as null.
                        var immutableToCopy = (propertyToCopy as En5009062.Core.IImmutableEquipment).InvalidOperationWhenNull(null);
                        return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => immutableToCopy.CopyToIImmutableEquipment());
                    }
                    // Both branches use the original element as the key, so the same element
                    // reaches the same scope entry whichever branch it takes.
                    return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableToCopy.CopyToIImmutableEquipment());
                }).ToList());
                var hasAddress_Copy = new ReadOnlyCollection<IImmutableAddress>(copyFrom.HasAddress.Select(propertyToCopy =>
                {
                    var mutableToCopy = propertyToCopy as IMutableAddress;
                    if (mutableToCopy == null)
                    {
                        var immutableToCopy = (propertyToCopy as IImmutableAddress).InvalidOperationWhenNull(null);
                        return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => immutableToCopy.CopyToIImmutableAddress());
                    }
                    return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableToCopy.CopyToIImmutableAddress());
                }).ToList());
                // Adjacent and contained locations are handled alike: a mutable location and an
                // immutable one both end up as an IImmutableLocation copy.
                var hasAdjacentLocation_Copy = new ReadOnlyCollection<IImmutableLocation>(copyFrom.HasAdjacentLocation.Select(propertyToCopy =>
                {
                    var mutableToCopy = propertyToCopy as IMutableLocation;
                    if (mutableToCopy == null)
                    {
                        var immutableToCopy = (propertyToCopy as IImmutableLocation).InvalidOperationWhenNull(null);
                        return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => immutableToCopy.CopyToIImmutableLocation());
                    }
                    return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableToCopy.CopyToIImmutableLocation());
                }).ToList());
                var hasApplicationFunction_Copy = new ReadOnlyCollection<En5009062.Core.IImmutableApplicationFunction>(copyFrom.HasApplicationFunction.Select(propertyToCopy =>
                {
                    var mutableToCopy = propertyToCopy as En5009062.Core.IMutableApplicationFunction;
                    if (mutableToCopy == null)
                    {
                        var immutableToCopy = (propertyToCopy as En5009062.Core.IImmutableApplicationFunction).InvalidOperationWhenNull(null);
                        return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => immutableToCopy.CopyToIImmutableApplicationFunction());
                    }
                    return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableToCopy.CopyToIImmutableApplicationFunction());
                }).ToList());
                var hasBuilding_Copy = new ReadOnlyCollection<IImmutableBuilding>(copyFrom.HasBuilding.Select(propertyToCopy =>
                {
                    var mutableToCopy = propertyToCopy as IMutableBuilding;
                    if (mutableToCopy == null)
                    {
                        var immutableToCopy = (propertyToCopy as IImmutableBuilding).InvalidOperationWhenNull(null);
                        return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => immutableToCopy.CopyToIImmutableBuilding());
                    }
                    return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableToCopy.CopyToIImmutableBuilding());
                }).ToList());
                var hasFloor_Copy = new ReadOnlyCollection<IImmutableFloor>(copyFrom.HasFloor.Select(propertyToCopy =>
                {
                    var mutableToCopy = propertyToCopy as IMutableFloor;
                    if (mutableToCopy == null)
                    {
                        var immutableToCopy = (propertyToCopy as IImmutableFloor).InvalidOperationWhenNull(null);
                        return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => immutableToCopy.CopyToIImmutableFloor());
                    }
                    return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableToCopy.CopyToIImmutableFloor());
                }).ToList());
                var hasLocation_Copy = new ReadOnlyCollection<IImmutableLocation>(copyFrom.HasLocation.Select(propertyToCopy =>
                {
                    var mutableToCopy = propertyToCopy as IMutableLocation;
                    if (mutableToCopy == null)
                    {
                        var immutableToCopy = (propertyToCopy as IImmutableLocation).InvalidOperationWhenNull(null);
                        return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => immutableToCopy.CopyToIImmutableLocation());
                    }
                    return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableToCopy.CopyToIImmutableLocation());
                }).ToList());
                // Location usages follow the same two-branch rule, looking for the mutable
                // interface first and falling back to the immutable one.
                var hasLocationUsage_Copy = new ReadOnlyCollection<En5009062.Tag.IImmutableLocationUsage>(copyFrom.HasLocationUsage.Select(propertyToCopy =>
                {
                    var mutableToCopy = propertyToCopy as En5009062.Tag.IMutableLocationUsage;
                    if (mutableToCopy == null)
                    {
                        var immutableToCopy = (propertyToCopy as En5009062.Tag.IImmutableLocationUsage).InvalidOperationWhenNull(null);
                        return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => immutableToCopy.CopyToIImmutableLocationUsage());
                    }
                    return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableToCopy.CopyToIImmutableLocationUsage());
                }).ToList());
                var hasOutside_Copy = new ReadOnlyCollection<IImmutableOutside>(copyFrom.HasOutside.Select(propertyToCopy =>
                {
                    var mutableToCopy = propertyToCopy as IMutableOutside;
                    if (mutableToCopy == null)
                    {
                        var immutableToCopy = (propertyToCopy as IImmutableOutside).InvalidOperationWhenNull(null);
                        return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => immutableToCopy.CopyToIImmutableOutside());
                    }
                    return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableToCopy.CopyToIImmutableOutside());
                }).ToList());
                var hasRoom_Copy = new ReadOnlyCollection<IImmutableRoom>(copyFrom.HasRoom.Select(propertyToCopy =>
                {
                    var mutableToCopy = propertyToCopy as IMutableRoom;
                    if (mutableToCopy == null)
                    {
                        var immutableToCopy = (propertyToCopy as IImmutableRoom).InvalidOperationWhenNull(null);
                        return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => immutableToCopy.CopyToIImmutableRoom());
                    }
                    return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableToCopy.CopyToIImmutableRoom());
                }).ToList());
                var hasRoomSegment_Copy = new ReadOnlyCollection<IImmutableRoomSegment>(copyFrom.HasRoomSegment.Select(propertyToCopy =>
                {
                    var mutableToCopy = propertyToCopy as IMutableRoomSegment;
                    if (mutableToCopy == null)
                    {
                        var immutableToCopy = (propertyToCopy as IImmutableRoomSegment).InvalidOperationWhenNull(null);
                        return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => immutableToCopy.CopyToIImmutableRoomSegment());
                    }
                    return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableToCopy.CopyToIImmutableRoomSegment());
                }).ToList());
                var hasSiteSegment_Copy = new ReadOnlyCollection<IImmutableSiteSegment>(copyFrom.HasSiteSegment.Select(propertyToCopy =>
                {
                    var mutableToCopy = propertyToCopy as IMutableSiteSegment;
                    if (mutableToCopy == null)
                    {
                        var immutableToCopy = (propertyToCopy as IImmutableSiteSegment).InvalidOperationWhenNull(null);
                        return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => immutableToCopy.CopyToIImmutableSiteSegment());
                    }
                    return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableToCopy.CopyToIImmutableSiteSegment());
                }).ToList());
                // Nested mutable spaces are copied through IMutableSpace.CopyToIImmutableSpace and
                // immutable ones through this class's instance method, both while this scope is
                // open.
                var hasSpace_Copy = new ReadOnlyCollection<IImmutableSpace>(copyFrom.HasSpace.Select(propertyToCopy =>
                {
                    var mutableToCopy = propertyToCopy as IMutableSpace;
                    if (mutableToCopy == null)
                    {
                        var immutableToCopy = (propertyToCopy as IImmutableSpace).InvalidOperationWhenNull(null);
                        return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => immutableToCopy.CopyToIImmutableSpace());
                    }
                    return copyScope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableToCopy.CopyToIImmutableSpace());
                }).ToList());

                // Fields are set only after every relation has been copied; the ToList calls above
                // have already run all element copies inside the using block.
                copyTo._additionalProperties  = additionalproperties_Copy;
                copyTo._iri  = iri_Copy;
                copyTo.Comment  = comment_Copy;
                copyTo.Description  = description_Copy;
                copyTo.Number = number_Copy;
                copyTo.State = state_Copy;
                copyTo.Title  = title_Copy;
                copyTo.ContainsEquipment = containsEquipment_Copy;
                copyTo.HasAddress = hasAddress_Copy;
                copyTo.HasAdjacentLocation = hasAdjacentLocation_Copy;
                copyTo.HasApplicationFunction = hasApplicationFunction_Copy;
                copyTo.HasBuilding = hasBuilding_Copy;
                copyTo.HasFloor = hasFloor_Copy;
                copyTo.HasLocation = hasLocation_Copy;
                copyTo.HasLocationUsage = hasLocationUsage_Copy;
                copyTo.HasOutside = hasOutside_Copy;
                copyTo.HasRoom = hasRoom_Copy;
                copyTo.HasRoomSegment = hasRoomSegment_Copy;
                copyTo.HasSiteSegment = hasSiteSegment_Copy;
                copyTo.HasSpace = hasSpace_Copy;

            }
#pragma warning restore
            // The result does not follow later changes to the mutable source's lists, because
            // every list was copied above; literal elements are shared, while related entities are
            // the copies the scope returned.
            return copyTo;
        }
    }
}
