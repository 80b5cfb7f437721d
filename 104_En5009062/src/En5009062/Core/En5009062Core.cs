/*
 * Defines four RDF-mapped core types: action points, application functions, application programs
 * and aspects. Each is a property bag whose class and members carry Iri attributes, with
 * LiteralType attributes on literal values. Every constructor stores its arguments unchanged, in
 * declaration order, without checks or copies. Links between instances go through interfaces such
 * as IPoint, IAsset and IFunctionality, so any implementing type can fill them.
 * ApplicationFunction alone also holds an IKimTemplate, which is set only after construction.
 */
using System;
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using VDS.RDF;
using IOld = En5009062.Common;

namespace En5009062.Core
{
	/// <summary>
	/// The smallest type here, holding only the identity fields plus the Comment, Description and
	/// Title text collections; it has no Number or State.
	/// </summary>
	[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#Actionpoint")]
	public class Actionpoint : UniqueKimInstance, IActionpoint
	{

		/// <summary>
		/// A null argument leaves its property null; pass an empty collection to mean no values.
		/// </summary>
		public Actionpoint (ICollection<(string, INode)> _additionalproperties, string _iri, ICollection<string> comment, ICollection<string> description, ICollection<string> title) {
			this._additionalProperties = _additionalproperties;
			this._iri = _iri;
			this.Comment = comment;
			this.Description = description;
			this.Title = title;
		}

		/// <summary>
		/// Order values step by 11 up to Comment and by 9 after it (49, 60, 71, 80, 89).
		/// </summary>
		[Order(49)]
		[Iri(@"http://iot.cyteza.org/_additionalProperties")]
		public ICollection<(string, INode)> _additionalProperties { get; set; }

		[Order(60)]
		[Iri(@"http://iot.cyteza.org/_iri")]
		public string _iri { get; set; }

		[Order(71)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#string")]
		public ICollection<string> Comment { get; set; }

		[Order(80)]
		[Iri(@"http://purl.org/dc/terms/description")]
		[LiteralType(@"http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Description { get; set; }

		[Order(89)]
		[Iri(@"http://purl.org/dc/terms/title")]
		[LiteralType(@"http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Title { get; set; }
	} 

	/// <summary>
	/// Its links mix namespaces: Groups uses the 2023 core IRI, HasFunctionPoint and HasQualityKind
	/// a 2020 ontology IRI, and OperatesForTrade the tag IRI.
	/// </summary>
	[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#ApplicationFunction")]
	public class ApplicationFunction : UniqueKimInstance, IApplicationFunction
	{

		/// <summary>
		/// Template is not among the parameters, so every new instance starts with Template null
		/// until it is assigned.
		/// </summary>
		public ApplicationFunction (ICollection<(string, INode)> _additionalproperties, string _iri, ICollection<string> comment, ICollection<string> description, string number, string state, ICollection<string> title, ICollection<IPoint> groups, ICollection<Ontology.Cyteza.IFunctionPoint> hasFunctionPoint, ICollection<En5009062.Tag.IQualityKind> hasQualityKind, ICollection<En5009062.Tag.ITrade> operatesForTrade) {
			this._additionalProperties = _additionalproperties;
			this._iri = _iri;
			this.Comment = comment;
			this.Description = description;
			this.Number = number;
			this.State = state;
			this.Title = title;
			this.Groups = groups;
			this.HasFunctionPoint = hasFunctionPoint;
			this.HasQualityKind = hasQualityKind;
			this.OperatesForTrade = operatesForTrade;
		}

		[Order(68)]
		[Iri(@"http://iot.cyteza.org/_additionalProperties")]
		public ICollection<(string, INode)> _additionalProperties { get; set; }

		[Order(79)]
		[Iri(@"http://iot.cyteza.org/_iri")]
		public string _iri { get; set; }

		[Order(90)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#string")]
		public ICollection<string> Comment { get; set; }

		[Order(99)]
		[Iri(@"http://purl.org/dc/terms/description")]
		[LiteralType(@"http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Description { get; set; }

		[Order(108)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#number")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#string")]
		public string Number { get; set; }

		[Order(117)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#state")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#string")]
		public string State { get; set; }

		[Order(126)]
		[Iri(@"http://purl.org/dc/terms/title")]
		[LiteralType(@"http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Title { get; set; }

		/// <summary>
		/// Uses the same IRI as Aspect.Groups, so both types link to IPoint instances through the
		/// same predicate.
		/// </summary>
		[Order(135)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#groups")]
		public ICollection<IPoint> Groups { get; set; }

		[Order(143)]
		[Iri(@"http://schema.cyteza.org/2020/ontology/cyteza#hasFunctionPoint")]
		public ICollection<Ontology.Cyteza.IFunctionPoint> HasFunctionPoint { get; set; }

		[Order(151)]
		[Iri(@"http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]
		public ICollection<En5009062.Tag.IQualityKind> HasQualityKind { get; set; }

		[Order(159)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/tag#operatesForTrade")]
		public ICollection<En5009062.Tag.ITrade> OperatesForTrade { get; set; }

		/// <summary>
		/// Unlike every other member, Template has no Iri or Order attribute, so nothing here ties
		/// it to an RDF predicate.
		/// </summary>
		IKimTemplate _Template;
		public IKimTemplate Template { get { return _Template; } set { _Template = value; } }
	} 

	/// <summary>
	/// Has no Comment, Number or State; CertificationStatus and Manufacturer are single strings,
	/// with CertificationStatus taken from the 2020 ontology namespace.
	/// </summary>
	[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#ApplicationProgram")]
	public class ApplicationProgram : UniqueKimInstance, IApplicationProgram
	{

		/// <summary>
		/// model and version are ulong values; no argument is checked, and the collections are
		/// stored by reference.
		/// </summary>
		public ApplicationProgram (ICollection<(string, INode)> _additionalproperties, string _iri, string certificationStatus, ICollection<string> description, string manufacturer, ulong model, ICollection<string> title, ulong version, ICollection<IAsset> containsAsset, ICollection<IFunctionality> implements) {
			this._additionalProperties = _additionalproperties;
			this._iri = _iri;
			this.CertificationStatus = certificationStatus;
			this.Description = description;
			this.Manufacturer = manufacturer;
			this.Model = model;
			this.Title = title;
			this.Version = version;
			this.ContainsAsset = containsAsset;
			this.Implements = implements;
		}

		[Order(65)]
		[Iri(@"http://iot.cyteza.org/_additionalProperties")]
		public ICollection<(string, INode)> _additionalProperties { get; set; }

		[Order(76)]
		[Iri(@"http://iot.cyteza.org/_iri")]
		public string _iri { get; set; }

		[Order(87)]
		[Iri(@"http://schema.cyteza.org/2020/ontology/cyteza#certificationStatus")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#string")]
		public string CertificationStatus { get; set; }

		[Order(96)]
		[Iri(@"http://purl.org/dc/terms/description")]
		[LiteralType(@"http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Description { get; set; }

		[Order(105)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#manufacturer")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#string")]
		public string Manufacturer { get; set; }

		/// <summary>
		/// Model and Version carry xsd:positiveInteger but are held as ulong, so unlike the other
		/// members they are never null and always hold the number given to the constructor.
		/// </summary>
		[Order(114)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#model")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#positiveInteger")]
		public ulong Model { get; set; }

		[Order(123)]
		[Iri(@"http://purl.org/dc/terms/title")]
		[LiteralType(@"http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Title { get; set; }

		[Order(132)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#version")]
		[LiteralType(@"http://www.w3.org/2001/XMLSchema#positiveInteger")]
		public ulong Version { get; set; }

		/// <summary>
		/// Object links start at Order 141 and step by 8 (141, 149), after the literal members,
		/// which step by 9.
		/// </summary>
		[Order(141)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#containsAsset")]
		public ICollection<IAsset> ContainsAsset { get; set; }

		[Order(149)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#implements")]
		public ICollection<IFunctionality> Implements { get; set; }
	} 

	/// <summary>
	/// Carries only Description, Title and Groups; since Groups shares ApplicationFunction's IRI,
	/// both types can point at the same IPoint instances.
	/// </summary>
	[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#Aspect")]
	public class Aspect : UniqueKimInstance, IAspect
	{

		public Aspect (ICollection<(string, INode)> _additionalproperties, string _iri, ICollection<string> description, ICollection<string> title, ICollection<IPoint> groups) {
			this._additionalProperties = _additionalproperties;
			this._iri = _iri;
			this.Description = description;
			this.Title = title;
			this.Groups = groups;
		}

		/// <summary>
		/// Order values start one higher than Actionpoint's (50 against 49) and follow the same
		/// steps of 11 and then 9, ending at 90.
		/// </summary>
		[Order(50)]
		[Iri(@"http://iot.cyteza.org/_additionalProperties")]
		public ICollection<(string, INode)> _additionalProperties { get; set; }

		[Order(61)]
		[Iri(@"http://iot.cyteza.org/_iri")]
		public string _iri { get; set; }

		[Order(72)]
		[Iri(@"http://purl.org/dc/terms/description")]
		[LiteralType(@"http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Description { get; set; }

		[Order(81)]
		[Iri(@"http://purl.org/dc/terms/title")]
		[LiteralType(@"http://www.w3.org/2000/01/rdf-schema#Literal")]
		public ICollection<string> Title { get; set; }

		[Order(90)]
		[Iri(@"http://schema.cyteza.org/2023/en50090-6-2/core#groups")]
		public ICollection<IPoint> Groups { get; set; }
	} 
}
