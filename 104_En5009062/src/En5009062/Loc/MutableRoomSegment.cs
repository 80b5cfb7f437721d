/*
 * Holds one room segment as a set of settable properties: two strings, free-text literal lists,
 * and lists of references to related equipment, addresses, usages and other locations. Each list
 * property and _iri is read through Required(), while Number and State return whatever is stored,
 * null included. Explicit interface members hand out each list as a fresh snapshot built with
 * ToList, so changes made to a snapshot never reach the stored list. Two copy paths, one from this
 * object and one from an immutable room segment, open a copy scope and register source and result
 * first. They then copy every referenced entity through that scope and only afterwards assign all
 * properties onto the new object.
 */
using System.Collections.Generic;
using Cyteza.Kim.Common;
using System.Linq;
using VDS.RDF;
using System.Runtime.CompilerServices;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;

namespace En5009062.Loc
{
    /// <summary>
    /// The class serves both as the editable room segment and, through explicit members, as the
    /// read-only location and thing views. Every one of those views and copy members reads the same
    /// private fields.
    /// </summary>
    [Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#RoomSegment")]
    public class MutableRoomSegment : Cyteza.Kim.Kim.Predefined.UniqueKimInstance, En5009062.Loc.IMutableRoomSegment
    {
    		/// <summary>
    		/// Leaves every field at null, so an instance built here is unusable until all its
    		/// properties are assigned. The two copy methods below do exactly that before returning
    		/// the object.
    		/// </summary>
    		private MutableRoomSegment()
    		{
    		}
    		
    		/// <summary>
    		/// Takes every property at once. The lists are stored as given, not copied, so the
    		/// caller and this object share them, and a later Add on the caller's list shows up
    		/// here too. Passing null for a list is accepted here and only surfaces later, when its
    		/// getter runs Required().
    		/// </summary>
    		public MutableRoomSegment(
    			IList<(string, INode)> additionalproperties,
    			string iri,
    			IList<string> comment,
    			IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> description,
    			string number,
    			string state,
    			IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> title,
    			IList<En5009062.Core.IEquipment> containsEquipment,
    			IList<Vcard.Ns.IAddress> hasAddress,
    			IList<En5009062.Loc.ILocation> hasAdjacentLocation,
    			IList<En5009062.Core.IApplicationFunction> hasApplicationFunction,
    			IList<En5009062.Loc.IBuilding> hasBuilding,
    			IList<En5009062.Loc.IFloor> hasFloor,
    			IList<En5009062.Loc.ILocation> hasLocation,
    			IList<En5009062.Tag.ILocationUsage> hasLocationUsage,
    			IList<En5009062.Loc.IOutside> hasOutside,
    			IList<En5009062.Loc.IRoom> hasRoom,
    			IList<En5009062.Loc.IRoomSegment> hasRoomSegment,
    			IList<En5009062.Loc.ISiteSegment> hasSiteSegment,
    			IList<En5009062.Loc.ISpace> hasSpace)
    		{
    			// Plain reference assignments with no checks; validation is deferred to the
    			// property getters.
    			this.additionalproperties = additionalproperties;
    			this.iri = iri;
    			this.comment = comment;
    			this.description = description;
    			// Number and State are the only optional values: their getters skip Required(), so
    			// null is a legal state for them.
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
    		/// Extra predicate/node pairs that have no dedicated property; they are kept as a list
    		/// of tuples rather than a dictionary, so duplicates and order are preserved as given.
    		/// </summary>
    		private IList<(string, INode)> additionalproperties;
    		[Iri("http://iot.cyteza.org/_additionalProperties")]
    	[Order(118)]
    	public IList<(string, INode)> _additionalProperties
    	{
    	    // Goes through Required() on every read, so a null field is reported here rather than
    	    // where it was set.
    	    get => this.additionalproperties.Required();
    	    // The setter accepts anything, null included; the check only happens on the next get.
    	    set => this.additionalproperties = value;
    	}
    	/// <summary>
    	/// Each call builds a new list from the stored one. A caller holding the result sees the
    	/// values as they were at that moment, and every read allocates.
    	/// </summary>
    	IReadOnlyCollection<(string, INode)> En5009062.Core.IThing._additionalProperties => this._additionalProperties.ToList();
    	private string iri;
    		[Iri("http://iot.cyteza.org/_iri")]
    	[Order(130)]
    	public string _iri
    	{
    	    // The identifier is read through Required() like the lists, unlike Number and State
    	    // below.
    	    get => this.iri.Required();
    	    set => this.iri = value;
    	}
    	/// <summary>
    	/// Strings are immutable, so the identifier is handed out directly with no snapshot needed.
    	/// </summary>
    	string En5009062.Core.IThing._iri => this._iri;
    	private IList<string> comment;
    		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
    	[Order(142)]
    	[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
    	public IList<string> Comment
    	{
    	    // Same read-time check as the other lists; an empty list passes and only a missing
    	    // list is affected.
    	    get => this.comment.Required();
    	    set => this.comment = value;
    	}
    	/// <summary>
    	/// Exposed on the location view rather than the thing view, unlike Description and Title.
    	/// </summary>
    	IReadOnlyCollection<string> En5009062.Loc.ILocation.Comment => this.Comment.ToList();
    	private IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> description;
    		[Iri("http://purl.org/dc/terms/description")]
    	[Order(155)]
    	[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
    	public IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description
    	{
    	    // Holds language-tagged strings, so one segment can carry the same description in
    	    // several languages as separate entries.
    	    get => this.description.Required();
    	    set => this.description = value;
    	}
    	/// <summary>
    	/// Snapshot as above; the tagged-string objects themselves are shared between the snapshot
    	/// and the stored list, only the list is new.
    	/// </summary>
    	IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> En5009062.Core.IThing.Description => this.Description.ToList();
    	private string number;
    		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
    	[Order(168)]
    	[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
    	public string Number
    	{
    	    // Returns the raw field with no Required() call; callers must handle null here.
    	    get => this.number;
    	    set => this.number = value;
    	}
    	/// <summary>
    	/// Forwards straight to the public property, so the view and the class always agree.
    	/// </summary>
    	string En5009062.Loc.ILocation.Number => this.Number;
    	private string state;
    		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
    	[Order(181)]
    	[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
    	public string State
    	{
    	    // Optional like Number: no read-time check, and null comes back as null.
    	    get => this.state;
    	    set => this.state = value;
    	}
    	string En5009062.Loc.ILocation.State => this.State;
    	private IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> title;
    		[Iri("http://purl.org/dc/terms/title")]
    	[Order(194)]
    	[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
    	public IList<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title
    	{
    	    // Checked on read like Description; a segment with no titles needs an empty list, not
    	    // null.
    	    get => this.title.Required();
    	    set => this.title = value;
    	}
    	IReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> En5009062.Core.IThing.Title => this.Title.ToList();
    	/// <summary>
    	/// The first of the reference lists. From here on, every list holds other entities, and the
    	/// copy methods copy those items one by one through the scope rather than sharing them.
    	/// </summary>
    	private IList<En5009062.Core.IEquipment> containsEquipment;
    		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
    	[Order(207)]
    	public IList<En5009062.Core.IEquipment> ContainsEquipment
    	{
    	    // Read-time check through Required(); the getter hands back the stored list itself, so
    	    // edits through it change this object.
    	    get => this.containsEquipment.Required();
    	    set => this.containsEquipment = value;
    	}
    	/// <summary>
    	/// The read-only view gets a snapshot, so it cannot be used to add or remove equipment
    	/// here.
    	/// </summary>
    	IReadOnlyCollection<En5009062.Core.IEquipment> En5009062.Loc.ILocation.ContainsEquipment => this.ContainsEquipment.ToList();
    	private IList<Vcard.Ns.IAddress> hasAddress;
    		[Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
    	[Order(219)]
    	public IList<Vcard.Ns.IAddress> HasAddress
    	{
    	    // Same pattern: the stored list on public reads, a snapshot on the view below.
    	    get => this.hasAddress.Required();
    	    set => this.hasAddress = value;
    	}
    	IReadOnlyCollection<Vcard.Ns.IAddress> En5009062.Loc.ILocation.HasAddress => this.HasAddress.ToList();
    	private IList<En5009062.Loc.ILocation> hasAdjacentLocation;
    		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
    	[Order(231)]
    	public IList<En5009062.Loc.ILocation> HasAdjacentLocation
    	{
    	    // Adjacent locations are typed as the general location interface, so items may be any
    	    // location kind; the copy step below picks the copy path per item.
    	    get => this.hasAdjacentLocation.Required();
    	    set => this.hasAdjacentLocation = value;
    	}
    	IReadOnlyCollection<En5009062.Loc.ILocation> En5009062.Loc.ILocation.HasAdjacentLocation => this.HasAdjacentLocation.ToList();
    	private IList<En5009062.Core.IApplicationFunction> hasApplicationFunction;
    		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
    	[Order(243)]
    	public IList<En5009062.Core.IApplicationFunction> HasApplicationFunction
    	{
    	    get => this.hasApplicationFunction.Required();
    	    set => this.hasApplicationFunction = value;
    	}
    	IReadOnlyCollection<En5009062.Core.IApplicationFunction> En5009062.Loc.ILocation.HasApplicationFunction => this.HasApplicationFunction.ToList();
    	private IList<En5009062.Loc.IBuilding> hasBuilding;
    		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
    	[Order(255)]
    	public IList<En5009062.Loc.IBuilding> HasBuilding
    	{
    	    // Checked on read through Required(), like every other reference list.
    	    get => this.hasBuilding.Required();
    	    set => this.hasBuilding = value;
    	}
    	IReadOnlyCollection<En5009062.Loc.IBuilding> En5009062.Loc.ILocation.HasBuilding => this.HasBuilding.ToList();
    	private IList<En5009062.Loc.IFloor> hasFloor;
    		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
    	[Order(267)]
    	public IList<En5009062.Loc.IFloor> HasFloor
    	{
    	    get => this.hasFloor.Required();
    	    set => this.hasFloor = value;
    	}
    	IReadOnlyCollection<En5009062.Loc.IFloor> En5009062.Loc.ILocation.HasFloor => this.HasFloor.ToList();
    	private IList<En5009062.Loc.ILocation> hasLocation;
    		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
    	[Order(279)]
    	public IList<En5009062.Loc.ILocation> HasLocation
    	{
    	    // Like HasAdjacentLocation, this is typed as the general location interface and copied
    	    // through the location copy method.
    	    get => this.hasLocation.Required();
    	    set => this.hasLocation = value;
    	}
    	IReadOnlyCollection<En5009062.Loc.ILocation> En5009062.Loc.ILocation.HasLocation => this.HasLocation.ToList();
    	private IList<En5009062.Tag.ILocationUsage> hasLocationUsage;
    		[Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
    	[Order(291)]
    	public IList<En5009062.Tag.ILocationUsage> HasLocationUsage
    	{
    	    // The only reference list drawn from the Tag namespace; it follows the same getter and
    	    // snapshot pattern.
    	    get => this.hasLocationUsage.Required();
    	    set => this.hasLocationUsage = value;
    	}
    	IReadOnlyCollection<En5009062.Tag.ILocationUsage> En5009062.Loc.ILocation.HasLocationUsage => this.HasLocationUsage.ToList();
    	private IList<En5009062.Loc.IOutside> hasOutside;
    		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
    	[Order(303)]
    	public IList<En5009062.Loc.IOutside> HasOutside
    	{
    	    get => this.hasOutside.Required();
    	    set => this.hasOutside = value;
    	}
    	IReadOnlyCollection<En5009062.Loc.IOutside> En5009062.Loc.ILocation.HasOutside => this.HasOutside.ToList();
    	private IList<En5009062.Loc.IRoom> hasRoom;
    		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
    	[Order(315)]
    	public IList<En5009062.Loc.IRoom> HasRoom
    	{
    	    get => this.hasRoom.Required();
    	    set => this.hasRoom = value;
    	}
    	IReadOnlyCollection<En5009062.Loc.IRoom> En5009062.Loc.ILocation.HasRoom => this.HasRoom.ToList();
    	private IList<En5009062.Loc.IRoomSegment> hasRoomSegment;
    		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
    	[Order(327)]
    	public IList<En5009062.Loc.IRoomSegment> HasRoomSegment
    	{
    	    // A segment can list further room segments, so copying one can reach copies of its own
    	    // type through this list.
    	    get => this.hasRoomSegment.Required();
    	    set => this.hasRoomSegment = value;
    	}
    	IReadOnlyCollection<En5009062.Loc.IRoomSegment> En5009062.Loc.ILocation.HasRoomSegment => this.HasRoomSegment.ToList();
    	private IList<En5009062.Loc.ISiteSegment> hasSiteSegment;
    		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
    	[Order(339)]
    	public IList<En5009062.Loc.ISiteSegment> HasSiteSegment
    	{
    	    get => this.hasSiteSegment.Required();
    	    set => this.hasSiteSegment = value;
    	}
    	IReadOnlyCollection<En5009062.Loc.ISiteSegment> En5009062.Loc.ILocation.HasSiteSegment => this.HasSiteSegment.ToList();
    	private IList<En5009062.Loc.ISpace> hasSpace;
    		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
    	[Order(351)]
    	public IList<En5009062.Loc.ISpace> HasSpace
    	{
    	    // Last reference list; the copy methods handle it the same way as the others.
    	    get => this.hasSpace.Required();
    	    set => this.hasSpace = value;
    	}
    	IReadOnlyCollection<En5009062.Loc.ISpace> En5009062.Loc.ILocation.HasSpace => this.HasSpace.ToList();
    	/// <summary>
    	/// Builds a new mutable room segment whose literal values are copied and whose referenced
    	/// entities are copied through the shared scope. Example: HasRoom holds three items, two
    	/// mutable rooms and one immutable room. Select keeps order and count, so result.HasRoom
    	/// gets three entries in the same order, each the value CopyOrReturnExistingCopy returned
    	/// for that item.
    	/// </summary>
    	public IMutableRoomSegment CopyToIMutableRoomSegment()
    	{
    	    var @this = this;
    	    // Created empty with the private constructor; every property is set further down
    	    // before it is returned.
    	    var result = new MutableRoomSegment();
    	    // GetOrCreateScope suggests an enclosing copy reuses the same scope, so nested copies
    	    // started from inside this one share it; the using block disposes it on exit,
    	    // including when a nested copy throws.
    	    using (var _ = CopyToEntityScope.GetOrCreateScope())
    	    {
    	        // The source/result pair is registered before any referenced entity is copied. A
    	        // nested copy running inside the same scope can therefore already see this pair
    	        // while it works.
    	        _.RegisterCopy(@this, result);
    	        // Every read below goes through the getters, so a null list surfaces here, partway
    	        // through, while result is registered but still has no properties set.
    	        var copyPropertyAdditionalProperties = new List<(string, INode)>(@this._additionalProperties);
    	        // Strings are immutable, so the identifier, Number and State are copied by
    	        // reference.
    	        var copyPropertyIri = @this._iri;
    	        // The new List copies the element references; the strings and tagged-string
    	        // objects stay shared with the source, but the lists are independent.
    	        var copyPropertyComment = new List<string>(@this.Comment);
    	        var copyPropertyDescription = new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(@this.Description);
    	        var copyPropertyNumber = @this.Number;
    	        var copyPropertyState = @this.State;
    	        var copyPropertyTitle = new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(@this.Title);
    	        // Each item takes its mutable branch when it is the mutable equipment type.
    	        // Otherwise it is cast to the immutable type, and an item of neither type makes
    	        // the as-cast yield null, which is passed to InvalidOperationWhenNull. The copy
    	        // method goes in as a delegate rather than being called, so
    	        // CopyOrReturnExistingCopy decides whether it runs.
    	        var copyPropertyContainsEquipment = new List<En5009062.Core.IEquipment>(@this.ContainsEquipment.Select(propertyToCopy => propertyToCopy is En5009062.Core.IMutableEquipment target ? _.CopyOrReturnExistingCopy(propertyToCopy, target.CopyToIMutableEquipment) : _.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Core.IImmutableEquipment).CopyToIMutableEquipment)).ToList());
    	        var copyPropertyHasAddress = new List<Vcard.Ns.IAddress>(@this.HasAddress.Select(propertyToCopy => propertyToCopy is Vcard.Ns.IMutableAddress target ? _.CopyOrReturnExistingCopy(propertyToCopy, target.CopyToIMutableAddress) : _.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as Vcard.Ns.IImmutableAddress).CopyToIMutableAddress)).ToList());
    	        // Branching on the general mutable and immutable location types means any location
    	        // kind in the list is copied by its own CopyToIMutableLocation implementation.
    	        var copyPropertyHasAdjacentLocation = new List<En5009062.Loc.ILocation>(@this.HasAdjacentLocation.Select(propertyToCopy => propertyToCopy is En5009062.Loc.IMutableLocation target ? _.CopyOrReturnExistingCopy(propertyToCopy, target.CopyToIMutableLocation) : _.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Loc.IImmutableLocation).CopyToIMutableLocation)).ToList());
    	        var copyPropertyHasApplicationFunction = new List<En5009062.Core.IApplicationFunction>(@this.HasApplicationFunction.Select(propertyToCopy => propertyToCopy is En5009062.Core.IMutableApplicationFunction target ? _.CopyOrReturnExistingCopy(propertyToCopy, target.CopyToIMutableApplicationFunction) : _.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Core.IImmutableApplicationFunction).CopyToIMutableApplicationFunction)).ToList());
    	        var copyPropertyHasBuilding = new List<En5009062.Loc.IBuilding>(@this.HasBuilding.Select(propertyToCopy => propertyToCopy is En5009062.Loc.IMutableBuilding target ? _.CopyOrReturnExistingCopy(propertyToCopy, target.CopyToIMutableBuilding) : _.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Loc.IImmutableBuilding).CopyToIMutableBuilding)).ToList());
    	        var copyPropertyHasFloor = new List<En5009062.Loc.IFloor>(@this.HasFloor.Select(propertyToCopy => propertyToCopy is En5009062.Loc.IMutableFloor target ? _.CopyOrReturnExistingCopy(propertyToCopy, target.CopyToIMutableFloor) : _.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Loc.IImmutableFloor).CopyToIMutableFloor)).ToList());
    	        var copyPropertyHasLocation = new List<En5009062.Loc.ILocation>(@this.HasLocation.Select(propertyToCopy => propertyToCopy is En5009062.Loc.IMutableLocation target ? _.CopyOrReturnExistingCopy(propertyToCopy, target.CopyToIMutableLocation) : _.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Loc.IImmutableLocation).CopyToIMutableLocation)).ToList());
    	        var copyPropertyHasLocationUsage = new List<En5009062.Tag.ILocationUsage>(@this.HasLocationUsage.Select(propertyToCopy => propertyToCopy is En5009062.Tag.IMutableLocationUsage target ? _.CopyOrReturnExistingCopy(propertyToCopy, target.CopyToIMutableLocationUsage) : _.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Tag.IImmutableLocationUsage).CopyToIMutableLocationUsage)).ToList());
    	        var copyPropertyHasOutside = new List<En5009062.Loc.IOutside>(@this.HasOutside.Select(propertyToCopy => propertyToCopy is En5009062.Loc.IMutableOutside target ? _.CopyOrReturnExistingCopy(propertyToCopy, target.CopyToIMutableOutside) : _.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Loc.IImmutableOutside).CopyToIMutableOutside)).ToList());
    	        var copyPropertyHasRoom = new List<En5009062.Loc.IRoom>(@this.HasRoom.Select(propertyToCopy => propertyToCopy is En5009062.Loc.IMutableRoom target ? _.CopyOrReturnExistingCopy(propertyToCopy, target.CopyToIMutableRoom) : _.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Loc.IImmutableRoom).CopyToIMutableRoom)).ToList());
    	        // Copies nested room segments through CopyToIMutableRoomSegment, the same method
    	        // on another instance, all under the scope this call already holds.
    	        var copyPropertyHasRoomSegment = new List<En5009062.Loc.IRoomSegment>(@this.HasRoomSegment.Select(propertyToCopy => propertyToCopy is En5009062.Loc.IMutableRoomSegment target ? _.CopyOrReturnExistingCopy(propertyToCopy, target.CopyToIMutableRoomSegment) : _.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Loc.IImmutableRoomSegment).CopyToIMutableRoomSegment)).ToList());
    	        var copyPropertyHasSiteSegment = new List<En5009062.Loc.ISiteSegment>(@this.HasSiteSegment.Select(propertyToCopy => propertyToCopy is En5009062.Loc.IMutableSiteSegment target ? _.CopyOrReturnExistingCopy(propertyToCopy, target.CopyToIMutableSiteSegment) : _.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Loc.IImmutableSiteSegment).CopyToIMutableSiteSegment)).ToList());
    	        // Last per-item copy; after this line every referenced list has been fully
    	        // materialised with ToList, so no lazy Select runs after the assignments.
    	        var copyPropertyHasSpace = new List<En5009062.Loc.ISpace>(@this.HasSpace.Select(propertyToCopy => propertyToCopy is En5009062.Loc.IMutableSpace target ? _.CopyOrReturnExistingCopy(propertyToCopy, target.CopyToIMutableSpace) : _.CopyOrReturnExistingCopy(propertyToCopy, Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull(propertyToCopy as En5009062.Loc.IImmutableSpace).CopyToIMutableSpace)).ToList());
    	        // All values are collected first and assigned only now, so a failure in any copy
    	        // above leaves result registered but with none of its properties set.
    	        result._additionalProperties = copyPropertyAdditionalProperties;
    	        result._iri = copyPropertyIri;
    	        result.Comment = copyPropertyComment;
    	        result.Description = copyPropertyDescription;
    	        // Number and State are assigned as read, so a null source value stays null in the
    	        // copy.
    	        result.Number = copyPropertyNumber;
    	        result.State = copyPropertyState;
    	        result.Title = copyPropertyTitle;
    	        result.ContainsEquipment = copyPropertyContainsEquipment;
    	        result.HasAddress = copyPropertyHasAddress;
    	        result.HasAdjacentLocation = copyPropertyHasAdjacentLocation;
    	        result.HasApplicationFunction = copyPropertyHasApplicationFunction;
    	        result.HasBuilding = copyPropertyHasBuilding;
    	        result.HasFloor = copyPropertyHasFloor;
    	        result.HasLocation = copyPropertyHasLocation;
    	        result.HasLocationUsage = copyPropertyHasLocationUsage;
    	        result.HasOutside = copyPropertyHasOutside;
    	        result.HasRoom = copyPropertyHasRoom;
    	        result.HasRoomSegment = copyPropertyHasRoomSegment;
    	        result.HasSiteSegment = copyPropertyHasSiteSegment;
    	        result.HasSpace = copyPropertyHasSpace;
    	        // Returned from inside the using block, so the scope is disposed after the result
    	        // is fixed.
    	        return result;
    	    }
    	}
    	/// <summary>
    	/// Hands this object to the immutable type's own factory method and returns what it builds.
    	/// </summary>
    	public IImmutableRoomSegment CopyToIImmutableRoomSegment()
    	{
    	    return ImmutableRoomSegment.CopyFromIMutableRoomSegment(this);
    	}
    	/// <summary>
    	/// Every explicit copy member from here on forwards to one of the two room-segment methods,
    	/// so copying through any base interface still yields a room segment. Only the declared
    	/// return type is wider.
    	/// </summary>
    	IImmutableSpace IMutableSpace.CopyToIImmutableSpace() => this.CopyToIImmutableRoomSegment();
    	IMutableSpace IMutableSpace.CopyToIMutableSpace() => this.CopyToIMutableRoomSegment();
    	IImmutableLocation IMutableLocation.CopyToIImmutableLocation() => this.CopyToIImmutableRoomSegment();
    	IMutableLocation IMutableLocation.CopyToIMutableLocation() => this.CopyToIMutableRoomSegment();
    	/// <summary>
    	/// The core location interface is a separate interface from the Loc one above and needs its
    	/// own pair of forwarders.
    	/// </summary>
    	En5009062.Core.IImmutableLocation En5009062.Core.IMutableLocation.CopyToIImmutableLocation() => this.CopyToIImmutableRoomSegment();
    	En5009062.Core.IMutableLocation En5009062.Core.IMutableLocation.CopyToIMutableLocation() => this.CopyToIMutableRoomSegment();
    	En5009062.Core.IImmutableThing En5009062.Core.IMutableThing.CopyToIImmutableThing() => this.CopyToIImmutableRoomSegment();
    	En5009062.Core.IMutableThing En5009062.Core.IMutableThing.CopyToIMutableThing() => this.CopyToIMutableRoomSegment();
    	Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing() => this.CopyToIImmutableRoomSegment();
    	Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing() => this.CopyToIMutableRoomSegment();
    	/// <summary>
    	/// The general entity copy members also land on the room-segment methods, so a caller
    	/// working with untyped entities gets the same result as a direct call.
    	/// </summary>
    	Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity() => this.CopyToIImmutableRoomSegment();
    	Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity() => this.CopyToIMutableRoomSegment();
    	/// <summary>
    	/// Converts an immutable room segment into a new mutable one. It runs through the same
    	/// scope as the instance method, and the same steps in the same order.
    	/// </summary>
    	internal static En5009062.Loc.IMutableRoomSegment CopyFromIImmutableRoomSegment(En5009062.Loc.IImmutableRoomSegment copyFrom)
    	{
    	    // Built empty and filled only after every value has been gathered.
    	    var result = new MutableRoomSegment();
    	    using (var _ = CopyToEntityScope.GetOrCreateScope())
    	    {
    	        // Registers the immutable source against the new object before copying any
    	        // referenced entity, in the same order as the instance copy.
    	        _.RegisterCopy(copyFrom, result);
    	        // The source is read through its own interface, so what it returns for these
    	        // properties decides what is copied.
    	        var copyPropertyAdditionalProperties = new List<(string, INode)>(copyFrom._additionalProperties);
    	        var copyPropertyIri = copyFrom._iri;
    	        var copyPropertyComment = new List<string>(copyFrom.Comment);
    	        var copyPropertyDescription = new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description);
    	        var copyPropertyNumber = copyFrom.Number;
    	        var copyPropertyState = copyFrom.State;
    	        var copyPropertyTitle = new List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title);
    	        // The items are already typed as the immutable interfaces, so there is no
    	        // mutable/immutable type test here. Each item's CopyToIMutableEquipment is passed
    	        // as the delegate.
    	        var copyPropertyContainsEquipment = new List<En5009062.Core.IEquipment>(copyFrom.ContainsEquipment.Select(propertyToCopy => _.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipment)).ToList());
    	        var copyPropertyHasAddress = new List<Vcard.Ns.IAddress>(copyFrom.HasAddress.Select(propertyToCopy => _.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableAddress)).ToList());
    	        var copyPropertyHasAdjacentLocation = new List<En5009062.Loc.ILocation>(copyFrom.HasAdjacentLocation.Select(propertyToCopy => _.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableLocation)).ToList());
    	        var copyPropertyHasApplicationFunction = new List<En5009062.Core.IApplicationFunction>(copyFrom.HasApplicationFunction.Select(propertyToCopy => _.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableApplicationFunction)).ToList());
    	        var copyPropertyHasBuilding = new List<En5009062.Loc.IBuilding>(copyFrom.HasBuilding.Select(propertyToCopy => _.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableBuilding)).ToList());
    	        var copyPropertyHasFloor = new List<En5009062.Loc.IFloor>(copyFrom.HasFloor.Select(propertyToCopy => _.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableFloor)).ToList());
    	        var copyPropertyHasLocation = new List<En5009062.Loc.ILocation>(copyFrom.HasLocation.Select(propertyToCopy => _.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableLocation)).ToList());
    	        var copyPropertyHasLocationUsage = new List<En5009062.Tag.ILocationUsage>(copyFrom.HasLocationUsage.Select(propertyToCopy => _.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableLocationUsage)).ToList());
    	        var copyPropertyHasOutside = new List<En5009062.Loc.IOutside>(copyFrom.HasOutside.Select(propertyToCopy => _.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableOutside)).ToList());
    	        var copyPropertyHasRoom = new List<En5009062.Loc.IRoom>(copyFrom.HasRoom.Select(propertyToCopy => _.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableRoom)).ToList());
    	        // Nested immutable room segments are copied under the scope this call already
    	        // holds.
    	        var copyPropertyHasRoomSegment = new List<En5009062.Loc.IRoomSegment>(copyFrom.HasRoomSegment.Select(propertyToCopy => _.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableRoomSegment)).ToList());
    	        var copyPropertyHasSiteSegment = new List<En5009062.Loc.ISiteSegment>(copyFrom.HasSiteSegment.Select(propertyToCopy => _.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableSiteSegment)).ToList());
    	        var copyPropertyHasSpace = new List<En5009062.Loc.ISpace>(copyFrom.HasSpace.Select(propertyToCopy => _.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableSpace)).ToList());
    	        // Assignment order matches the instance copy; a failure above leaves the
    	        // registered result without properties.
    	        result._additionalProperties = copyPropertyAdditionalProperties;
    	        result._iri = copyPropertyIri;
    	        result.Comment = copyPropertyComment;
    	        result.Description = copyPropertyDescription;
    	        result.Number = copyPropertyNumber;
    	        result.State = copyPropertyState;
    	        result.Title = copyPropertyTitle;
    	        result.ContainsEquipment = copyPropertyContainsEquipment;
    	        result.HasAddress = copyPropertyHasAddress;
    	        result.HasAdjacentLocation = copyPropertyHasAdjacentLocation;
    	        result.HasApplicationFunction = copyPropertyHasApplicationFunction;
    	        result.HasBuilding = copyPropertyHasBuilding;
    	        result.HasFloor = copyPropertyHasFloor;
    	        result.HasLocation = copyPropertyHasLocation;
    	        result.HasLocationUsage = copyPropertyHasLocationUsage;
    	        result.HasOutside = copyPropertyHasOutside;
    	        result.HasRoom = copyPropertyHasRoom;
    	        result.HasRoomSegment = copyPropertyHasRoomSegment;
    	        result.HasSiteSegment = copyPropertyHasSiteSegment;
    	        result.HasSpace = copyPropertyHasSpace;
    	        // Returned as the mutable interface; disposal of the scope happens as the using
    	        // block exits.
    	        return result;
    	    }
    	}
    }
}
