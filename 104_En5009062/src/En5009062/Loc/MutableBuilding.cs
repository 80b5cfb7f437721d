/*
 * Holds one building location as a mutable set of properties and makes deep copies of it. Each
 * property is kept in a private field and exposed as a read-write IList or string. It is exposed
 * again through explicit read-only interface members, and the list members among those return a
 * fresh list built by ToList. CopyToIMutableBuilding and CopyFromIImmutableBuilding both open a
 * CopyToEntityScope and register the new instance before any linked object is copied. They then
 * copy plain lists shallowly, copy linked objects one by one through the scope, and assign
 * everything to the copy at the end. The immutable direction is handed to
 * ImmutableBuilding.CopyFromIMutableBuilding, and every CopyTo member of the inherited interfaces
 * forwards to one of the two building copy methods.
 */
using System.Collections.Generic;
using System.Linq;

using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;

using VDS.RDF;

namespace En5009062.Loc
{
    /// <summary>
    /// The Iri attribute ties the class to an RDF type, and each property below carries its own Iri
    /// for its predicate. Besides IMutableBuilding, the class implements the getters and copy
    /// methods of location and thing interfaces from the Loc, Core and Owl namespaces through
    /// explicit members. Some of these share simple names such as IMutableLocation and
    /// IMutableThing, which is why those members are written with full global:: names.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#Building")]
    public class MutableBuilding : UniqueKimInstance, IMutableBuilding
    {
        /// <summary>
        /// Extra predicate and value pairs kept beside the typed properties. The tuple element
        /// names exist only in source, so the property below can expose the same list as
        /// IList&lt;(string, INode)&gt;.
        /// </summary>
        private IList<(string IriOfThePredicate, INode ValueNode)> additionalproperties;
        private string iri;
        /// <summary>
        /// Plain literal values; the copy methods duplicate these lists but share their elements.
        /// </summary>
        private IList<string> comment;
        private IList<ILanguageTaggedString> description;
        /// <summary>
        /// Number and State are the only properties whose getters return the field without going
        /// through NullableHelper.Required, so null here is an ordinary value that both copy
        /// methods carry over unchanged.
        /// </summary>
        private string number;
        private string state;
        private IList<ILanguageTaggedString> title;
        /// <summary>
        /// Links to other entities; unlike the literal lists, the copy methods copy each linked
        /// object as well as the list holding it.
        /// </summary>
        private IList<global::En5009062.Core.IEquipment> containsEquipment;
        private IList<global::Vcard.Ns.IAddress> hasAddress;
        private IList<global::En5009062.Loc.ILocation> hasAdjacentLocation;
        private IList<global::En5009062.Core.IApplicationFunction> hasApplicationFunction;
        private IList<global::En5009062.Loc.IBuilding> hasBuilding;
        private IList<global::En5009062.Loc.IFloor> hasFloor;
        private IList<global::En5009062.Loc.ILocation> hasLocation;
        private IList<global::En5009062.Tag.ILocationUsage> hasLocationUsage;
        private IList<global::En5009062.Loc.IOutside> hasOutside;
        private IList<global::En5009062.Loc.IRoom> hasRoom;
        private IList<global::En5009062.Loc.IRoomSegment> hasRoomSegment;
        private IList<global::En5009062.Loc.ISiteSegment> hasSiteSegment;
        private IList<global::En5009062.Loc.ISpace> hasSpace;

        /// <summary>
        /// Used only by the copy methods below, which set every property after construction; until
        /// then each field is null.
        /// </summary>
        private MutableBuilding()
        {
        }

