/*
 * Holds a read-only site segment: twenty values, fixed either at construction or by a copy, each
 * exposed through a getter that carries Iri and Order attributes. Collection getters and _iri pass
 * their field through Required(), while Number and State return the stored string as it is. Copies
 * run in both directions: CopyToIImmutableSiteSegment rebuilds this object,
 * CopyFromIMutableSiteSegment builds one from a mutable source, and CopyToIMutableSiteSegment
 * hands the work to MutableSiteSegment. Both copy methods share a CopyToEntityScope, register the
 * new object before copying related entities, and fill its fields through private setters only
 * after every list is built.
 */
namespace En5009062.Loc
{
	using global::En5009062.Core;
	using global::Cyteza.Kim.Common;
	using global::Cyteza.Kim.Common.TaggedString.Interfaces;
	using global::Cyteza.Kim.Kim.AttributeAnnotations;
	using global::Cyteza.Kim.Kim.Predefined;
	using global::Cyteza.Kim.Kim.Predefined.Owl;
	using global::System;
	using global::System.Linq;
	using global::System.Collections.Generic;
	using global::VDS.RDF;
	using global::Vcard.Ns;
	using global::En5009062.Loc;
	using global::En5009062.Tag;

	/// <summary>
	/// The immutable version of <see cref="SiteSegment"/>.
	/// </summary>
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#SiteSegment")]
	public class ImmutableSiteSegment : UniqueKimInstance, IImmutableSiteSegment
	{
		/// <summary>
		/// Each field backs the property of the same name; the only writers are the public
		/// constructor and the private setters, and only the two copy methods call those setters.
		/// </summary>
		IReadOnlyCollection<(string, INode)> additionalproperties;
		string iri;
		IReadOnlyCollection<string> comment;
		IReadOnlyCollection<ILanguageTaggedString> description;
		/// <summary>
		/// number and state are the only fields whose getters skip Required(), so a null stored
		/// here reaches callers unchanged.
		/// </summary>
		string number;
		string state;
		IReadOnlyCollection<ILanguageTaggedString> title;
		IReadOnlyCollection<IImmutableEquipment> containsEquipment;
		IReadOnlyCollection<IImmutableAddress> hasAddress;
		IReadOnlyCollection<IImmutableLocation> hasAdjacentLocation;
		IReadOnlyCollection<IImmutableApplicationFunction> hasApplicationFunction;
		IReadOnlyCollection<IImmutableBuilding> hasBuilding;
		IReadOnlyCollection<IImmutableFloor> hasFloor;
		IReadOnlyCollection<IImmutableLocation> hasLocation;
		IReadOnlyCollection<IImmutableLocationUsage> hasLocationUsage;
		IReadOnlyCollection<IImmutableOutside> hasOutside;
		IReadOnlyCollection<IImmutableRoom> hasRoom;
		IReadOnlyCollection<IImmutableRoomSegment> hasRoomSegment;
		IReadOnlyCollection<IImmutableSiteSegment> hasSiteSegment;
		IReadOnlyCollection<IImmutableSpace> hasSpace;

