/*
 * Defines two RDF-mapped location types, site segments and spaces. Each is a property bag: its
 * class and members carry Iri attributes, and its literal members also carry LiteralType
 * attributes naming an XML Schema or RDFS datatype. Both constructors take every value by position
 * and store it unchanged, so collections passed in stay shared with the caller, and a null
 * argument leaves that property null. The two classes share most members and differ only in their
 * containment links. A site segment points to buildings and further site segments, while a space
 * points to floors, rooms and further spaces.
 */
using System.Collections.Generic;
using Vcard.Ns;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using VDS.RDF;
using IOld = En5009062.Common;

namespace En5009062.Loc
{
	/// <summary>
	/// Also implements ILocation, the element type of HasLocation and HasAdjacentLocation, so a
	/// site segment can be listed in another location's links.
	/// </summary>
	[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/loc#SiteSegment")]
	public class SiteSegment : UniqueKimInstance, ISiteSegment, ILocation
	{

		/// <summary>
		/// Assigns each argument to its property without validation or copying, in the same order
		/// as the declarations below. Example: passing one list as hasLocation to two segments
		/// makes later additions to that list visible through both.
		/// </summary>
		public SiteSegment (ICollection<(string, INode)> _additionalproperties, string _iri, ICollection<string> comment, ICollection<string> description, string number, string state, ICollection<string> title, ICollection<En5009062.Core.IEquipment> containsEquipment, ICollection<Vcard.Ns.IAddress> hasAddress, ICollection<ILocation> hasAdjacentLocation, ICollection<En5009062.Core.IApplicationFunction> hasApplicationFunction, ICollection<IBuilding> hasBuilding, ICollection<ILocation> hasLocation, ICollection<En5009062.Tag.ILocationUsage> hasLocationUsage, ICollection<IOutside> hasOutside, ICollection<ISiteSegment> hasSiteSegment) {
			this._additionalProperties = _additionalproperties;
			this._iri = _iri;
			this.Comment = comment;
			this.Description = description;
			this.Number = number;
			this.State = state;
			this.Title = title;
			this.ContainsEquipment = containsEquipment;
			this.HasAddress = hasAddress;
			this.HasAdjacentLocation = hasAdjacentLocation;
			this.HasApplicationFunction = hasApplicationFunction;
			this.HasBuilding = hasBuilding;
			this.HasLocation = hasLocation;
			this.HasLocationUsage = hasLocationUsage;
			this.HasOutside = hasOutside;
			this.HasSiteSegment = hasSiteSegment;
		}

		/// <summary>
		/// Order values rise with each declaration (83, 94, 105, ...), so a property inserted
		/// between two others needs a value between theirs to keep the sequence increasing.
		/// </summary>
		[Order(83)]
		[Iri(@"http://iot.cyteza.org/_additionalProperties")]
		public ICollection<(string, INode)> _additionalProperties { get; set; }

		[Order(94)]
		[Iri(@"http://iot.cyteza.org/_iri")]
		public string _iri { get; set; }

		/// <summary>
		/// Comment is typed xsd:string, while Description and Title use rdfs:Literal; all three are
		/// collections, so an instance may hold several values of each.
		/// </summary>
		[Order(105)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#string")]
		public ICollection<string> Comment { get; set; }

		[Order(114)]
		[Iri(@"http://purl.org/dc/terms/description")]
		[LiteralType(@"http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Description { get; set; }

		/// <summary>
		/// Number and State are single strings rather than collections, so each instance holds at
		/// most one value of each.
		/// </summary>
		[Order(123)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#number")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#string")]
		public string Number { get; set; }

		[Order(132)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#state")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#string")]
		public string State { get; set; }

		[Order(141)]
		[Iri(@"http://purl.org/dc/terms/title")]
		[LiteralType(@"http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Title { get; set; }

		/// <summary>
		/// From here on the members link to other instances and carry no LiteralType; only
		/// HasAddress (vCard) and HasLocationUsage (tag) use IRIs outside the loc namespace.
		/// </summary>
		[Order(150)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
		public ICollection<En5009062.Core.IEquipment> ContainsEquipment { get; set; }

		[Order(158)]
		[Iri(@"http://www.w3.org/2006/vcard/ns#hasAddress")]
		public ICollection<Vcard.Ns.IAddress> HasAddress { get; set; }

		[Order(166)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
		public ICollection<ILocation> HasAdjacentLocation { get; set; }

		[Order(174)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
		public ICollection<En5009062.Core.IApplicationFunction> HasApplicationFunction { get; set; }

		/// <summary>
		/// HasBuilding and HasSiteSegment are the only members that differ from Space, which has
		/// HasFloor, HasRoom and HasSpace in their place.
		/// </summary>
		[Order(182)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/loc#hasBuilding")]
		public ICollection<IBuilding> HasBuilding { get; set; }

		[Order(190)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
		public ICollection<ILocation> HasLocation { get; set; }

		[Order(198)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
		public ICollection<En5009062.Tag.ILocationUsage> HasLocationUsage { get; set; }

		[Order(206)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
		public ICollection<IOutside> HasOutside { get; set; }

		[Order(214)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/loc#hasSiteSegment")]
		public ICollection<ISiteSegment> HasSiteSegment { get; set; }
	} 

	/// <summary>
	/// Same shape as SiteSegment, with each shared member's Order value three higher (86 against
	/// 83, 97 against 94, up to 209 against 206).
	/// </summary>
	[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/loc#Space")]
	public class Space : UniqueKimInstance, ISpace, ILocation
	{

		/// <summary>
		/// Stores arguments as SiteSegment's constructor does, but hasFloor takes the position of
		/// hasBuilding, and hasRoom plus hasSpace replace hasSiteSegment at the end, so argument
		/// lists cannot be reused between the two.
		/// </summary>
		public Space (ICollection<(string, INode)> _additionalproperties, string _iri, ICollection<string> comment, ICollection<string> description, string number, string state, ICollection<string> title, ICollection<En5009062.Core.IEquipment> containsEquipment, ICollection<Vcard.Ns.IAddress> hasAddress, ICollection<ILocation> hasAdjacentLocation, ICollection<En5009062.Core.IApplicationFunction> hasApplicationFunction, ICollection<IFloor> hasFloor, ICollection<ILocation> hasLocation, ICollection<En5009062.Tag.ILocationUsage> hasLocationUsage, ICollection<IOutside> hasOutside, ICollection<IRoom> hasRoom, ICollection<ISpace> hasSpace) {
			this._additionalProperties = _additionalproperties;
			this._iri = _iri;
			this.Comment = comment;
			this.Description = description;
			this.Number = number;
			this.State = state;
			this.Title = title;
			this.ContainsEquipment = containsEquipment;
			this.HasAddress = hasAddress;
			this.HasAdjacentLocation = hasAdjacentLocation;
			this.HasApplicationFunction = hasApplicationFunction;
			this.HasFloor = hasFloor;
			this.HasLocation = hasLocation;
			this.HasLocationUsage = hasLocationUsage;
			this.HasOutside = hasOutside;
			this.HasRoom = hasRoom;
			this.HasSpace = hasSpace;
		}

		[Order(86)]
		[Iri(@"http://iot.cyteza.org/_additionalProperties")]
		public ICollection<(string, INode)> _additionalProperties { get; set; }

		[Order(97)]
		[Iri(@"http://iot.cyteza.org/_iri")]
		public string _iri { get; set; }

		[Order(108)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#string")]
		public ICollection<string> Comment { get; set; }

		[Order(117)]
		[Iri(@"http://purl.org/dc/terms/description")]
		[LiteralType(@"http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Description { get; set; }

		[Order(126)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#number")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#string")]
		public string Number { get; set; }

		[Order(135)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#state")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#string")]
		public string State { get; set; }

		[Order(144)]
		[Iri(@"http://purl.org/dc/terms/title")]
		[LiteralType(@"http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Title { get; set; }

		[Order(153)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/loc#containsEquipment")]
		public ICollection<En5009062.Core.IEquipment> ContainsEquipment { get; set; }

		[Order(161)]
		[Iri(@"http://www.w3.org/2006/vcard/ns#hasAddress")]
		public ICollection<Vcard.Ns.IAddress> HasAddress { get; set; }

		[Order(169)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/loc#hasAdjacentLocation")]
		public ICollection<ILocation> HasAdjacentLocation { get; set; }

		[Order(177)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/loc#hasApplicationFunction")]
		public ICollection<En5009062.Core.IApplicationFunction> HasApplicationFunction { get; set; }

		[Order(185)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/loc#hasFloor")]
		public ICollection<IFloor> HasFloor { get; set; }

		[Order(193)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/loc#hasLocation")]
		public ICollection<ILocation> HasLocation { get; set; }

		[Order(201)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocationUsage")]
		public ICollection<En5009062.Tag.ILocationUsage> HasLocationUsage { get; set; }

		[Order(209)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/loc#hasOutside")]
		public ICollection<IOutside> HasOutside { get; set; }

		/// <summary>
		/// HasRoom and HasSpace come last, so Space's Order sequence continues in steps of 8 to
		/// 225, one step beyond SiteSegment's 214.
		/// </summary>
		[Order(217)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/loc#hasRoom")]
		public ICollection<IRoom> HasRoom { get; set; }

		[Order(225)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/loc#hasSpace")]
		public ICollection<ISpace> HasSpace { get; set; }
	} 
}
