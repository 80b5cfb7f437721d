#pragma warning disable 0618, 0612
using VDS.RDF;
using System.Linq;
using VDS.RDF.Nodes;
using Cyteza.Kim.Common;
using VDS.RDF.Parsing;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.AttributeAnnotations;

namespace En5009062.Loc
{
	#region Class

	/// <summary>
	/// Room definition class
	/// </summary>
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#Room")]
	public class ImmutableRoom : Cyteza.Kim.Kim.Predefined.UniqueKimInstance, IImmutableRoom
	{		
		#region Fields

		/// <summary>
		/// Backing field for the variable
		/// </summary>
		private System.Collections.Generic.IReadOnlyCollection<(string, INode)> additionalproperties;

		/// <summary>
		/// Backing field for the variable
		/// </summary>
		private string iri;

		/// <summary>
		/// Backing field for the variable
		/// </summary>
		private System.Collections.Generic.IReadOnlyCollection<string> comment;

		/// <summary>
		/// Backing field for the variable
		/// </summary>
		private System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString> description;

		/// <summary>
		/// Backing field for the variable
		/// </summary>
		private string number;

		/// <summary>
		/// Backing field for the variable
		/// </summary>
		private string state;

		/// <summary>
		/// Backing field for the variable
		/// </summary>
		private System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString> title;

		/// <summary>
		/// Backing field for the variable
		/// </summary>
		private System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IImmutableEquipment> containsEquipment;

		/// <summary>
		/// Backing field for the variable
		/// </summary>
		private System.Collections.Generic.IReadOnlyCollection<Vcard.Ns.IImmutableAddress> hasAddress;

		/// <summary>
		/// Backing field for the variable
		/// </summary>
		private System.Collections.Generic.IReadOnlyCollection<IImmutableLocation> hasAdjacentLocation;

		/// <summary>
		/// Backing field for the variable
		/// </summary>
		private System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IImmutableApplicationFunction> hasApplicationFunction;

		/// <summary>
		/// Backing field for the variable
		/// </summary>
		private System.Collections.Generic.IReadOnlyCollection<IImmutableBuilding> hasBuilding;

		/// <summary>
		/// Backing field for the variable
		/// </summary>
		private System.Collections.Generic.IReadOnlyCollection<IImmutableFloor> hasFloor;

		/// <summary>
		/// Backing field for the variable
		/// </summary>
		private System.Collections.Generic.IReadOnlyCollection<IImmutableLocation> hasLocation;

		/// <summary>
		/// Backing field for the variable
		/// </summary>
		private System.Collections.Generic.IReadOnlyCollection<En5009062.Tag.IImmutableLocationUsage> hasLocationUsage;

		/// <summary>
		/// Backing field for the variable
		/// </summary>
		private System.Collections.Generic.IReadOnlyCollection<IImmutableOutside> hasOutside;

		/// <summary>
		/// Backing field for the variable
		/// </summary>
		private System.Collections.Generic.IReadOnlyCollection<IImmutableRoom> hasRoom;

		/// <summary>
		/// Backing field for the variable
		/// </summary>
		private System.Collections.Generic.IReadOnlyCollection<IImmutableRoomSegment> hasRoomSegment;

		/// <summary>
		/// Backing field for the variable
		/// </summary>
		private System.Collections.Generic.IReadOnlyCollection<IImmutableSiteSegment> hasSiteSegment;

		/// <summary>
		/// Backing field for the variable
		/// </summary>
		private System.Collections.Generic.IReadOnlyCollection<IImmutableSpace> hasSpace;

		#endregion Fields

		#region Constructor