		/// <summary>
		/// Initializes a new instance of the <see cref="ImmutableSiteSegment"/> class.
		/// </summary>
		public ImmutableSiteSegment(IReadOnlyCollection<(string, INode)> additionalproperties, string iri, IReadOnlyCollection<string> comment, IReadOnlyCollection<ILanguageTaggedString> description, string number, string state, IReadOnlyCollection<ILanguageTaggedString> title, IReadOnlyCollection<IImmutableEquipment> containsEquipment, IReadOnlyCollection<IImmutableAddress> hasAddress, IReadOnlyCollection<IImmutableLocation> hasAdjacentLocation, IReadOnlyCollection<IImmutableApplicationFunction> hasApplicationFunction, IReadOnlyCollection<IImmutableBuilding> hasBuilding, IReadOnlyCollection<IImmutableFloor> hasFloor, IReadOnlyCollection<IImmutableLocation> hasLocation, IReadOnlyCollection<IImmutableLocationUsage> hasLocationUsage, IReadOnlyCollection<IImmutableOutside> hasOutside, IReadOnlyCollection<IImmutableRoom> hasRoom, IReadOnlyCollection<IImmutableRoomSegment> hasRoomSegment, IReadOnlyCollection<IImmutableSiteSegment> hasSiteSegment, IReadOnlyCollection<IImmutableSpace> hasSpace)
		{
			// Each argument reference is stored as given, without copying, so the new object
			// shares the collections the caller passed. Nothing is checked here; a null collection
			// field is only seen by Required() when its getter is read.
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
		/// Leaves every field at its default, so the copy methods can create and register the
		/// instance first and fill it through the private setters afterwards.
		/// </summary>
		private ImmutableSiteSegment()
		{
		}

		[Order(118)]
		[Iri("http://iot.cyteza.org/_additionalProperties")]
		public IReadOnlyCollection<(string, INode)> _additionalProperties
		{
			get
			{
				// Both copy methods read the source through these getters, so whatever Required()
				// does with a null field also happens when a copy is taken.
				return this.additionalproperties.Required();
			}
			private set
			{
				this.additionalproperties = value;
			}
		}

		[Order(127)]
		[Iri("http://iot.cyteza.org/_iri")]
		public string _iri
		{
			get
			{
				return this.iri.Required();
			}
			private set
			{
				this.iri = value;
			}
		}

		[Order(136)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public IReadOnlyCollection<string> Comment
		{
			get
			{
				return this.comment.Required();
			}
			private set
			{
				this.comment = value;
			}
		}

		/// <summary>
		/// Description and Title hold ILanguageTaggedString values, so several entries may differ
		/// by language tag; the getter returns them all with no filtering.
		/// </summary>
		[Order(146)]
		[Iri("http://purl.org/dc/terms/description")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public IReadOnlyCollection<ILanguageTaggedString> Description
		{
			get
			{
				return this.description.Required();
			}
			private set
			{
				this.description = value;
			}
		}

		[Order(156)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public string Number
		{
			get
			{
				// Returned directly, unlike the collection getters and _iri, so a null number
				// passes straight through.
				return this.number;
			}
			private set
			{
				this.number = value;
			}
		}

		[Order(166)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public string State
		{
			get
			{
				return this.state;
			}
			private set
			{
				this.state = value;
			}
		}

		[Order(176)]
		[Iri("http://purl.org/dc/terms/title")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public IReadOnlyCollection<ILanguageTaggedString> Title
		{
			get
			{
				return this.title.Required();
			}
			private set
			{
				this.title = value;
			}
		}

		[Order(186)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
		public IReadOnlyCollection<IImmutableEquipment> ContainsEquipment
		{
			get
			{
				return this.containsEquipment.Required();
			}
			private set
			{
				this.containsEquipment = value;
			}
		}
		/// <summary>
		/// Explicit ILocation member. IReadOnlyCollection&lt;T&gt; is covariant, so the
		/// IImmutableEquipment collection is returned as IReadOnlyCollection&lt;IEquipment&gt; with
		/// no conversion or new list. The other ILocation members below work the same way.
		/// </summary>
		IReadOnlyCollection<IEquipment> ILocation.ContainsEquipment
		{
			get
			{
				return ContainsEquipment;
			}
		}

		[Order(198)]
		[Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
		public IReadOnlyCollection<IImmutableAddress> HasAddress
		{
			get
			{
				return this.hasAddress.Required();
			}
			private set
			{
				this.hasAddress = value;
			}
		}
		/// <summary>
		/// Returns HasAddress, so the Required() check in that getter still applies when the object
		/// is read through ILocation.
		/// </summary>
		IReadOnlyCollection<IAddress> ILocation.HasAddress
		{
			get
			{
				return HasAddress;
			}
		}

		[Order(210)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
		public IReadOnlyCollection<IImmutableLocation> HasAdjacentLocation
		{
			get
			{
				return this.hasAdjacentLocation.Required();
			}
			private set
			{
				this.hasAdjacentLocation = value;
			}
		}
		/// <summary>
		/// HasAdjacentLocation and HasLocation share the element type IImmutableLocation, but they
		/// are kept in separate fields and mapped to separate IRIs.
		/// </summary>
		IReadOnlyCollection<ILocation> ILocation.HasAdjacentLocation
		{
			get
			{
				return HasAdjacentLocation;
			}
		}

		[Order(222)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
		public IReadOnlyCollection<IImmutableApplicationFunction> HasApplicationFunction
		{
			get
			{
				return this.hasApplicationFunction.Required();
			}
			private set
			{
				this.hasApplicationFunction = value;
			}
		}
		IReadOnlyCollection<IApplicationFunction> ILocation.HasApplicationFunction
		{
			get
			{
				return HasApplicationFunction;
			}
		}

		[Order(234)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
		public IReadOnlyCollection<IImmutableBuilding> HasBuilding
		{
			get
			{
				return this.hasBuilding.Required();
			}
			private set
			{
				this.hasBuilding = value;
			}
		}
		IReadOnlyCollection<IBuilding> ILocation.HasBuilding
		{
			get
			{
				return HasBuilding;
			}
		}

		[Order(246)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
		public IReadOnlyCollection<IImmutableFloor> HasFloor
		{
			get
			{
				return this.hasFloor.Required();
			}
			private set
			{
				this.hasFloor = value;
			}
		}
		IReadOnlyCollection<IFloor> ILocation.HasFloor
		{
			get
			{
				return HasFloor;
			}
		}

		[Order(258)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
		public IReadOnlyCollection<IImmutableLocation> HasLocation
		{
			get
			{
				return this.hasLocation.Required();
			}
			private set
			{
				this.hasLocation = value;
			}
		}
		IReadOnlyCollection<ILocation> ILocation.HasLocation
		{
			get
			{
				return HasLocation;
			}
		}

		[Order(270)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
		public IReadOnlyCollection<IImmutableLocationUsage> HasLocationUsage
		{
			get
			{
				return this.hasLocationUsage.Required();
			}
			private set
			{
				this.hasLocationUsage = value;
			}
		}
		IReadOnlyCollection<ILocationUsage> ILocation.HasLocationUsage
		{
			get
			{
				return HasLocationUsage;
			}
		}

		[Order(282)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
		public IReadOnlyCollection<IImmutableOutside> HasOutside
		{
			get
			{
				return this.hasOutside.Required();
			}
			private set
			{
				this.hasOutside = value;
			}
		}
		IReadOnlyCollection<IOutside> ILocation.HasOutside
		{
			get
			{
				return HasOutside;
			}
		}

		[Order(294)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
		public IReadOnlyCollection<IImmutableRoom> HasRoom
		{
			get
			{
				return this.hasRoom.Required();
			}
			private set
			{
				this.hasRoom = value;
			}
		}
		IReadOnlyCollection<IRoom> ILocation.HasRoom
		{
			get
			{
				return HasRoom;
			}
		}

		[Order(306)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
		public IReadOnlyCollection<IImmutableRoomSegment> HasRoomSegment
		{
			get
			{
				return this.hasRoomSegment.Required();
			}
			private set
			{
				this.hasRoomSegment = value;
			}
		}
		IReadOnlyCollection<IRoomSegment> ILocation.HasRoomSegment
		{
			get
			{
				return HasRoomSegment;
			}
		}

		[Order(318)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
		public IReadOnlyCollection<IImmutableSiteSegment> HasSiteSegment
		{
			get
			{
				return this.hasSiteSegment.Required();
			}
			private set
			{
				this.hasSiteSegment = value;
			}
		}
		IReadOnlyCollection<ISiteSegment> ILocation.HasSiteSegment
		{
			get
			{
				return HasSiteSegment;
			}
		}

		[Order(330)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
		public IReadOnlyCollection<IImmutableSpace> HasSpace
		{
			get
			{
				return this.hasSpace.Required();
			}
			private set
			{
				this.hasSpace = value;
			}
		}
		IReadOnlyCollection<ISpace> ILocation.HasSpace
		{
			get
			{
				return HasSpace;
			}
		}

		/// <summary>
		/// Builds a new ImmutableSiteSegment with fresh read-only lists. Strings and literal
		/// elements keep the same references. Each related entity is obtained through the scope
		/// instead of being put directly into the new list.
		/// </summary>
		public IImmutableSiteSegment CopyToIImmutableSiteSegment()
		{
			var copyFrom = this;
			var result = new ImmutableSiteSegment();
			// The using declaration disposes the scope when this method returns. Nested copies
			// started below call GetOrCreateScope again; for child site segments that is this same
			// method.
			using var scope = CopyToEntityScope.GetOrCreateScope();

			// Registration happens while result is still empty and before any related entity is
			// copied, so scope lookups made during the nested copies below can already find this
			// pair.
			scope.RegisterCopy(copyFrom, result);

			// ToList().AsReadOnly() gives the copy a list of its own, so later changes to a list
			// shared with the source do not show up in the copy. The tuples and their INode values
			// are carried over as they are.
			var additionalproperties = copyFrom._additionalProperties.ToList().AsReadOnly();
			var iri = copyFrom._iri;
			var comment = copyFrom.Comment.ToList().AsReadOnly();
			var description = copyFrom.Description.ToList().AsReadOnly();
			// Strings are immutable, so Number and State are assigned by reference, and null stays
			// null.
			var number = copyFrom.Number;
			var state = copyFrom.State;
			var title = copyFrom.Title.ToList().AsReadOnly();
			// Each related entity is passed to CopyOrReturnExistingCopy together with a factory
			// lambda; the nested copy call runs only if the scope invokes that lambda. ToList
			// forces the Select to run now, while the scope is open. A lazy sequence would delay
			// the lambdas until it was enumerated, which could be after the scope is disposed.
			var containsEquipment = copyFrom.ContainsEquipment.Select(propertyToCopy => { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableEquipment()); }).ToList().AsReadOnly();
			var hasAddress = copyFrom.HasAddress.Select(propertyToCopy => { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableAddress()); }).ToList().AsReadOnly();
			var hasAdjacentLocation = copyFrom.HasAdjacentLocation.Select(propertyToCopy => { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableLocation()); }).ToList().AsReadOnly();
			var hasApplicationFunction = copyFrom.HasApplicationFunction.Select(propertyToCopy => { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableApplicationFunction()); }).ToList().AsReadOnly();
			var hasBuilding = copyFrom.HasBuilding.Select(propertyToCopy => { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableBuilding()); }).ToList().AsReadOnly();
			var hasFloor = copyFrom.HasFloor.Select(propertyToCopy => { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableFloor()); }).ToList().AsReadOnly();
			var hasLocation = copyFrom.HasLocation.Select(propertyToCopy => { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableLocation()); }).ToList().AsReadOnly();
			var hasLocationUsage = copyFrom.HasLocationUsage.Select(propertyToCopy => { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableLocationUsage()); }).ToList().AsReadOnly();
			var hasOutside = copyFrom.HasOutside.Select(propertyToCopy => { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableOutside()); }).ToList().AsReadOnly();
			var hasRoom = copyFrom.HasRoom.Select(propertyToCopy => { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableRoom()); }).ToList().AsReadOnly();
			var hasRoomSegment = copyFrom.HasRoomSegment.Select(propertyToCopy => { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableRoomSegment()); }).ToList().AsReadOnly();
			// Re-enters this method for each child segment, and each child is registered in the
			// scope before its own relations are copied.
			var hasSiteSegment = copyFrom.HasSiteSegment.Select(propertyToCopy => { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableSiteSegment()); }).ToList().AsReadOnly();
			var hasSpace = copyFrom.HasSpace.Select(propertyToCopy => { return scope.CopyOrReturnExistingCopy(propertyToCopy, () => propertyToCopy.CopyToIImmutableSpace()); }).ToList().AsReadOnly();
			// Assignment waits until every list is built, so result stays unfilled during the
			// nested copies and is then filled in one pass through the private setters.
			result._additionalProperties = additionalproperties;
			result._iri = iri;
			result.Comment = comment;
			result.Description = description;
			result.Number = number;
			result.State = state;
			result.Title = title;
			result.ContainsEquipment = containsEquipment;
			result.HasAddress = hasAddress;
			result.HasAdjacentLocation = hasAdjacentLocation;
			result.HasApplicationFunction = hasApplicationFunction;
			result.HasBuilding = hasBuilding;
			result.HasFloor = hasFloor;
			result.HasLocation = hasLocation;
			result.HasLocationUsage = hasLocationUsage;
			result.HasOutside = hasOutside;
			result.HasRoom = hasRoom;
			result.HasRoomSegment = hasRoomSegment;
			result.HasSiteSegment = hasSiteSegment;
			result.HasSpace = hasSpace;

			return result;
		}

		/// <summary>
		/// Conversion to the mutable form is done by
		/// MutableSiteSegment.CopyFromIImmutableSiteSegment, with this object as the source.
		/// </summary>
		public IMutableSiteSegment CopyToIMutableSiteSegment()
		{
			return MutableSiteSegment.CopyFromIImmutableSiteSegment(this);
		}

		/// <summary>
		/// These explicit members answer copy requests made through base interfaces (both
		/// IImmutableLocation forms, both IImmutableThing forms and the entity interfaces) by
		/// returning a site-segment copy. The result therefore comes from
		/// CopyToIImmutableSiteSegment or CopyToIMutableSiteSegment, whichever interface the caller
		/// holds.
		/// </summary>
		IImmutableLocation IImmutableLocation.CopyToIImmutableLocation()
		{
			return CopyToIImmutableSiteSegment();
		}

		IMutableLocation IImmutableLocation.CopyToIMutableLocation()
		{
			return CopyToIMutableSiteSegment();
		}

		global::En5009062.Core.IImmutableLocation global::En5009062.Core.IImmutableLocation.CopyToIImmutableLocation()
		{
			return CopyToIImmutableSiteSegment();
		}

		global::En5009062.Core.IMutableLocation global::En5009062.Core.IImmutableLocation.CopyToIMutableLocation()
		{
			return CopyToIMutableSiteSegment();
		}

		global::En5009062.Core.IImmutableThing global::En5009062.Core.IImmutableThing.CopyToIImmutableThing()
		{
			return CopyToIImmutableSiteSegment();
		}

		global::En5009062.Core.IMutableThing global::En5009062.Core.IImmutableThing.CopyToIMutableThing()
		{
			return CopyToIMutableSiteSegment();
		}

		global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
		{
			return CopyToIImmutableSiteSegment();
		}

		global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
		{
			return CopyToIMutableSiteSegment();
		}

		global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
		{
			return CopyToIImmutableSiteSegment();
		}

		global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToMutableEntity()
		{
			return CopyToIMutableSiteSegment();
		}

		/// <summary>
		/// Builds an immutable site segment from a mutable one. It follows the same register,
		/// build, assign order as CopyToIImmutableSiteSegment, but it must handle related entities
		/// that may be either mutable or immutable.
		/// </summary>
		internal static IImmutableSiteSegment CopyFromIMutableSiteSegment(IMutableSiteSegment copyFrom)
		{
			var result = new ImmutableSiteSegment();
			using var scope = CopyToEntityScope.GetOrCreateScope();

			scope.RegisterCopy(copyFrom, result);

			// new List<T>(source) copies the elements into a list owned by the result, so later
			// edits to the mutable source's collections do not reach it.
			var additionalproperties = new List<(string, INode)>(copyFrom._additionalProperties).AsReadOnly();
			var iri = copyFrom._iri;
			var comment = new List<string>(copyFrom.Comment).AsReadOnly();
			var description = new List<ILanguageTaggedString>(copyFrom.Description).AsReadOnly();
			var number = copyFrom.Number;
			var state = copyFrom.State;
			var title = new List<ILanguageTaggedString>(copyFrom.Title).AsReadOnly();
			// The switch tests the mutable case first, so an element implementing
			// IMutableEquipment is converted with its own CopyToIImmutableEquipment. Any other
			// element, including null, falls to default. There the as cast yields null unless the
			// element is an IImmutableEquipment, and InvalidOperationWhenNull receives that result
			// before the copy call. In both branches the source element itself is the key handed
			// to the scope.
			var containsEquipment = copyFrom.ContainsEquipment.Select(propertyToCopy => { switch (propertyToCopy) {case IMutableEquipment mutableEquipment: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableEquipment.CopyToIImmutableEquipment()); default: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as IImmutableEquipment).InvalidOperationWhenNull().CopyToIImmutableEquipment()); } }).ToList().AsReadOnly();
			var hasAddress = copyFrom.HasAddress.Select(propertyToCopy => { switch (propertyToCopy) {case IMutableAddress mutableAddress: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableAddress.CopyToIImmutableAddress()); default: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as IImmutableAddress).InvalidOperationWhenNull().CopyToIImmutableAddress()); } }).ToList().AsReadOnly();
			// hasAdjacentLocation and hasLocation use the location-level copy, so each element
			// comes back typed as IImmutableLocation, whatever concrete location it is.
			var hasAdjacentLocation = copyFrom.HasAdjacentLocation.Select(propertyToCopy => { switch (propertyToCopy) {case IMutableLocation mutableLocation: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableLocation.CopyToIImmutableLocation()); default: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as IImmutableLocation).InvalidOperationWhenNull().CopyToIImmutableLocation()); } }).ToList().AsReadOnly();
			var hasApplicationFunction = copyFrom.HasApplicationFunction.Select(propertyToCopy => { switch (propertyToCopy) {case IMutableApplicationFunction mutableApplicationFunction: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableApplicationFunction.CopyToIImmutableApplicationFunction()); default: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as IImmutableApplicationFunction).InvalidOperationWhenNull().CopyToIImmutableApplicationFunction()); } }).ToList().AsReadOnly();
			var hasBuilding = copyFrom.HasBuilding.Select(propertyToCopy => { switch (propertyToCopy) {case IMutableBuilding mutableBuilding: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableBuilding.CopyToIImmutableBuilding()); default: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as IImmutableBuilding).InvalidOperationWhenNull().CopyToIImmutableBuilding()); } }).ToList().AsReadOnly();
			var hasFloor = copyFrom.HasFloor.Select(propertyToCopy => { switch (propertyToCopy) {case IMutableFloor mutableFloor: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableFloor.CopyToIImmutableFloor()); default: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as IImmutableFloor).InvalidOperationWhenNull().CopyToIImmutableFloor()); } }).ToList().AsReadOnly();
			var hasLocation = copyFrom.HasLocation.Select(propertyToCopy => { switch (propertyToCopy) {case IMutableLocation mutableLocation: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableLocation.CopyToIImmutableLocation()); default: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as IImmutableLocation).InvalidOperationWhenNull().CopyToIImmutableLocation()); } }).ToList().AsReadOnly();
			var hasLocationUsage = copyFrom.HasLocationUsage.Select(propertyToCopy => { switch (propertyToCopy) {case IMutableLocationUsage mutableLocationUsage: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableLocationUsage.CopyToIImmutableLocationUsage()); default: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as IImmutableLocationUsage).InvalidOperationWhenNull().CopyToIImmutableLocationUsage()); } }).ToList().AsReadOnly();
			var hasOutside = copyFrom.HasOutside.Select(propertyToCopy => { switch (propertyToCopy) {case IMutableOutside mutableOutside: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableOutside.CopyToIImmutableOutside()); default: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as IImmutableOutside).InvalidOperationWhenNull().CopyToIImmutableOutside()); } }).ToList().AsReadOnly();
			var hasRoom = copyFrom.HasRoom.Select(propertyToCopy => { switch (propertyToCopy) {case IMutableRoom mutableRoom: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableRoom.CopyToIImmutableRoom()); default: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as IImmutableRoom).InvalidOperationWhenNull().CopyToIImmutableRoom()); } }).ToList().AsReadOnly();
			var hasRoomSegment = copyFrom.HasRoomSegment.Select(propertyToCopy => { switch (propertyToCopy) {case IMutableRoomSegment mutableRoomSegment: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableRoomSegment.CopyToIImmutableRoomSegment()); default: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as IImmutableRoomSegment).InvalidOperationWhenNull().CopyToIImmutableRoomSegment()); } }).ToList().AsReadOnly();
			// A mutable child segment is converted with its own CopyToIImmutableSiteSegment; an
			// immutable one goes to CopyToIImmutableSiteSegment above, which calls
			// GetOrCreateScope again.
			var hasSiteSegment = copyFrom.HasSiteSegment.Select(propertyToCopy => { switch (propertyToCopy) {case IMutableSiteSegment mutableSiteSegment: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableSiteSegment.CopyToIImmutableSiteSegment()); default: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as IImmutableSiteSegment).InvalidOperationWhenNull().CopyToIImmutableSiteSegment()); } }).ToList().AsReadOnly();
			var hasSpace = copyFrom.HasSpace.Select(propertyToCopy => { switch (propertyToCopy) {case IMutableSpace mutableSpace: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableSpace.CopyToIImmutableSpace()); default: return scope.CopyOrReturnExistingCopy(propertyToCopy, () => (propertyToCopy as IImmutableSpace).InvalidOperationWhenNull().CopyToIImmutableSpace()); } }).ToList().AsReadOnly();
			// Same late assignment as in CopyToIImmutableSiteSegment: result stays unfilled until
			// every list exists.
			result._additionalProperties = additionalproperties;
			result._iri = iri;
			result.Comment = comment;
			result.Description = description;
			result.Number = number;
			result.State = state;
			result.Title = title;
			result.ContainsEquipment = containsEquipment;
			result.HasAddress = hasAddress;
			result.HasAdjacentLocation = hasAdjacentLocation;
			result.HasApplicationFunction = hasApplicationFunction;
			result.HasBuilding = hasBuilding;
			result.HasFloor = hasFloor;
			result.HasLocation = hasLocation;
			result.HasLocationUsage = hasLocationUsage;
			result.HasOutside = hasOutside;
			result.HasRoom = hasRoom;
			result.HasRoomSegment = hasRoomSegment;
			result.HasSiteSegment = hasSiteSegment;
			result.HasSpace = hasSpace;

			// Returned as IImmutableSiteSegment. The scope is disposed as the method exits, after
			// result is fully assigned.
			return result;
		}
	}
}