        /// <summary>
        /// Stores each argument as given, with no checks and no copying, so a list passed in stays
        /// shared with the caller and any later change the caller makes to it shows through this
        /// instance.
        /// </summary>
        public MutableBuilding(
            IList<(string IriOfThePredicate, INode ValueNode)> additionalproperties,
            string iri,
            IList<string> comment,
            IList<ILanguageTaggedString> description,
            string number,
            string state,
            IList<ILanguageTaggedString> title,
            IList<global::En5009062.Core.IEquipment> containsEquipment,
            IList<global::Vcard.Ns.IAddress> hasAddress,
            IList<global::En5009062.Loc.ILocation> hasAdjacentLocation,
            IList<global::En5009062.Core.IApplicationFunction> hasApplicationFunction,
            IList<global::En5009062.Loc.IBuilding> hasBuilding,
            IList<global::En5009062.Loc.IFloor> hasFloor,
            IList<global::En5009062.Loc.ILocation> hasLocation,
            IList<global::En5009062.Tag.ILocationUsage> hasLocationUsage,
            IList<global::En5009062.Loc.IOutside> hasOutside,
            IList<global::En5009062.Loc.IRoom> hasRoom,
            IList<global::En5009062.Loc.IRoomSegment> hasRoomSegment,
            IList<global::En5009062.Loc.ISiteSegment> hasSiteSegment,
            IList<global::En5009062.Loc.ISpace> hasSpace)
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
    
        #region Additional Properties
        /// <summary>
        /// Builds a new List on every read, so the read-only view is a snapshot: later changes to
        /// the stored list do not reach a view already taken, and each access allocates.
        /// </summary>
        IReadOnlyCollection<(string, INode)> global::En5009062.Core.IThing._additionalProperties => this._additionalProperties.ToList();

        /// <summary>
        /// Order carries an ordering key that differs from declaration order; ContainsEquipment,
        /// declared after HasLocationUsage (291), has 207.
        /// </summary>
        [Order(118)]
        [Iri("http://iot.cyteza.org/_additionalProperties")]
        public IList<(string, INode)> _additionalProperties
        {
            // Every list property and _iri is read through NullableHelper.Required, each with its
            // own distinct number, while every setter stores the value as given, null included.
            get => NullableHelper.Required(additionalproperties, null, 122);
            set => additionalproperties = value;
        }
        #endregion

        #region Other properties

        /// <summary>
        /// Forwards to the public _iri getter, so the interface read goes through the same Required
        /// call.
        /// </summary>
        string global::En5009062.Core.IThing._iri => _iri;

        [Order(130)]
        [Iri("http://iot.cyteza.org/_iri")]
        public string _iri
        {
            get => NullableHelper.Required(iri, null, 134);
            set => iri = value;
        }
        /// <summary>
        /// Goes through the public Comment getter, so the Required call on the field applies before
        /// ToList makes its snapshot; the same holds for each explicit list member below.
        /// </summary>
        IReadOnlyCollection<string> global::En5009062.Loc.ILocation.Comment => this.Comment.ToList();