		/// <summary>
		/// Parameter constructor 
		/// </summary>
		public ImmutableRoom(System.Collections.Generic.IReadOnlyCollection<(string, INode)> additionalproperties, string iri, System.Collections.Generic.IReadOnlyCollection<string> comment, System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString> description, string number, string state, System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString> title, System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IImmutableEquipment> containsEquipment, System.Collections.Generic.IReadOnlyCollection<Vcard.Ns.IImmutableAddress> hasAddress, System.Collections.Generic.IReadOnlyCollection<IImmutableLocation> hasAdjacentLocation, System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IImmutableApplicationFunction> hasApplicationFunction, System.Collections.Generic.IReadOnlyCollection<IImmutableBuilding> hasBuilding, System.Collections.Generic.IReadOnlyCollection<IImmutableFloor> hasFloor, System.Collections.Generic.IReadOnlyCollection<IImmutableLocation> hasLocation, System.Collections.Generic.IReadOnlyCollection<En5009062.Tag.IImmutableLocationUsage> hasLocationUsage, System.Collections.Generic.IReadOnlyCollection<IImmutableOutside> hasOutside, System.Collections.Generic.IReadOnlyCollection<IImmutableRoom> hasRoom, System.Collections.Generic.IReadOnlyCollection<IImmutableRoomSegment> hasRoomSegment, System.Collections.Generic.IReadOnlyCollection<IImmutableSiteSegment> hasSiteSegment, System.Collections.Generic.IReadOnlyCollection<IImmutableSpace> hasSpace)
	    {
				// Each argument is stored by reference with no null check and no copy. A
				// collection backed by a list the caller still holds will show that caller's later
				// changes, and a null argument stays null until the matching getter runs
				// Required().
				this.additionalproperties = additionalproperties;
				this.iri = iri;
				this.comment = comment;
				this.description = description;
				// Number and State are the only fields whose getters skip Required(), so a null
				// passed here can be read back as null.
				this.number = number;
				this.state = state;
				this.title = title;
				// The related-entity collections hold immutable interface types, while ILocation
				// asks for the wider non-immutable types. The explicit property implementations
				// further down make up that difference.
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
		/// Parameterless constructor 
		/// </summary>
	    private ImmutableRoom()
	    {
		}

		#endregion Constructor

		#region Properties

		/// <summary>
		/// Interface property _additionalProperties of type System.Collections.Generic.IReadOnlyCollection<(string, INode)>
		/// </summary>
		[Order(118)]
		[Iri("http://iot.cyteza.org/_additionalProperties")]
		public System.Collections.Generic.IReadOnlyCollection<(string, INode)> _additionalProperties
		{
			// Reads go through Required() every time, so the check applies on each access and not
			// once at construction. The private setter is called only from the copy methods inside
			// this class.
			get => additionalproperties.Required();
		    private set => additionalproperties = value;
		}

		/// <summary>
		/// Interface property _iri of type string
		/// </summary>
		[Order(127)]
		[Iri("http://iot.cyteza.org/_iri")]
		public string _iri
		{
			// Unlike Number and State, this single string still goes through Required().
			get => iri.Required();
		    private set => iri = value;
		}

		/// <summary>
		/// Property Comment
		/// </summary>
		[Order(136)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public System.Collections.Generic.IReadOnlyCollection<string> Comment
		{
			// Comment allows several plain strings, while Description and Title hold
			// language-tagged strings. A room can therefore carry one title per language tag.
			get => comment.Required();
		    private set => comment = value;
		}

		/// <summary>
		/// Property Description
		/// </summary>
		[Order(146)]
		[Iri("http://purl.org/dc/terms/description")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString> Description
		{
			get => description.Required();
		    private set => description = value;
		}

		/// <summary>
		/// Property Number
		/// </summary>
		[Order(156)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public string Number
		{
			// The value is returned exactly as stored, including null. Callers must not expect the
			// Required() behaviour of the collection properties here.
			get => number;
		    private set => number = value;
		}

		/// <summary>
		/// Property State
		/// </summary>
		[Order(166)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public string State
		{
			// Like Number, State bypasses Required(), so a room built with a null state reports
			// null.
			get => state;
		    private set => state = value;
		}

		/// <summary>
		/// Property Title
		/// </summary>
		[Order(176)]
		[Iri("http://purl.org/dc/terms/title")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public System.Collections.Generic.IReadOnlyCollection<ILanguageTaggedString> Title
		{
			get => title.Required();
		    private set => title = value;
		}

		#region Code Generated Default Overriden Properties

		/// <summary>
		/// Property containsEquipment
		/// </summary>
		[Order(186)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
		public System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IImmutableEquipment> ContainsEquipment
		{
			// The public property exposes the immutable element type. The explicit ILocation
			// member just below returns the same collection object under the wider type.
			get => containsEquipment.Required();
		    private set => containsEquipment = value;
		}
		/// <summary>
		/// This returns the same collection instance without copying it. That works because
		/// IReadOnlyCollection&lt;T&gt; is covariant in T, so a collection of IImmutableEquipment
		/// can be handed out as a collection of IEquipment.
		/// </summary>
		System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IEquipment> ILocation.ContainsEquipment 
		{ 
			// The value goes through the public property, so Required() runs for reads made
			// through the interface as well.
			get => this.ContainsEquipment; 
		}

		/// <summary>
		/// Property hasAddress
		/// </summary>
		[Order(198)]
		[Iri("http://www.w3.org/2006/vcard/ns#hasAddress")]
		public System.Collections.Generic.IReadOnlyCollection<Vcard.Ns.IImmutableAddress> HasAddress
		{
			get => hasAddress.Required();
		    private set => hasAddress = value;
		}
		System.Collections.Generic.IReadOnlyCollection<Vcard.Ns.IAddress> ILocation.HasAddress 
		{ 
			get => this.HasAddress; 
		}

		/// <summary>
		/// Property hasAdjacentLocation
		/// </summary>
		[Order(210)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
		public System.Collections.Generic.IReadOnlyCollection<IImmutableLocation> HasAdjacentLocation
		{
			// HasAdjacentLocation and HasLocation share the element type IImmutableLocation. They
			// are still separate fields and separate RDF predicates.
			get => hasAdjacentLocation.Required();
		    private set => hasAdjacentLocation = value;
		}
		System.Collections.Generic.IReadOnlyCollection<ILocation> ILocation.HasAdjacentLocation 
		{ 
			get => this.HasAdjacentLocation; 
		}

		/// <summary>
		/// Property hasApplicationFunction
		/// </summary>
		[Order(222)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
		public System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IImmutableApplicationFunction> HasApplicationFunction
		{
			get => hasApplicationFunction.Required();
		    private set => hasApplicationFunction = value;
		}
		System.Collections.Generic.IReadOnlyCollection<En5009062.Core.IApplicationFunction> ILocation.HasApplicationFunction 
		{ 
			get => this.HasApplicationFunction; 
		}

		/// <summary>
		/// Property hasBuilding
		/// </summary>
		[Order(234)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
		public System.Collections.Generic.IReadOnlyCollection<IImmutableBuilding> HasBuilding
		{
			get => hasBuilding.Required();
		    private set => hasBuilding = value;
		}
		System.Collections.Generic.IReadOnlyCollection<IBuilding> ILocation.HasBuilding 
		{ 
			get => this.HasBuilding; 
		}

		/// <summary>
		/// Property hasFloor
		/// </summary>
		[Order(246)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
		public System.Collections.Generic.IReadOnlyCollection<IImmutableFloor> HasFloor
		{
			get => hasFloor.Required();
		    private set => hasFloor = value;
		}
		System.Collections.Generic.IReadOnlyCollection<IFloor> ILocation.HasFloor 
		{ 
			get => this.HasFloor; 
		}

		/// <summary>
		/// Property hasLocation
		/// </summary>
		[Order(258)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
		public System.Collections.Generic.IReadOnlyCollection<IImmutableLocation> HasLocation
		{
			get => hasLocation.Required();
		    private set => hasLocation = value;
		}
		System.Collections.Generic.IReadOnlyCollection<ILocation> ILocation.HasLocation 
		{ 
			get => this.HasLocation; 
		}

		/// <summary>
		/// Property hasLocationUsage
		/// </summary>
		[Order(270)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
		public System.Collections.Generic.IReadOnlyCollection<En5009062.Tag.IImmutableLocationUsage> HasLocationUsage
		{
			get => hasLocationUsage.Required();
		    private set => hasLocationUsage = value;
		}
		System.Collections.Generic.IReadOnlyCollection<En5009062.Tag.ILocationUsage> ILocation.HasLocationUsage 
		{ 
			get => this.HasLocationUsage; 
		}

		/// <summary>
		/// Property hasOutside
		/// </summary>
		[Order(282)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
		public System.Collections.Generic.IReadOnlyCollection<IImmutableOutside> HasOutside
		{
			get => hasOutside.Required();
		    private set => hasOutside = value;
		}
		System.Collections.Generic.IReadOnlyCollection<IOutside> ILocation.HasOutside 
		{ 
			get => this.HasOutside; 
		}

		/// <summary>
		/// Property hasRoom
		/// </summary>
		[Order(294)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
		public System.Collections.Generic.IReadOnlyCollection<IImmutableRoom> HasRoom
		{
			// A room can list other rooms here. The copy methods copy these through the same scope
			// as the outer room.
			get => hasRoom.Required();
		    private set => hasRoom = value;
		}
		System.Collections.Generic.IReadOnlyCollection<IRoom> ILocation.HasRoom 
		{ 
			get => this.HasRoom; 
		}

		/// <summary>
		/// Property hasRoomSegment
		/// </summary>
		[Order(306)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoomSegment")]
		public System.Collections.Generic.IReadOnlyCollection<IImmutableRoomSegment> HasRoomSegment
		{
			get => hasRoomSegment.Required();
		    private set => hasRoomSegment = value;
		}
		System.Collections.Generic.IReadOnlyCollection<IRoomSegment> ILocation.HasRoomSegment 
		{ 
			get => this.HasRoomSegment; 
		}

		/// <summary>
		/// Property hasSiteSegment
		/// </summary>
		[Order(318)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
		public System.Collections.Generic.IReadOnlyCollection<IImmutableSiteSegment> HasSiteSegment
		{
			get => hasSiteSegment.Required();
		    private set => hasSiteSegment = value;
		}
		System.Collections.Generic.IReadOnlyCollection<ISiteSegment> ILocation.HasSiteSegment 
		{ 
			get => this.HasSiteSegment; 
		}

		/// <summary>
		/// Property hasSpace
		/// </summary>
		[Order(330)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
		public System.Collections.Generic.IReadOnlyCollection<IImmutableSpace> HasSpace
		{
			get => hasSpace.Required();
		    private set => hasSpace = value;
		}
		System.Collections.Generic.IReadOnlyCollection<ISpace> ILocation.HasSpace 
		{ 
			get => this.HasSpace; 
		}



		#endregion 

		#endregion Properties


		/// <summary>
		/// Builds a new immutable room whose collections are new lists. Related entities are passed
		/// one by one to the scope's CopyOrReturnExistingCopy together with their own
		/// immutable-copy method.
		/// </summary>
		public IImmutableRoom CopyToIImmutableRoom()
		{
			var copyFrom = this;
			// The private parameterless constructor leaves every field null. The result is filled
			// only by the private-setter assignments at the end of this method.
			var resultCopy = new ImmutableRoom();
			// The scope is disposed when this using block ends. All the work that depends on it,
			// including the ToList calls that force the lazy Select lambdas, happens before the
			// return inside the block.
			using (var scope = CopyToEntityScope.GetOrCreateScope())
			{
			    // The source and the still-empty result are registered before any related entity
			    // goes through the same scope. If this line were moved after the Select calls, the
			    // pair would not be registered while those nested copies run.
			    scope.RegisterCopy(copyFrom, resultCopy);

			    // ToList copies the element references into a fresh list, which the
			    // ReadOnlyCollection then wraps. The result never shares a list with the source,
			    // but the tuples' INode values are the same objects.
			    var copyAdditionalProperties = new ReadOnlyCollection<(string, INode)>(copyFrom._additionalProperties.ToList());
			    // .NET strings are immutable, so the IRI, number and state strings can be shared
			    // between source and copy.
			    var copyIri = copyFrom._iri;
			    // Only the lists are new for Comment, Description and Title. The strings and
			    // ILanguageTaggedString items inside them are the same references as in the
			    // source.
			    var copyComment = new ReadOnlyCollection<string>(copyFrom.Comment.ToList());
			    var copyDescription = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Description.ToList());
			    var copyNumber = copyFrom.Number;
			    var copyState = copyFrom.State;
			    var copyTitle = new ReadOnlyCollection<ILanguageTaggedString>(copyFrom.Title.ToList());
			    // For each equipment item, the item and a delegate bound to its own
			    // CopyToIImmutableEquipment are handed to the scope. Forming the method group does
			    // not call it; the scope decides whether to call it or to return a copy it already
			    // holds. The ToList is needed because Select is lazy: without it, the lambdas
			    // would run only when the collection is enumerated, after the using block has
			    // disposed the scope.
			    var copyContainsEquipment = new ReadOnlyCollection<En5009062.Core.IImmutableEquipment>(copyFrom.ContainsEquipment.Select(propertyToCopy => scope.CopyOrReturnExistingCopy<En5009062.Core.IImmutableEquipment, En5009062.Core.IImmutableEquipment>(
                        propertyToCopy, 
						propertyToCopy.CopyToIImmutableEquipment)).ToList());
			    var copyHasAddress = new ReadOnlyCollection<Vcard.Ns.IImmutableAddress>(copyFrom.HasAddress.Select(propertyToCopy => scope.CopyOrReturnExistingCopy<Vcard.Ns.IImmutableAddress, Vcard.Ns.IImmutableAddress>(
                        propertyToCopy, 
						propertyToCopy.CopyToIImmutableAddress)).ToList());
			    // A location that appears in both HasAdjacentLocation and HasLocation is passed to
			    // the same scope twice, under the same type arguments, once from each Select.
			    var copyHasAdjacentLocation = new ReadOnlyCollection<IImmutableLocation>(copyFrom.HasAdjacentLocation.Select(propertyToCopy => scope.CopyOrReturnExistingCopy<IImmutableLocation, IImmutableLocation>(
                        propertyToCopy, 
						propertyToCopy.CopyToIImmutableLocation)).ToList());
			    var copyHasApplicationFunction = new ReadOnlyCollection<En5009062.Core.IImmutableApplicationFunction>(copyFrom.HasApplicationFunction.Select(propertyToCopy => scope.CopyOrReturnExistingCopy<En5009062.Core.IImmutableApplicationFunction, En5009062.Core.IImmutableApplicationFunction>(
                        propertyToCopy, 
						propertyToCopy.CopyToIImmutableApplicationFunction)).ToList());
			    var copyHasBuilding = new ReadOnlyCollection<IImmutableBuilding>(copyFrom.HasBuilding.Select(propertyToCopy => scope.CopyOrReturnExistingCopy<IImmutableBuilding, IImmutableBuilding>(
                        propertyToCopy, 
						propertyToCopy.CopyToIImmutableBuilding)).ToList());
			    var copyHasFloor = new ReadOnlyCollection<IImmutableFloor>(copyFrom.HasFloor.Select(propertyToCopy => scope.CopyOrReturnExistingCopy<IImmutableFloor, IImmutableFloor>(
                        propertyToCopy, 
						propertyToCopy.CopyToIImmutableFloor)).ToList());
			    var copyHasLocation = new ReadOnlyCollection<IImmutableLocation>(copyFrom.HasLocation.Select(propertyToCopy => scope.CopyOrReturnExistingCopy<IImmutableLocation, IImmutableLocation>(
                        propertyToCopy, 
						propertyToCopy.CopyToIImmutableLocation)).ToList());
			    var copyHasLocationUsage = new ReadOnlyCollection<En5009062.Tag.IImmutableLocationUsage>(copyFrom.HasLocationUsage.Select(propertyToCopy => scope.CopyOrReturnExistingCopy<En5009062.Tag.IImmutableLocationUsage, En5009062.Tag.IImmutableLocationUsage>(
                        propertyToCopy, 
						propertyToCopy.CopyToIImmutableLocationUsage)).ToList());
			    var copyHasOutside = new ReadOnlyCollection<IImmutableOutside>(copyFrom.HasOutside.Select(propertyToCopy => scope.CopyOrReturnExistingCopy<IImmutableOutside, IImmutableOutside>(
                        propertyToCopy, 
						propertyToCopy.CopyToIImmutableOutside)).ToList());
			    // For each nested room, the delegate is that room's own CopyToIImmutableRoom. That
			    // method in turn calls GetOrCreateScope while this outer scope is still open.
			    var copyHasRoom = new ReadOnlyCollection<IImmutableRoom>(copyFrom.HasRoom.Select(propertyToCopy => scope.CopyOrReturnExistingCopy<IImmutableRoom, IImmutableRoom>(
                        propertyToCopy, 
						propertyToCopy.CopyToIImmutableRoom)).ToList());
			    var copyHasRoomSegment = new ReadOnlyCollection<IImmutableRoomSegment>(copyFrom.HasRoomSegment.Select(propertyToCopy => scope.CopyOrReturnExistingCopy<IImmutableRoomSegment, IImmutableRoomSegment>(
                        propertyToCopy, 
						propertyToCopy.CopyToIImmutableRoomSegment)).ToList());
			    var copyHasSiteSegment = new ReadOnlyCollection<IImmutableSiteSegment>(copyFrom.HasSiteSegment.Select(propertyToCopy => scope.CopyOrReturnExistingCopy<IImmutableSiteSegment, IImmutableSiteSegment>(
                        propertyToCopy, 
						propertyToCopy.CopyToIImmutableSiteSegment)).ToList());
			    var copyHasSpace = new ReadOnlyCollection<IImmutableSpace>(copyFrom.HasSpace.Select(propertyToCopy => scope.CopyOrReturnExistingCopy<IImmutableSpace, IImmutableSpace>(
                        propertyToCopy, 
						propertyToCopy.CopyToIImmutableSpace)).ToList());
				// Every field of resultCopy is still null until these assignments. The object
				// registered at the start is therefore empty for the whole time the related
				// entities are being copied.
				resultCopy._additionalProperties = copyAdditionalProperties;
				resultCopy._iri = copyIri;
				resultCopy.Comment = copyComment;
				resultCopy.Description = copyDescription;
				resultCopy.Number = copyNumber;
				resultCopy.State = copyState;
				resultCopy.Title = copyTitle;
				resultCopy.ContainsEquipment = copyContainsEquipment;
				resultCopy.HasAddress = copyHasAddress;
				resultCopy.HasAdjacentLocation = copyHasAdjacentLocation;
				resultCopy.HasApplicationFunction = copyHasApplicationFunction;
				resultCopy.HasBuilding = copyHasBuilding;
				resultCopy.HasFloor = copyHasFloor;
				resultCopy.HasLocation = copyHasLocation;
				resultCopy.HasLocationUsage = copyHasLocationUsage;
				resultCopy.HasOutside = copyHasOutside;
				resultCopy.HasRoom = copyHasRoom;
				resultCopy.HasRoomSegment = copyHasRoomSegment;
				resultCopy.HasSiteSegment = copyHasSiteSegment;
				resultCopy.HasSpace = copyHasSpace;

				// Returning from inside the using block still disposes the scope before control
				// reaches the caller.
				return resultCopy;
			}
		}

		/// <summary>
		/// The mutable copy is built by the static method on MutableRoom, with this instance passed
		/// as the source. This class has no logic of its own for that direction.
		/// </summary>
		public IMutableRoom CopyToIMutableRoom()
		{
			return MutableRoom.CopyFromIImmutableRoom(this);
		}

		/// <summary>
		/// Even when the copy is requested through the IImmutableSpace interface, the object
		/// returned is a full ImmutableRoom. The room-only properties are kept instead of being cut
		/// down to a plain space.
		/// </summary>
		IImmutableSpace IImmutableSpace.CopyToIImmutableSpace()
		{
			return CopyToIImmutableRoom();
		}

		/// <summary>
		/// This returns the IMutableRoom from CopyToIMutableRoom, typed as the wider IMutableSpace
		/// the interface expects.
		/// </summary>
		IMutableSpace IImmutableSpace.CopyToIMutableSpace()
		{
			return CopyToIMutableRoom();
		}

		/// <summary>
		/// This IImmutableLocation is the one in this file's own namespace. The one from
		/// En5009062.Core, handled below, is a separate interface and needs its own explicit
		/// implementation.
		/// </summary>
		IImmutableLocation IImmutableLocation.CopyToIImmutableLocation()
		{
			return CopyToIImmutableRoom();
		}

		IMutableLocation IImmutableLocation.CopyToIMutableLocation()
		{
			return CopyToIMutableRoom();
		}

		/// <summary>
		/// Both location interfaces, Loc and Core, declare a method with the same name and end up
		/// at the same room copy. Callers get the same kind of result whichever interface they
		/// hold.
		/// </summary>
		En5009062.Core.IImmutableLocation En5009062.Core.IImmutableLocation.CopyToIImmutableLocation()
		{
			return CopyToIImmutableRoom();
		}

		En5009062.Core.IMutableLocation En5009062.Core.IImmutableLocation.CopyToIMutableLocation()
		{
			return CopyToIMutableRoom();
		}

		/// <summary>
		/// En5009062.Core.IImmutableThing and the Owl IImmutableThing further down both ask for
		/// CopyToIImmutableThing. Each one is implemented explicitly so that the two do not clash.
		/// </summary>
		En5009062.Core.IImmutableThing En5009062.Core.IImmutableThing.CopyToIImmutableThing()
		{
			return CopyToIImmutableRoom();
		}

		En5009062.Core.IMutableThing En5009062.Core.IImmutableThing.CopyToIMutableThing()
		{
			return CopyToIMutableRoom();
		}

		/// <summary>
		/// The Owl-level thing copy also returns a room. No base-level copy with fewer properties
		/// is ever produced.
		/// </summary>
		Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
		{
			return CopyToIImmutableRoom();
		}

		Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
		{
			return CopyToIMutableRoom();
		}

		/// <summary>
		/// Generic entity-level copy requests reach the same room copy. Any code working only with
		/// ICodeGeneratedImmutableEntity gets a complete room.
		/// </summary>
		ICodeGeneratedImmutableEntity ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
		{
			return CopyToIImmutableRoom();
		}

		/// <summary>
		/// The mutable counterpart for the generic entity interface goes through
		/// MutableRoom.CopyFromIImmutableRoom by way of CopyToIMutableRoom.
		/// </summary>
		ICodeGeneratedMutableEntity ICodeGeneratedImmutableEntity.CopyToMutableEntity()
		{
			return CopyToIMutableRoom();
		}

		/// <summary>
		/// Builds an immutable snapshot of a mutable room. The scalar and literal collections are
		/// copied into new lists. Each related entity is converted according to whether it is
		/// itself mutable or immutable, and all entities go through a shared CopyToEntityScope.
		/// </summary>
		internal static IImmutableRoom CopyFromIMutableRoom(IMutableRoom copyFrom)
		{
			// As in CopyToIImmutableRoom, the result starts empty, with every field null, and its
			// properties are only set at the end.
			var resultCopy = new ImmutableRoom();
			using (var scope = CopyToEntityScope.GetOrCreateScope())
			{
			    // The key registered here is the mutable source, not an immutable instance. A
			    // related entity that leads back to this same mutable room is passed to the scope
			    // as that mutable object.
			    scope.RegisterCopy(copyFrom, resultCopy);

			    // new List<T>(collection) copies the current elements. Items added to or removed
			    // from the mutable room's collection after this call do not show up in the result.
			    // The INode objects inside the tuples are still shared.
			    var copyAdditionalProperties = new ReadOnlyCollection<(string, INode)>(new List<(string, INode)>(copyFrom._additionalProperties));
			    // Number, State and _iri are read straight from the mutable source at this moment.
			    // Later changes to the source do not affect the copy, because strings are
			    // immutable.
			    var copyIri = copyFrom._iri;
			    var copyComment = new ReadOnlyCollection<string>(new List<string>(copyFrom.Comment));
			    var copyDescription = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Description));
			    var copyNumber = copyFrom.Number;
			    var copyState = copyFrom.State;
			    var copyTitle = new ReadOnlyCollection<ILanguageTaggedString>(new List<ILanguageTaggedString>(copyFrom.Title));
			    // The source collection's elements are typed at the shared IEquipment level. Each
			    // element may be mutable or immutable, so the lambda picks the conversion route
			    // one element at a time.
			    var copyContainsEquipment = new ReadOnlyCollection<En5009062.Core.IImmutableEquipment>(copyFrom.ContainsEquipment.Select(propertyToCopy =>
						{ 
							// The as cast yields null for any element that does not implement
							// IMutableEquipment, which sends it to the immutable branch.
							var propertyAsMutable = propertyToCopy as En5009062.Core.IMutableEquipment;
							if (propertyAsMutable is null)
							{
								// An element that is not mutable is cast to IImmutableEquipment.
								// If it is neither mutable nor immutable, that cast is null too
								// and is handed to InvalidOperationWhenNull before the method
								// group is formed. Both branches use IEquipment as the first type
								// argument and the element itself as the key, so either route
								// reaches the scope with the same object.
								return scope.CopyOrReturnExistingCopy<En5009062.Core.IEquipment, En5009062.Core.IImmutableEquipment>(
                                    propertyToCopy,
                                    (propertyToCopy as En5009062.Core.IImmutableEquipment).InvalidOperationWhenNull().CopyToIImmutableEquipment);
							}
                            // A mutable element converts itself through its own
                            // CopyToIImmutableEquipment. For example, with a list holding one
                            // mutable item and one immutable item, the first uses this line and
                            // the second uses the branch above.
                            return scope.CopyOrReturnExistingCopy<En5009062.Core.IEquipment, En5009062.Core.IImmutableEquipment>(
                                 propertyToCopy,
                                 propertyAsMutable.CopyToIImmutableEquipment);
						}).ToList());
			    // Addresses follow the same split as equipment, keyed in the scope by the shared
			    // IAddress type.
			    var copyHasAddress = new ReadOnlyCollection<Vcard.Ns.IImmutableAddress>(copyFrom.HasAddress.Select(propertyToCopy =>
						{ 
							var propertyAsMutable = propertyToCopy as Vcard.Ns.IMutableAddress;
							if (propertyAsMutable is null)
							{
								return scope.CopyOrReturnExistingCopy<Vcard.Ns.IAddress, Vcard.Ns.IImmutableAddress>(
                                    propertyToCopy,
                                    (propertyToCopy as Vcard.Ns.IImmutableAddress).InvalidOperationWhenNull().CopyToIImmutableAddress);
							}
                            return scope.CopyOrReturnExistingCopy<Vcard.Ns.IAddress, Vcard.Ns.IImmutableAddress>(
                                 propertyToCopy,
                                 propertyAsMutable.CopyToIImmutableAddress);
						}).ToList());
			    // Adjacent locations are keyed by ILocation. A location also listed in HasLocation
			    // is handed to the same scope again from the lambda further down.
			    var copyHasAdjacentLocation = new ReadOnlyCollection<IImmutableLocation>(copyFrom.HasAdjacentLocation.Select(propertyToCopy =>
						{ 
							var propertyAsMutable = propertyToCopy as IMutableLocation;
							if (propertyAsMutable is null)
							{
								return scope.CopyOrReturnExistingCopy<ILocation, IImmutableLocation>(
                                    propertyToCopy,
                                    (propertyToCopy as IImmutableLocation).InvalidOperationWhenNull().CopyToIImmutableLocation);
							}
                            return scope.CopyOrReturnExistingCopy<ILocation, IImmutableLocation>(
                                 propertyToCopy,
                                 propertyAsMutable.CopyToIImmutableLocation);
						}).ToList());
			    var copyHasApplicationFunction = new ReadOnlyCollection<En5009062.Core.IImmutableApplicationFunction>(copyFrom.HasApplicationFunction.Select(propertyToCopy =>
						{ 
							var propertyAsMutable = propertyToCopy as En5009062.Core.IMutableApplicationFunction;
							if (propertyAsMutable is null)
							{
								return scope.CopyOrReturnExistingCopy<En5009062.Core.IApplicationFunction, En5009062.Core.IImmutableApplicationFunction>(
                                    propertyToCopy,
                                    (propertyToCopy as En5009062.Core.IImmutableApplicationFunction).InvalidOperationWhenNull().CopyToIImmutableApplicationFunction);
							}
                            return scope.CopyOrReturnExistingCopy<En5009062.Core.IApplicationFunction, En5009062.Core.IImmutableApplicationFunction>(
                                 propertyToCopy,
                                 propertyAsMutable.CopyToIImmutableApplicationFunction);
						}).ToList());
			    // Buildings are checked for IMutableBuilding first. Anything else must cast to
			    // IImmutableBuilding, or it reaches InvalidOperationWhenNull as null.
			    var copyHasBuilding = new ReadOnlyCollection<IImmutableBuilding>(copyFrom.HasBuilding.Select(propertyToCopy =>
						{ 
							var propertyAsMutable = propertyToCopy as IMutableBuilding;
							if (propertyAsMutable is null)
							{
								return scope.CopyOrReturnExistingCopy<IBuilding, IImmutableBuilding>(
                                    propertyToCopy,
                                    (propertyToCopy as IImmutableBuilding).InvalidOperationWhenNull().CopyToIImmutableBuilding);
							}
                            return scope.CopyOrReturnExistingCopy<IBuilding, IImmutableBuilding>(
                                 propertyToCopy,
                                 propertyAsMutable.CopyToIImmutableBuilding);
						}).ToList());
			    var copyHasFloor = new ReadOnlyCollection<IImmutableFloor>(copyFrom.HasFloor.Select(propertyToCopy =>
						{ 
							var propertyAsMutable = propertyToCopy as IMutableFloor;
							if (propertyAsMutable is null)
							{
								return scope.CopyOrReturnExistingCopy<IFloor, IImmutableFloor>(
                                    propertyToCopy,
                                    (propertyToCopy as IImmutableFloor).InvalidOperationWhenNull().CopyToIImmutableFloor);
							}
                            return scope.CopyOrReturnExistingCopy<IFloor, IImmutableFloor>(
                                 propertyToCopy,
                                 propertyAsMutable.CopyToIImmutableFloor);
						}).ToList());
			    // This uses the same ILocation key type as the adjacent-location copy above, so
			    // the two collections go through one scope with identical type arguments.
			    var copyHasLocation = new ReadOnlyCollection<IImmutableLocation>(copyFrom.HasLocation.Select(propertyToCopy =>
						{ 
							var propertyAsMutable = propertyToCopy as IMutableLocation;
							if (propertyAsMutable is null)
							{
								return scope.CopyOrReturnExistingCopy<ILocation, IImmutableLocation>(
                                    propertyToCopy,
                                    (propertyToCopy as IImmutableLocation).InvalidOperationWhenNull().CopyToIImmutableLocation);
							}
                            return scope.CopyOrReturnExistingCopy<ILocation, IImmutableLocation>(
                                 propertyToCopy,
                                 propertyAsMutable.CopyToIImmutableLocation);
						}).ToList());
			    var copyHasLocationUsage = new ReadOnlyCollection<En5009062.Tag.IImmutableLocationUsage>(copyFrom.HasLocationUsage.Select(propertyToCopy =>
						{ 
							var propertyAsMutable = propertyToCopy as En5009062.Tag.IMutableLocationUsage;
							if (propertyAsMutable is null)
							{
								return scope.CopyOrReturnExistingCopy<En5009062.Tag.ILocationUsage, En5009062.Tag.IImmutableLocationUsage>(
                                    propertyToCopy,
                                    (propertyToCopy as En5009062.Tag.IImmutableLocationUsage).InvalidOperationWhenNull().CopyToIImmutableLocationUsage);
							}
                            return scope.CopyOrReturnExistingCopy<En5009062.Tag.ILocationUsage, En5009062.Tag.IImmutableLocationUsage>(
                                 propertyToCopy,
                                 propertyAsMutable.CopyToIImmutableLocationUsage);
						}).ToList());
			    var copyHasOutside = new ReadOnlyCollection<IImmutableOutside>(copyFrom.HasOutside.Select(propertyToCopy =>
						{ 
							var propertyAsMutable = propertyToCopy as IMutableOutside;
							if (propertyAsMutable is null)
							{
								return scope.CopyOrReturnExistingCopy<IOutside, IImmutableOutside>(
                                    propertyToCopy,
                                    (propertyToCopy as IImmutableOutside).InvalidOperationWhenNull().CopyToIImmutableOutside);
							}
                            return scope.CopyOrReturnExistingCopy<IOutside, IImmutableOutside>(
                                 propertyToCopy,
                                 propertyAsMutable.CopyToIImmutableOutside);
						}).ToList());
			    // A nested mutable room reaches its own CopyToIImmutableRoom. A nested immutable
			    // room goes through ImmutableRoom.CopyToIImmutableRoom, inside the same outer
			    // scope.
			    var copyHasRoom = new ReadOnlyCollection<IImmutableRoom>(copyFrom.HasRoom.Select(propertyToCopy =>
						{ 
							var propertyAsMutable = propertyToCopy as IMutableRoom;
							if (propertyAsMutable is null)
							{
								return scope.CopyOrReturnExistingCopy<IRoom, IImmutableRoom>(
                                    propertyToCopy,
                                    (propertyToCopy as IImmutableRoom).InvalidOperationWhenNull().CopyToIImmutableRoom);
							}
                            return scope.CopyOrReturnExistingCopy<IRoom, IImmutableRoom>(
                                 propertyToCopy,
                                 propertyAsMutable.CopyToIImmutableRoom);
						}).ToList());
			    var copyHasRoomSegment = new ReadOnlyCollection<IImmutableRoomSegment>(copyFrom.HasRoomSegment.Select(propertyToCopy =>
						{ 
							var propertyAsMutable = propertyToCopy as IMutableRoomSegment;
							if (propertyAsMutable is null)
							{
								return scope.CopyOrReturnExistingCopy<IRoomSegment, IImmutableRoomSegment>(
                                    propertyToCopy,
                                    (propertyToCopy as IImmutableRoomSegment).InvalidOperationWhenNull().CopyToIImmutableRoomSegment);
							}
                            return scope.CopyOrReturnExistingCopy<IRoomSegment, IImmutableRoomSegment>(
                                 propertyToCopy,
                                 propertyAsMutable.CopyToIImmutableRoomSegment);
						}).ToList());
			    var copyHasSiteSegment = new ReadOnlyCollection<IImmutableSiteSegment>(copyFrom.HasSiteSegment.Select(propertyToCopy =>
						{ 
							var propertyAsMutable = propertyToCopy as IMutableSiteSegment;
							if (propertyAsMutable is null)
							{
								return scope.CopyOrReturnExistingCopy<ISiteSegment, IImmutableSiteSegment>(
                                    propertyToCopy,
                                    (propertyToCopy as IImmutableSiteSegment).InvalidOperationWhenNull().CopyToIImmutableSiteSegment);
							}
                            return scope.CopyOrReturnExistingCopy<ISiteSegment, IImmutableSiteSegment>(
                                 propertyToCopy,
                                 propertyAsMutable.CopyToIImmutableSiteSegment);
						}).ToList());
			    // HasSpace may hold a mix of mutable and immutable spaces. Each one is converted
			    // by its own CopyToIImmutableSpace, whose return type is IImmutableSpace, the type
			    // this collection stores.
			    var copyHasSpace = new ReadOnlyCollection<IImmutableSpace>(copyFrom.HasSpace.Select(propertyToCopy =>
						{ 
							var propertyAsMutable = propertyToCopy as IMutableSpace;
							if (propertyAsMutable is null)
							{
								return scope.CopyOrReturnExistingCopy<ISpace, IImmutableSpace>(
                                    propertyToCopy,
                                    (propertyToCopy as IImmutableSpace).InvalidOperationWhenNull().CopyToIImmutableSpace);
							}
                            return scope.CopyOrReturnExistingCopy<ISpace, IImmutableSpace>(
                                 propertyToCopy,
                                 propertyAsMutable.CopyToIImmutableSpace);
						}).ToList());
				// These assignments run only after every Select has been forced by ToList. The
				// private setters can be used here because resultCopy is an ImmutableRoom created
				// inside this class.
				resultCopy._additionalProperties = copyAdditionalProperties;
				resultCopy._iri = copyIri;
				resultCopy.Comment = copyComment;
				resultCopy.Description = copyDescription;
				resultCopy.Number = copyNumber;
				resultCopy.State = copyState;
				resultCopy.Title = copyTitle;
				resultCopy.ContainsEquipment = copyContainsEquipment;
				resultCopy.HasAddress = copyHasAddress;
				resultCopy.HasAdjacentLocation = copyHasAdjacentLocation;
				resultCopy.HasApplicationFunction = copyHasApplicationFunction;
				resultCopy.HasBuilding = copyHasBuilding;
				resultCopy.HasFloor = copyHasFloor;
				resultCopy.HasLocation = copyHasLocation;
				resultCopy.HasLocationUsage = copyHasLocationUsage;
				resultCopy.HasOutside = copyHasOutside;
				resultCopy.HasRoom = copyHasRoom;
				resultCopy.HasRoomSegment = copyHasRoomSegment;
				resultCopy.HasSiteSegment = copyHasSiteSegment;
				resultCopy.HasSpace = copyHasSpace;

				// The scope is disposed when this return leaves the using block. Every collection
				// has already been materialized by then, so no lambda runs after disposal.
				return resultCopy;
			}
		}
	}

	#endregion
}
#pragma warning restore 0618, 0612
