/*
 * Defines the data classes for the en50090-6-2 core vocabulary: event points, functional blocks,
 * functionalities, gateways, installations, locations and points. Each class derives from
 * UniqueKimInstance and implements its matching interface, and its IriAttribute names the ontology
 * class. Every property carries an IriAttribute for its term and an OrderAttribute, and literal
 * properties also carry a LiteralType with an XML Schema or RDFS datatype. Constructors only
 * assign their arguments to properties, with no validation, defaulting or copying. Links between
 * entities are interface-typed objects held in collections, so related objects are reached
 * directly rather than looked up by IRI string.
 */
using System;
using System.Collections.Generic;
using VDS.RDF;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
namespace En5009062.Core
{
	/// <summary>
	/// Has the same members and the same Order values (49 to 89) as Point below: two identity
	/// members and three text collections, with no links to other entities.
	/// </summary>
	[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#Eventpoint")]
	public class Eventpoint : UniqueKimInstance, IEventpoint
	{
		/// <summary>
		/// Each argument is stored as given. A null collection stays null and is not replaced by an
		/// empty one, so readers of Comment, Description or Title must allow for null. The caller's
		/// collection instances are kept by reference, so later changes to them show through this
		/// object.
		/// </summary>
		public Eventpoint(ICollection<(string, INode)> _additionalproperties, string _iri, ICollection<string> comment, ICollection<string>description, ICollection<string>title)
		{
			this._additionalProperties= _additionalproperties;
			this._iri = _iri;
			this.Comment = comment;
			this.Description = description;
			this.Title = title;
		}
		/// <summary>
		/// Each pair holds a string and a dotNetRDF INode, so values that fit none of the typed
		/// properties below can still be carried. In every class this member and _iri have the two
		/// lowest Order values.
		/// </summary>
		[OrderAttribute(49)]
		[IriAttribute("http://iot.cyteza.org/_additionalProperties")]
		public ICollection<(string, INode)> _additionalProperties
		{
			get;set;
		}
		/// <summary>
		/// Nothing in this class checks that the IRI is set, well formed or unique. It is only
		/// assigned, here and in the constructor.
		/// </summary>
		[OrderAttribute(60)]
		[IriAttribute("http://iot.cyteza.org/_iri")]
		public string _iri
		{
			get;set;
		}
		/// <summary>
		/// Uses the core vocabulary's own comment term with xsd:string, while Description and Title
		/// use Dublin Core terms typed as rdfs:Literal. They are separate properties and are never
		/// merged.
		/// </summary>
		[OrderAttribute(71)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public ICollection<string> Comment
		{
			get;set;
		}
		/// <summary>
		/// Order values rise through the class but are not contiguous: 49, 60 and 71 are 11 apart,
		/// then 80 and 89 are 9 apart. A new property needs a value placed between its neighbours.
		/// </summary>
		[OrderAttribute(80)]
		[IriAttribute("http://purl.org/dc/terms/description")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Description
		{
			get;set;
		}
		[OrderAttribute(89)]
		[IriAttribute("http://purl.org/dc/terms/title")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Title
		{
			get;set;
		}
	}
	/// <summary>
	/// Holds the same ontology terms as Functionality plus interfaceObjectType, and adds an
	/// unattributed Template property.
	/// </summary>
	[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#FunctionalBlock")]
	public class FunctionalBlock : UniqueKimInstance, IFunctionalBlock
	{
		/// <summary>
		/// The parameters follow the Order sequence: the identity members, then the literals in
		/// alphabetical order, then the relations in alphabetical order. Template is absent and is
		/// not set here.
		/// </summary>
		public FunctionalBlock(ICollection<(string, INode)> _additionalproperties, string _iri, ICollection<string> description, ulong interfaceObjectType, ICollection<string>title, ICollection<IAsset> containsAsset, ICollection<IPoint> hasPoint, ICollection<IApplicationFunction> isApplicableFunctionalityOf)
		{
			this._additionalProperties= _additionalproperties;
			this._iri = _iri;
			this.Description = description;
			this.InterfaceObjectType = interfaceObjectType;
			this.Title = title;
			this.ContainsAsset = containsAsset;
			this.HasPoint = hasPoint;
			this.IsApplicableFunctionalityOf = isApplicableFunctionalityOf;
		}
		[OrderAttribute(59)]
		[IriAttribute("http://iot.cyteza.org/_additionalProperties")]
		public ICollection<(string, INode)> _additionalProperties
		{
			get;set;
		}
		[OrderAttribute(70)]
		[IriAttribute("http://iot.cyteza.org/_iri")]
		public string _iri
		{
			get;set;
		}
		[OrderAttribute(81)]
		[IriAttribute("http://purl.org/dc/terms/description")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Description
		{
			get;set;
		}
		/// <summary>
		/// Because this is a value type, it is never null, unlike the collection properties. Every
		/// FunctionalBlock therefore carries some number, stored exactly as the constructor
		/// received it.
		/// </summary>
		[OrderAttribute(90)]
		[IriAttribute("http://schema.cyteza.org/2020/ontology/cyteza#interfaceObjectType")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#positiveInteger")]
		public ulong InterfaceObjectType
		{
			get;set;
		}
		[OrderAttribute(99)]
		[IriAttribute("http://purl.org/dc/terms/title")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Title
		{
			get;set;
		}
		/// <summary>
		/// Relation properties have no LiteralType and hold objects typed by interface. Linking a
		/// block to an asset means adding the IAsset object to this collection.
		/// </summary>
		[OrderAttribute(108)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
		public ICollection<IAsset> ContainsAsset
		{
			get;set;
		}
		/// <summary>
		/// Takes any IPoint, which Point below implements. Nothing here checks for duplicate or
		/// null entries.
		/// </summary>
		[OrderAttribute(116)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#hasPoint")]
		public ICollection<IPoint> HasPoint
		{
			get;set;
		}
		/// <summary>
		/// The inverse-sounding name is kept as the term reads. No matching collection is updated
		/// on the IApplicationFunction side when an entry is added here.
		/// </summary>
		[OrderAttribute(124)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#isApplicableFunctionalityOf")]
		public ICollection<IApplicationFunction> IsApplicableFunctionalityOf
		{
			get;set;
		}
		/// <summary>
		/// This is the only property in the file without an IriAttribute or an OrderAttribute. The
		/// constructor never assigns it, so it is null until a caller sets it.
		/// </summary>
		public IKimTemplate Template { get; set; }
	}
	/// <summary>
	/// Uses the same terms as FunctionalBlock except interfaceObjectType, with its own Order
	/// numbers (56 to 112). The value for one term therefore differs between the two classes, for
	/// example hasPoint is 104 here and 116 there.
	/// </summary>
	[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#Functionality")]
	public class Functionality : UniqueKimInstance, IFunctionality
	{
		public Functionality(ICollection<(string, INode)> _additionalproperties, string _iri, ICollection<string> description, ICollection<string>title, ICollection<IAsset> containsAsset, ICollection<IPoint> hasPoint, ICollection<IApplicationFunction> isApplicableFunctionalityOf)
		{
			this._additionalProperties= _additionalproperties;
			this._iri = _iri;
			this.Description = description;
			this.Title = title;
			this.ContainsAsset = containsAsset;
			this.HasPoint = hasPoint;
			this.IsApplicableFunctionalityOf = isApplicableFunctionalityOf;
		}
		[OrderAttribute(56)]
		[IriAttribute("http://iot.cyteza.org/_additionalProperties")]
		public ICollection<(string, INode)> _additionalProperties
		{
			get;set;
		}
		[OrderAttribute(67)]
		[IriAttribute("http://iot.cyteza.org/_iri")]
		public string _iri
		{
			get;set;
		}
		[OrderAttribute(78)]
		[IriAttribute("http://purl.org/dc/terms/description")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Description
		{
			get;set;
		}
		[OrderAttribute(87)]
		[IriAttribute("http://purl.org/dc/terms/title")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Title
		{
			get;set;
		}
		[OrderAttribute(96)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
		public ICollection<IAsset> ContainsAsset
		{
			get;set;
		}
		[OrderAttribute(104)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#hasPoint")]
		public ICollection<IPoint> HasPoint
		{
			get;set;
		}
		[OrderAttribute(112)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#isApplicableFunctionalityOf")]
		public ICollection<IApplicationFunction> IsApplicableFunctionalityOf
		{
			get;set;
		}
	}
	/// <summary>
	/// The widest class. It combines literal device data (trade, firmware, hardware, addresses,
	/// hints, timestamps, serial number, state) with links to authority, assets, channels, parts, a
	/// product, proxies, quality kinds, hosted programs, locations, proxied devices and supported
	/// functional blocks.
	/// </summary>
	[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#Gateway")]
	public class Gateway : UniqueKimInstance, IGateway
	{
		/// <summary>
		/// There are 25 parameters, assigned one to one. Firmware, hardware, individualAddress and
		/// installationHints are four adjacent strings, so swapping two of them compiles silently.
		/// Named arguments make the mapping visible at the call site.
		/// </summary>
		public Gateway(ICollection<(string, INode)> _additionalproperties, string _iri, string assignedTrade, ICollection<string> comment, ICollection<string> description, string firmware, string hardware, string individualAddress, string installationHints, DateTime? lastDownloaded, DateTime? lastModified, string serialNumber, string state, ICollection<string>title, ICollection<Owl.IThing> authority, ICollection<IAsset> containsAsset, ICollection<Ontology.Cyteza.IChannel> hasChannel, ICollection<IEquipment> hasPart, IProduct hasProduct, ICollection<IGateway> hasProxy, ICollection<En5009062.Tag.IQualityKind> hasQualityKind, ICollection<IApplicationProgram> hosts, ICollection<En5009062.Loc.ILocation> isEquipmentOf, ICollection<IDevice> isProxyFor, ICollection<IFunctionalBlock> supportsFunctionalBlock)
		{
			this._additionalProperties= _additionalproperties;
			this._iri = _iri;
			this.AssignedTrade = assignedTrade;
			this.Comment = comment;
			this.Description = description;
			this.Firmware = firmware;
			this.Hardware = hardware;
			this.IndividualAddress = individualAddress;
			this.InstallationHints = installationHints;
			this.LastDownloaded = lastDownloaded;
			this.LastModified = lastModified;
			this.SerialNumber = serialNumber;
			this.State = state;
			this.Title = title;
			this.Authority = authority;
			this.ContainsAsset = containsAsset;
			this.HasChannel = hasChannel;
			this.HasPart = hasPart;
			this.HasProduct = hasProduct;
			this.HasProxy = hasProxy;
			this.HasQualityKind = hasQualityKind;
			this.Hosts = hosts;
			this.IsEquipmentOf = isEquipmentOf;
			this.IsProxyFor = isProxyFor;
			this.SupportsFunctionalBlock = supportsFunctionalBlock;
		}
		/// <summary>
		/// Order values here run 111, 122, then 133 to 232 in steps of 9 for the literals, then 241
		/// to 321 in steps of 8 for the relations.
		/// </summary>
		[OrderAttribute(111)]
		[IriAttribute("http://iot.cyteza.org/_additionalProperties")]
		public ICollection<(string, INode)> _additionalProperties
		{
			get;set;
		}
		[OrderAttribute(122)]
		[IriAttribute("http://iot.cyteza.org/_iri")]
		public string _iri
		{
			get;set;
		}
		/// <summary>
		/// This property and the other single-valued strings hold at most one value each, unlike
		/// the Comment, Description and Title collections. Terms in this class come from the mac,
		/// cyteza, core, loc and Dublin Core vocabularies.
		/// </summary>
		[OrderAttribute(133)]
		[IriAttribute("http://schema.cyteza.org/2020/ontology/mac#assignedTrade")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public string AssignedTrade
		{
			get;set;
		}
		[OrderAttribute(142)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public ICollection<string> Comment
		{
			get;set;
		}
		[OrderAttribute(151)]
		[IriAttribute("http://purl.org/dc/terms/description")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Description
		{
			get;set;
		}
		[OrderAttribute(160)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#firmware")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public string Firmware
		{
			get;set;
		}
		[OrderAttribute(169)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#hardware")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public string Hardware
		{
			get;set;
		}
		[OrderAttribute(178)]
		[IriAttribute("http://schema.cyteza.org/2020/ontology/cyteza#individualAddress")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public string IndividualAddress
		{
			get;set;
		}
		[OrderAttribute(187)]
		[IriAttribute("http://schema.cyteza.org/2020/ontology/cyteza#installationHints")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public string InstallationHints
		{
			get;set;
		}
		/// <summary>
		/// Nullable, so a missing timestamp is null rather than DateTime.MinValue. The DateTime
		/// Kind is not fixed here, so whether a value is UTC or local is up to whoever sets it.
		/// </summary>
		[OrderAttribute(196)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#lastDownloaded")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#dateTime")]
		public DateTime? LastDownloaded
		{
			get;set;
		}
		[OrderAttribute(205)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#lastModified")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#dateTime")]
		public DateTime? LastModified
		{
			get;set;
		}
		[OrderAttribute(214)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#serialNumber")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public string SerialNumber
		{
			get;set;
		}
		[OrderAttribute(223)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public string State
		{
			get;set;
		}
		[OrderAttribute(232)]
		[IriAttribute("http://purl.org/dc/terms/title")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Title
		{
			get;set;
		}
		/// <summary>
		/// Uses the authority term from the W3C HTTP vocabulary, typed only as Owl.IThing, so any
		/// object implementing that interface is accepted.
		/// </summary>
		[OrderAttribute(241)]
		[IriAttribute("http://www.w3.org/2011/http#authority")]
		public ICollection<Owl.IThing> Authority
		{
			get;set;
		}
		[OrderAttribute(249)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
		public ICollection<IAsset> ContainsAsset
		{
			get;set;
		}
		[OrderAttribute(257)]
		[IriAttribute("http://schema.cyteza.org/2020/ontology/cyteza#hasChannel")]
		public ICollection<Ontology.Cyteza.IChannel> HasChannel
		{
			get;set;
		}
		[OrderAttribute(265)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#hasPart")]
		public ICollection<IEquipment> HasPart
		{
			get;set;
		}
		/// <summary>
		/// This is the only single-valued relation in the file. Null means no product, and
		/// assigning a new one replaces the old link.
		/// </summary>
		[OrderAttribute(273)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#hasProduct")]
		public IProduct HasProduct
		{
			get;set;
		}
		/// <summary>
		/// HasProxy points to other gateways and IsProxyFor points to devices. Nothing here keeps
		/// the two in step, so each side of a proxy link must be updated by hand.
		/// </summary>
		[OrderAttribute(281)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#hasProxy")]
		public ICollection<IGateway> HasProxy
		{
			get;set;
		}
		[OrderAttribute(289)]
		[IriAttribute("http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]
		public ICollection<En5009062.Tag.IQualityKind> HasQualityKind
		{
			get;set;
		}
		[OrderAttribute(297)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#hosts")]
		public ICollection<IApplicationProgram> Hosts
		{
			get;set;
		}
		/// <summary>
		/// The type is written with its full En5009062.Loc name and the term comes from the loc
		/// vocabulary. The Location class below implements an unqualified ILocation and carries the
		/// core Location IRI.
		/// </summary>
		[OrderAttribute(305)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/loc#isEquipmentOf")]
		public ICollection<En5009062.Loc.ILocation> IsEquipmentOf
		{
			get;set;
		}
		[OrderAttribute(313)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#isProxyFor")]
		public ICollection<IDevice> IsProxyFor
		{
			get;set;
		}
		[OrderAttribute(321)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#supportsFunctionalBlock")]
		public ICollection<IFunctionalBlock> SupportsFunctionalBlock
		{
			get;set;
		}
	}
	/// <summary>
	/// A project-level record with text identifiers (contract number, project installation number),
	/// MacVersion text, a state, the last change time and a single relation, ContainsAsset.
	/// </summary>
	[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#Installation")]
	public class Installation : UniqueKimInstance, IInstallation
	{
		/// <summary>
		/// Like the other constructors, it stores null strings, null collections and a null
		/// lastModified unchanged.
		/// </summary>
		public Installation(ICollection<(string, INode)> _additionalproperties, string _iri, ICollection<string> comment, string contractNumber, ICollection<string> description, DateTime? lastModified, string macVersion, string projectInstallationNumber, string state, ICollection<string>title, ICollection<IAsset> containsAsset)
		{
			this._additionalProperties= _additionalproperties;
			this._iri = _iri;
			this.Comment = comment;
			this.ContractNumber = contractNumber;
			this.Description = description;
			this.LastModified = lastModified;
			this.MacVersion = macVersion;
			this.ProjectInstallationNumber = projectInstallationNumber;
			this.State = state;
			this.Title = title;
			this.ContainsAsset = containsAsset;
		}
		[OrderAttribute(69)]
		[IriAttribute("http://iot.cyteza.org/_additionalProperties")]
		public ICollection<(string, INode)> _additionalProperties
		{
			get;set;
		}
		[OrderAttribute(80)]
		[IriAttribute("http://iot.cyteza.org/_iri")]
		public string _iri
		{
			get;set;
		}
		[OrderAttribute(91)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public ICollection<string> Comment
		{
			get;set;
		}
		[OrderAttribute(100)]
		[IriAttribute("http://schema.cyteza.org/2020/ontology/cyteza#contractNumber")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public string ContractNumber
		{
			get;set;
		}
		[OrderAttribute(109)]
		[IriAttribute("http://purl.org/dc/terms/description")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Description
		{
			get;set;
		}
		/// <summary>
		/// Shares the lastModified term and xsd:dateTime type with Gateway. A null value means no
		/// timestamp.
		/// </summary>
		[OrderAttribute(118)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#lastModified")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#dateTime")]
		public DateTime? LastModified
		{
			get;set;
		}
		[OrderAttribute(127)]
		[IriAttribute("http://schema.cyteza.org/2020/ontology/cyteza#macVersion")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public string MacVersion
		{
			get;set;
		}
		[OrderAttribute(136)]
		[IriAttribute("http://schema.cyteza.org/2020/ontology/cyteza#projectInstallationNumber")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public string ProjectInstallationNumber
		{
			get;set;
		}
		/// <summary>
		/// A free string with no check against allowed values. Gateway's State property uses the
		/// same core state term.
		/// </summary>
		[OrderAttribute(145)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public string State
		{
			get;set;
		}
		[OrderAttribute(154)]
		[IriAttribute("http://purl.org/dc/terms/title")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Title
		{
			get;set;
		}
		[OrderAttribute(163)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
		public ICollection<IAsset> ContainsAsset
		{
			get;set;
		}
	}
	/// <summary>
	/// The smallest class: two identity members plus Description and Title, with no Comment and no
	/// relations. Its Order values run 46, 57, 68, 77.
	/// </summary>
	[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#Location")]
	public class Location : UniqueKimInstance, ILocation
	{
		public Location(ICollection<(string, INode)> _additionalproperties, string _iri, ICollection<string> description, ICollection<string>title)
		{
			this._additionalProperties= _additionalproperties;
			this._iri = _iri;
			this.Description = description;
			this.Title = title;
		}
		[OrderAttribute(46)]
		[IriAttribute("http://iot.cyteza.org/_additionalProperties")]
		public ICollection<(string, INode)> _additionalProperties
		{
			get;set;
		}
		[OrderAttribute(57)]
		[IriAttribute("http://iot.cyteza.org/_iri")]
		public string _iri
		{
			get;set;
		}
		[OrderAttribute(68)]
		[IriAttribute("http://purl.org/dc/terms/description")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Description
		{
			get;set;
		}
		[OrderAttribute(77)]
		[IriAttribute("http://purl.org/dc/terms/title")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Title
		{
			get;set;
		}
	}
	/// <summary>
	/// Matches Eventpoint in members, terms and Order values (49, 60, 71, 80, 89).
	/// FunctionalBlock.HasPoint and Functionality.HasPoint accept instances of this class through
	/// IPoint.
	/// </summary>
	[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#Point")]
	public class Point : UniqueKimInstance, IPoint
	{
		/// <summary>
		/// The arguments are stored as given, including nulls. The collections passed in stay
		/// shared with the caller, so clearing one later empties this point's Comment, Description
		/// or Title as well.
		/// </summary>
		public Point(ICollection<(string, INode)> _additionalproperties, string _iri, ICollection<string> comment, ICollection<string> description, ICollection<string> title)
		{
			this._additionalProperties= _additionalproperties;
			this._iri = _iri;
			this.Comment = comment;
			this.Description = description;
			this.Title = title;
		}
		[OrderAttribute(49)]
		[IriAttribute("http://iot.cyteza.org/_additionalProperties")]
		public ICollection<(string, INode)> _additionalProperties
		{
			get;set;
		}
		[OrderAttribute(60)]
		[IriAttribute("http://iot.cyteza.org/_iri")]
		public string _iri
		{
			get;set;
		}
		[OrderAttribute(71)]
		[IriAttribute("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public ICollection<string> Comment
		{
			get;set;
		}
		[OrderAttribute(80)]
		[IriAttribute("http://purl.org/dc/terms/description")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Description
		{
			get;set;
		}
		[OrderAttribute(89)]
		[IriAttribute("http://purl.org/dc/terms/title")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Title
		{
			get;set;
		}
	}
}