        [Order(142)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public IList<string> Comment
        {
            get => NullableHelper.Required(comment, null, 147);
            set => comment = value;
        }
        IReadOnlyCollection<ILanguageTaggedString> global::En5009062.Core.IThing.Description => this.Description.ToList();

        [Order(155)]
        [Iri("http://purl.org/dc/terms/description")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Description
        {
            get => NullableHelper.Required(description, null, 160);
            set => description = value;
        }
        /// <summary>
        /// Unlike the list members, the interface view of Number hands back the string itself,
        /// since a string cannot be changed through the reference.
        /// </summary>
        string global::En5009062.Loc.ILocation.Number => this.Number;

        [Order(168)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string Number
        {
            get => number;
            set => number = value;
        }
        string global::En5009062.Loc.ILocation.State => this.State;

        [Order(181)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
        [LiteralType("http://www.w3.org/2001/XMLSchema#string")]
        public string State
        {
            get => state;
            set => state = value;
        }
        IReadOnlyCollection<ILanguageTaggedString> global::En5009062.Core.IThing.Title => this.Title.ToList();

        [Order(194)]
        [Iri("http://purl.org/dc/terms/title")]
        [LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
        public IList<ILanguageTaggedString> Title
        {
            get => NullableHelper.Required(title, null, 199);
            set => title = value;
        }
        /// <summary>
        /// HasAddress links to address objects from the Vcard.Ns namespace rather than the
        /// En5009062 ones; the copy methods treat it like every other link list.
        /// </summary>
        IReadOnlyCollection<global::Vcard.Ns.IAddress> global::En5009062.Loc.ILocation.HasAddress => this.HasAddress.ToList();

        [Order(219)]
        [Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
        public IList<global::Vcard.Ns.IAddress> HasAddress
        {
            get => NullableHelper.Required(hasAddress, null, 223);
            set => hasAddress = value;
        }
        IReadOnlyCollection<global::En5009062.Core.IApplicationFunction> global::En5009062.Loc.ILocation.HasApplicationFunction => this.HasApplicationFunction.ToList();

        [Order(243)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
        public IList<global::En5009062.Core.IApplicationFunction> HasApplicationFunction
        {
            get => NullableHelper.Required(hasApplicationFunction, null, 247);
            set => hasApplicationFunction = value;
        }
        /// <summary>
        /// HasLocation and HasAdjacentLocation share the element type ILocation, so one location
        /// object may sit in both; when copied, both lists go through the same scope.
        /// </summary>
        IReadOnlyCollection<global::En5009062.Loc.ILocation> global::En5009062.Loc.ILocation.HasLocation => this.HasLocation.ToList();

        [Order(279)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
        public IList<global::En5009062.Loc.ILocation> HasLocation
        {
            get => NullableHelper.Required(hasLocation, null, 283);
            set => hasLocation = value;
        }
        IReadOnlyCollection<global::En5009062.Tag.ILocationUsage> global::En5009062.Loc.ILocation.HasLocationUsage => this.HasLocationUsage.ToList();

        [Order(291)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
        public IList<global::En5009062.Tag.ILocationUsage> HasLocationUsage
        {
            get => NullableHelper.Required(hasLocationUsage, null, 295);
            set => hasLocationUsage = value;
        }
        IReadOnlyCollection<global::En5009062.Core.IEquipment> global::En5009062.Loc.ILocation.ContainsEquipment => this.ContainsEquipment.ToList();

        [Order(207)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
        public IList<global::En5009062.Core.IEquipment> ContainsEquipment
        {
            get => NullableHelper.Required(containsEquipment, null, 211);
            set => containsEquipment = value;
        }
        IReadOnlyCollection<global::En5009062.Loc.ILocation> global::En5009062.Loc.ILocation.HasAdjacentLocation => this.HasAdjacentLocation.ToList();

        [Order(231)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
        public IList<global::En5009062.Loc.ILocation> HasAdjacentLocation
        {
            get => NullableHelper.Required(hasAdjacentLocation, null, 235);
            set => hasAdjacentLocation = value;
        }
        IReadOnlyCollection<global::En5009062.Loc.IRoom> global::En5009062.Loc.ILocation.HasRoom => this.HasRoom.ToList();

        [Order(315)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
        public IList<global::En5009062.Loc.IRoom> HasRoom
        {
            get => NullableHelper.Required(hasRoom, null, 319);
            set => hasRoom = value;
        }
        IReadOnlyCollection<global::En5009062.Loc.IOutside> global::En5009062.Loc.ILocation.HasOutside => this.HasOutside.ToList();

        [Order(303)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
        public IList<global::En5009062.Loc.IOutside> HasOutside
        {
            get => NullableHelper.Required(hasOutside, null, 307);
            set => hasOutside = value;
        }
        IReadOnlyCollection<global::En5009062.Loc.IFloor> global::En5009062.Loc.ILocation.HasFloor => this.HasFloor.ToList();

        [Order(267)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
        public IList<global::En5009062.Loc.IFloor> HasFloor
        {
            get => NullableHelper.Required(hasFloor, null, 271);
            set => hasFloor = value;
        }
        IReadOnlyCollection<global::En5009062.Loc.IRoomSegment> global::En5009062.Loc.ILocation.HasRoomSegment => this.HasRoomSegment.ToList();

        [Order(327)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
        public IList<global::En5009062.Loc.IRoomSegment> HasRoomSegment
        {
            get => NullableHelper.Required(hasRoomSegment, null, 331);
            set => hasRoomSegment = value;
        }
        IReadOnlyCollection<global::En5009062.Loc.ISpace> global::En5009062.Loc.ILocation.HasSpace => this.HasSpace.ToList();

        [Order(351)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
        public IList<global::En5009062.Loc.ISpace> HasSpace
        {
            get => NullableHelper.Required(hasSpace, null, 355);
            set => hasSpace = value;
        }
        IReadOnlyCollection<global::En5009062.Loc.ISiteSegment> global::En5009062.Loc.ILocation.HasSiteSegment => this.HasSiteSegment.ToList();

        [Order(339)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
        public IList<global::En5009062.Loc.ISiteSegment> HasSiteSegment
        {
            get => NullableHelper.Required(hasSiteSegment, null, 343);
            set => hasSiteSegment = value;
        }
        IReadOnlyCollection<global::En5009062.Loc.IBuilding> global::En5009062.Loc.ILocation.HasBuilding => this.HasBuilding.ToList();

        /// <summary>
        /// A building can list other buildings here, including ones that list it back, and such
        /// loops reach CopyToIMutableBuilding again inside the same scope.
        /// </summary>
        [Order(255)]
        [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
        public IList<global::En5009062.Loc.IBuilding> HasBuilding
        {
            get => NullableHelper.Required(hasBuilding, null, 259);
            set => hasBuilding = value;
        }
        #endregion
        
        #region Copy method IMutableBuilding
        /// <summary>
        /// Deep-copies this building into a new MutableBuilding. Literal lists and additional
        /// properties become new lists holding the same elements, strings are taken as they are,
        /// and each linked object is replaced by a copy obtained through the scope. Select keeps
        /// order, so a building with 3 rooms and 2 floors gets a HasRoom of 3 copies and a HasFloor
        /// of 2 copies, each in the original order.
        /// </summary>
        public IMutableBuilding CopyToIMutableBuilding ()
        {
            // The scope is obtained with GetOrCreateScope and disposed when the block ends; a
            // nested CopyToIMutableBuilding reached through HasBuilding calls GetOrCreateScope
            // again while this block is still open.
            using(var scope = CopyToEntityScope.GetOrCreateScope())
            {
                var copy = new global::En5009062.Loc.MutableBuilding();
                // Registration comes before any linked object is copied, so that while the links
                // are being copied the scope already holds an entry for this building. A link back
                // to it can then be answered with this copy rather than a fresh one. The copy has
                // no property values yet; they are set only by the assignments after all locals
                // are built.
                scope.RegisterCopy(this, copy);
                // new List copies the references held in the list, so the INode values, and below
                // the strings and tagged strings, are shared between original and copy while the
                // lists themselves are independent.
                var _additionalProperties = new List<(string IriOfThePredicate, INode ValueNode)>(this._additionalProperties);
                // _iri, Number and State are taken as they are, and a null Number or State stays
                // null in the copy.
                var _iri = this._iri;
                var Comment = new List<string>(this.Comment);
                var Description = new List<ILanguageTaggedString>(this.Description);
                var Number = this.Number;
                var State = this.State;
                var Title = new List<ILanguageTaggedString>(this.Title);
                // A linked item may be mutable or immutable. A mutable one is copied with its own
                // CopyToIMutableEquipment inside a lambda, so the scope decides whether that runs.
                // Any other item is cast to the immutable interface and passed to
                // NullableHelper.InvalidOperationWhenNull, whose result supplies the factory as a
                // method group. That cast and call run before CopyOrReturnExistingCopy, even when
                // the scope already holds a copy of the item. Each following link list repeats
                // this pattern with its own types.
                var ContainsEquipment = new List<global::En5009062.Core.IEquipment>(this.ContainsEquipment.Select(propertyToCopy => propertyToCopy is global::En5009062.Core.IMutableEquipment m ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => m.CopyToIMutableEquipment()) : scope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Core.IImmutableEquipment, null, 395).CopyToIMutableEquipment)).ToList());
                var HasAddress = new List<global::Vcard.Ns.IAddress>(this.HasAddress.Select(propertyToCopy => propertyToCopy is global::Vcard.Ns.IMutableAddress m ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => m.CopyToIMutableAddress()) : scope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::Vcard.Ns.IImmutableAddress, null, 403).CopyToIMutableAddress)).ToList());
                var HasAdjacentLocation = new List<global::En5009062.Loc.ILocation>(this.HasAdjacentLocation.Select(propertyToCopy => propertyToCopy is global::En5009062.Loc.IMutableLocation m ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => m.CopyToIMutableLocation()) : scope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Loc.IImmutableLocation, null, 411).CopyToIMutableLocation)).ToList());
                var HasApplicationFunction = new List<global::En5009062.Core.IApplicationFunction>(this.HasApplicationFunction.Select(propertyToCopy => propertyToCopy is global::En5009062.Core.IMutableApplicationFunction m ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => m.CopyToIMutableApplicationFunction()) : scope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Core.IImmutableApplicationFunction, null, 419).CopyToIMutableApplicationFunction)).ToList());
                // Entries are buildings, so a mutable entry calls this same method recursively.
                // The registration made at the start of each call gives the scope a copy to hand
                // back when a building that lists itself, directly or through another building, is
                // reached again.
                var HasBuilding = new List<global::En5009062.Loc.IBuilding>(this.HasBuilding.Select(propertyToCopy => propertyToCopy is global::En5009062.Loc.IMutableBuilding m ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => m.CopyToIMutableBuilding()) : scope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Loc.IImmutableBuilding, null, 427).CopyToIMutableBuilding)).ToList());
                var HasFloor = new List<global::En5009062.Loc.IFloor>(this.HasFloor.Select(propertyToCopy => propertyToCopy is global::En5009062.Loc.IMutableFloor m ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => m.CopyToIMutableFloor()) : scope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Loc.IImmutableFloor, null, 435).CopyToIMutableFloor)).ToList());
                // An object present in both HasLocation and HasAdjacentLocation reaches
                // CopyOrReturnExistingCopy once for each list with the same original, so the scope
                // sees it twice.
                var HasLocation = new List<global::En5009062.Loc.ILocation>(this.HasLocation.Select(propertyToCopy => propertyToCopy is global::En5009062.Loc.IMutableLocation m ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => m.CopyToIMutableLocation()) : scope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Loc.IImmutableLocation, null, 443).CopyToIMutableLocation)).ToList());
                var HasLocationUsage = new List<global::En5009062.Tag.ILocationUsage>(this.HasLocationUsage.Select(propertyToCopy => propertyToCopy is global::En5009062.Tag.IMutableLocationUsage m ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => m.CopyToIMutableLocationUsage()) : scope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Tag.IImmutableLocationUsage, null, 451).CopyToIMutableLocationUsage)).ToList());
                var HasOutside = new List<global::En5009062.Loc.IOutside>(this.HasOutside.Select(propertyToCopy => propertyToCopy is global::En5009062.Loc.IMutableOutside m ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => m.CopyToIMutableOutside()) : scope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Loc.IImmutableOutside, null, 459).CopyToIMutableOutside)).ToList());
                var HasRoom = new List<global::En5009062.Loc.IRoom>(this.HasRoom.Select(propertyToCopy => propertyToCopy is global::En5009062.Loc.IMutableRoom m ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => m.CopyToIMutableRoom()) : scope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Loc.IImmutableRoom, null, 467).CopyToIMutableRoom)).ToList());
                var HasRoomSegment = new List<global::En5009062.Loc.IRoomSegment>(this.HasRoomSegment.Select(propertyToCopy => propertyToCopy is global::En5009062.Loc.IMutableRoomSegment m ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => m.CopyToIMutableRoomSegment()) : scope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Loc.IImmutableRoomSegment, null, 475).CopyToIMutableRoomSegment)).ToList());
                var HasSiteSegment = new List<global::En5009062.Loc.ISiteSegment>(this.HasSiteSegment.Select(propertyToCopy => propertyToCopy is global::En5009062.Loc.IMutableSiteSegment m ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => m.CopyToIMutableSiteSegment()) : scope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Loc.IImmutableSiteSegment, null, 483).CopyToIMutableSiteSegment)).ToList());
                var HasSpace = new List<global::En5009062.Loc.ISpace>(this.HasSpace.Select(propertyToCopy => propertyToCopy is global::En5009062.Loc.IMutableSpace m ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => m.CopyToIMutableSpace()) : scope.CopyOrReturnExistingCopy(propertyToCopy, NullableHelper.InvalidOperationWhenNull(propertyToCopy as global::En5009062.Loc.IImmutableSpace, null, 491).CopyToIMutableSpace)).ToList());
                // The setters store the new lists as they are, so the copy owns these lists and
                // shares none of them with the original.
                copy._additionalProperties = _additionalProperties;
                copy._iri = _iri;
                copy.Comment = Comment;
                copy.Description = Description;
                copy.Number = Number;
                copy.State = State;
                copy.Title = Title;
                copy.ContainsEquipment = ContainsEquipment;
                copy.HasAddress = HasAddress;
                copy.HasAdjacentLocation = HasAdjacentLocation;
                copy.HasApplicationFunction = HasApplicationFunction;
                copy.HasBuilding = HasBuilding;
                copy.HasFloor = HasFloor;
                copy.HasLocation = HasLocation;
                copy.HasLocationUsage = HasLocationUsage;
                copy.HasOutside = HasOutside;
                copy.HasRoom = HasRoom;
                copy.HasRoomSegment = HasRoomSegment;
                copy.HasSiteSegment = HasSiteSegment;
                copy.HasSpace = HasSpace;
                // The returned object is the instance registered at the start, now with every
                // property set.
                return copy;
            }
        }
        #endregion


        #region Copy method IImmutableBuilding
        /// <summary>
        /// Immutable copying is done by ImmutableBuilding.CopyFromIMutableBuilding, which is given
        /// this instance.
        /// </summary>
        public IImmutableBuilding CopyToIImmutableBuilding ()
        {
            return global::En5009062.Loc.ImmutableBuilding.CopyFromIMutableBuilding(this);
        }
        #endregion


        #region Explicit implementations for getters and copy methods from inherited interfaces
        /// <summary>
        /// The generic entity copy methods map onto the building ones, so a caller holding only the
        /// entity interface still gets a building copy.
        /// </summary>
        global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity ()
        {
            return this.CopyToIImmutableBuilding();
        }
        global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity ()
        {
            return this.CopyToIMutableBuilding();
        }
        #endregion


        #region CopyTo... methods for inherited interfaces
        /// <summary>
        /// Each inherited CopyTo member returns a building copy under the narrower return type. The
        /// Loc and Core location interfaces and the Core and Owl thing interfaces each need their
        /// own pair because their names coincide.
        /// </summary>
        global::En5009062.Loc.IImmutableLocation En5009062.Loc.IMutableLocation.CopyToIImmutableLocation ()
        {
            return this.CopyToIImmutableBuilding();
        }
        global::En5009062.Loc.IMutableLocation En5009062.Loc.IMutableLocation.CopyToIMutableLocation ()
        {
            return this.CopyToIMutableBuilding();
        }
        global::En5009062.Core.IImmutableLocation global::En5009062.Core.IMutableLocation.CopyToIImmutableLocation ()
        {
            return this.CopyToIImmutableBuilding();
        }
        global::En5009062.Core.IMutableLocation global::En5009062.Core.IMutableLocation.CopyToIMutableLocation ()
        {
            return this.CopyToIMutableBuilding();
        }
        global::En5009062.Core.IImmutableThing global::En5009062.Core.IMutableThing.CopyToIImmutableThing ()
        {
            return this.CopyToIImmutableBuilding();
        }
        global::En5009062.Core.IMutableThing global::En5009062.Core.IMutableThing.CopyToIMutableThing ()
        {
            return this.CopyToIMutableBuilding();
        }
        /// <summary>
        /// The Owl thing pair likewise ends in a building copy, so copying through the most general
        /// thing interface still produces a building and not a bare thing.
        /// </summary>
        global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing ()
        {
            return this.CopyToIImmutableBuilding();
        }
        global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing ()
        {
            return this.CopyToIMutableBuilding();
        }
        #endregion


        #region Copy constructors
        /// <summary>
        /// Builds a mutable building from an immutable one with the same steps as
        /// CopyToIMutableBuilding. It obtains a scope with GetOrCreateScope, registers the empty
        /// copy with copyFrom as key, copies the literal lists shallowly, copies each linked item
        /// through the scope, then assigns. Being internal, it is reachable only from within this
        /// assembly.
        /// </summary>
        internal static IMutableBuilding CopyFromIImmutableBuilding (IImmutableBuilding copyFrom)
        {
            using(var scope = CopyToEntityScope.GetOrCreateScope())
            {
                var copy = new global::En5009062.Loc.MutableBuilding();
                // Keyed by the immutable source, so that while its links are copied the scope
                // already holds this copy for copyFrom.
                scope.RegisterCopy(copyFrom, copy);
                var _additionalProperties = new List<(string IriOfThePredicate, INode ValueNode)>(copyFrom._additionalProperties);
                var _iri = copyFrom._iri;
                var Comment = new List<string>(copyFrom.Comment);
                var Description = new List<ILanguageTaggedString>(copyFrom.Description);
                var Number = copyFrom.Number;
                var State = copyFrom.State;
                var Title = new List<ILanguageTaggedString>(copyFrom.Title);
                // Items of an immutable source are called with CopyToIMutableEquipment directly,
                // with no mutable or immutable branch and no cast. The call sits in a lambda, so
                // unlike the immutable branch of the mutable path it runs only if the scope
                // invokes the factory. The lists below follow the same form.
                var ContainsEquipment = new List<global::En5009062.Core.IEquipment>(copyFrom.ContainsEquipment.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableEquipment())).ToList());
                var HasAddress = new List<global::Vcard.Ns.IAddress>(copyFrom.HasAddress.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableAddress())).ToList());
                var HasAdjacentLocation = new List<global::En5009062.Loc.ILocation>(copyFrom.HasAdjacentLocation.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableLocation())).ToList());
                var HasApplicationFunction = new List<global::En5009062.Core.IApplicationFunction>(copyFrom.HasApplicationFunction.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableApplicationFunction())).ToList());
                // An entry's CopyToIMutableBuilding may lead back into building copying while this
                // scope is open, and the registration above gives the scope this copy should
                // copyFrom be reached again.
                var HasBuilding = new List<global::En5009062.Loc.IBuilding>(copyFrom.HasBuilding.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableBuilding())).ToList());
                var HasFloor = new List<global::En5009062.Loc.IFloor>(copyFrom.HasFloor.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableFloor())).ToList());
                var HasLocation = new List<global::En5009062.Loc.ILocation>(copyFrom.HasLocation.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableLocation())).ToList());
                var HasLocationUsage = new List<global::En5009062.Tag.ILocationUsage>(copyFrom.HasLocationUsage.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableLocationUsage())).ToList());
                var HasOutside = new List<global::En5009062.Loc.IOutside>(copyFrom.HasOutside.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableOutside())).ToList());
                var HasRoom = new List<global::En5009062.Loc.IRoom>(copyFrom.HasRoom.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableRoom())).ToList());
                var HasRoomSegment = new List<global::En5009062.Loc.IRoomSegment>(copyFrom.HasRoomSegment.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableRoomSegment())).ToList());
                var HasSiteSegment = new List<global::En5009062.Loc.ISiteSegment>(copyFrom.HasSiteSegment.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableSiteSegment())).ToList());
                var HasSpace = new List<global::En5009062.Loc.ISpace>(copyFrom.HasSpace.Select(propertyToCopy => scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIMutableSpace())).ToList());
                copy._additionalProperties = _additionalProperties;
                copy._iri = _iri;
                copy.Comment = Comment;
                copy.Description = Description;
                copy.Number = Number;
                copy.State = State;
                copy.Title = Title;
                copy.ContainsEquipment = ContainsEquipment;
                copy.HasAddress = HasAddress;
                copy.HasAdjacentLocation = HasAdjacentLocation;
                copy.HasApplicationFunction = HasApplicationFunction;
                copy.HasBuilding = HasBuilding;
                copy.HasFloor = HasFloor;
                copy.HasLocation = HasLocation;
                copy.HasLocationUsage = HasLocationUsage;
                copy.HasOutside = HasOutside;
                copy.HasRoom = HasRoom;
                copy.HasRoomSegment = HasRoomSegment;
                copy.HasSiteSegment = HasSiteSegment;
                copy.HasSpace = HasSpace;
                // Returns the registered instance, now with all properties set and no list shared
                // with copyFrom.
                return copy;
            }
        }
        #endregion
    }
}
