/*
 * Holds one editable function point as plain fields and converts it to and from other copies. Each
 * public property reads its backing field, mostly through KimBakeableHelper, and each explicit
 * interface list property hands out a fresh list, so readers through IFunctionPoint, IThing or
 * IAspect get a snapshot. CopyToIMutableFunctionPoint and CopyFromIImmutableFunctionPoint both
 * follow the same steps. They build an empty instance with the private constructor and register it
 * in a CopyToEntityScope. They then copy literal values and lists, pass each related entity
 * through the scope, and finally assign everything through the setters. The immutable conversion
 * is handed to ImmutableFunctionPoint, and every inherited copy method on the base interfaces
 * routes to one of the two typed copy methods.
 */
using En5009062.Core;
using En5009062.Tag;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim;
using VDS.RDF;

namespace Ontology.Cyteza
{
	/// <summary>
	/// The class is bound to an ontology class IRI, and each property below carries its own
	/// property IRI plus an Order value; the Order values rise in the same sequence as the
	/// properties are declared, from 130 for _additionalProperties up to 403 for
	/// OperatesOnProtocol.
	/// </summary>
	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#FunctionPoint")]
	public class MutableFunctionPoint : UniqueKimInstance, IMutableFunctionPoint {
		/// <summary> Contains additional properties not captured by current state of KIM ontology. Can be used for protecting
		/// properties against data propagation loss.</summary>
		[Order(130)]
		[Iri("http://iot.cyteza.org/_additionalProperties")]
		public System.Collections.Generic.IList<(string,VDS.RDF.INode)> _additionalProperties
		{
			// The getter passes __additionalProperties through
			// KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked rather than returning it
			// directly, as most list and string properties here do; the setter stores the given
			// list reference unchanged, so the instance and the caller share that list.
			get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(__additionalProperties); }
			set {__additionalProperties = value; }
		}
		/// <summary>
		/// Each read builds a new List from the current list, so a caller holding this read-only
		/// view keeps a snapshot that later edits to _additionalProperties do not change; if the
		/// property yields null, the List constructor throws ArgumentNullException.
		/// </summary>
		IReadOnlyCollection<(string, INode)> IThing._additionalProperties => new List<(string, INode)>(_additionalProperties);

		/// <summary> IRI to identify this instance.</summary>
		[Order(142)]
		[Iri("http://iot.cyteza.org/_iri")]
		public string _iri
		{
			// Read through the same helper as the lists; in this class only the public constructor
			// and the two copy methods fill __iri, and nothing here checks its format.
			get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(__iri); }
			set {__iri = value; }
		}
		/// <summary>
		/// The IThing view returns the same string reference; no copy is made, and none is needed
		/// because strings cannot be changed.
		/// </summary>
		string IThing._iri { get => _iri; }

		/// <summary> A comment on this thing.</summary>
		[Order(154)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public System.Collections.Generic.IList<string> Comment
		{
			// Comment entries are plain strings with an xsd:string literal type, unlike
			// Description and Title, whose elements carry language tags.
			get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(__comment); }
			set {__comment = value; }
		}
		/// <summary>
		/// A snapshot for IFunctionPoint, rebuilt on every read, following the same pattern as the
		/// other list-valued interface members.
		/// </summary>
		IReadOnlyCollection<string> IFunctionPoint.Comment => new List<string>(Comment);

		/// <summary> A causal definition of this thing.</summary>
		[Order(167)]
		[Iri("http://purl.org/dc/terms/description")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public System.Collections.Generic.IList<ILanguageTaggedString> Description
		{
			// Description holds language-tagged strings; the setter shares the list by reference,
			// while the copy methods give the new instance its own list whose elements are still
			// the same ILanguageTaggedString objects.
			get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(__description); }
			set {__description = value; }
		}
		/// <summary>
		/// Only the list is new on each read; the ILanguageTaggedString elements inside it are the
		/// instance's own objects.
		/// </summary>
		IReadOnlyCollection<ILanguageTaggedString> IThing.Description => new List<ILanguageTaggedString>(Description);

		/// <summary> A 2-byte or 3-byte address.</summary>
		[Order(180)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#groupAddress")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#positiveInteger")]
		public System.Int64 GroupAddress
		{
			// The backing field is a nullable Int64 but the property is a plain Int64; the generic
			// helper call with an Int64 type argument performs that conversion, so what an unset
			// address yields depends on that helper. The public constructor always receives a
			// value, while the private constructor leaves the field null until a copy method
			// assigns it.
			get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked<System.Int64>(__groupAddress); }
			set {__groupAddress = value; }
		}
		System.Int64 IFunctionPoint.GroupAddress { get => GroupAddress; }

		/// <summary> Ipv6 multicast address.</summary>
		[Order(193)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#ipv6Multicast")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public System.String Ipv6Multicast
		{
			// Unlike most properties, Ipv6Multicast returns its field directly without the helper,
			// so a stored null comes back as null; Readable, Writable, DatapointType and
			// OperatesOnProtocol are read the same way.
			get { return __ipv6Multicast; }
			set {__ipv6Multicast = value; }
		}
		System.String IFunctionPoint.Ipv6Multicast { get => Ipv6Multicast; }

		/// <summary>
		/// This property has no summary; it holds a list of 64-bit integers typed as xsd:integer,
		/// is read through the helper like the other lists, and IFunctionPoint receives a fresh
		/// copy of it.
		/// </summary>
		[Order(206)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#nonKNXmappingAddress")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#integer")]
		public System.Collections.Generic.IList<System.Int64> NonKNXmappingAddress
		{
			get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(__nonKNXmappingAddress); }
			set {__nonKNXmappingAddress = value; }
		}
		IReadOnlyCollection<System.Int64> IFunctionPoint.NonKNXmappingAddress => new List<System.Int64>(NonKNXmappingAddress);

		/// <summary> Indicator whether a group address can be read.</summary>
		[Order(219)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#readable")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#boolean")]
		public System.Boolean? Readable
		{
			// A nullable flag with three states: true, false, or null when no value has been
			// given; it is read straight from the field.
			get { return __readable; }
			set {__readable = value; }
		}
		System.Boolean? IFunctionPoint.Readable { get => Readable; }

		/// <summary> IP security level that is applied to the group. One of S (Secure), NS (Non-Secure) or E
		/// (Encrypted).</summary>
		[Order(232)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#securityMode")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public System.String SecurityMode
		{
			// The setter stores any string it receives; nothing in this class limits the value to
			// the three codes named in the summary.
			get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(__securityMode); }
			set {__securityMode = value; }
		}
		System.String IFunctionPoint.SecurityMode { get => SecurityMode; }

		/// <summary> A natural-language title that provides a human-readable and natural-language call name for the
		/// identified entity. If provided in UPPERCASE, applications may choose to interpret this data in a
		/// case-insensitive manner.</summary>
		[Order(245)]
		[Iri("http://purl.org/dc/terms/title")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public System.Collections.Generic.IList<ILanguageTaggedString> Title
		{
			// Title follows the same pattern as Description: language-tagged strings, the helper
			// on read, and a shared reference on write.
			get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(__title); }
			set {__title = value; }
		}
		IReadOnlyCollection<ILanguageTaggedString> IThing.Title => new List<ILanguageTaggedString>(Title);

		/// <summary> Indicator whether a group address can be written to.</summary>
		[Order(258)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#writable")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#boolean")]
		public System.Boolean? Writable
		{
			get { return __writable; }
			set {__writable = value; }
		}
		System.Boolean? IFunctionPoint.Writable { get => Writable; }

		/// <summary> Relates a function point to a phenomenon quality kind such that it is capable to act on this
		/// phenomenon.</summary>
		[Order(271)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind")]
		public System.Collections.Generic.IList<IPhenomenonQualityKind> ActsOnPhenomenonQualityKind
		{
			// From here on the lists hold related entities rather than literals; the copy methods
			// do not share these elements but pass each one through the copy scope.
			get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(__actsOnPhenomenonQualityKind); }
			set {__actsOnPhenomenonQualityKind = value; }
		}
		IReadOnlyCollection<IPhenomenonQualityKind> IFunctionPoint.ActsOnPhenomenonQualityKind => new List<IPhenomenonQualityKind>(ActsOnPhenomenonQualityKind);

		/// <summary> Relates a function point to an equipment quality kind such that it is capable to adjust this property.</summary>
		[Order(283)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind")]
		public System.Collections.Generic.IList<IEquipmentQualityKind> AdjustsEquipmentQualityKind
		{
			get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(__adjustsEquipmentQualityKind); }
			set {__adjustsEquipmentQualityKind = value; }
		}
		IReadOnlyCollection<IEquipmentQualityKind> IFunctionPoint.AdjustsEquipmentQualityKind => new List<IEquipmentQualityKind>(AdjustsEquipmentQualityKind);

		/// <summary> The datapoint type associated with a function point, usually specified as DPT id, e.g. 9.001.</summary>
		[Order(295)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#datapointType")]
		public IDatapointType DatapointType
		{
			// A single related entity rather than a list; it may be null, and both copy methods
			// test for null before copying it.
			get { return __datapointType; }
			set {__datapointType = value; }
		}
		IDatapointType IFunctionPoint.DatapointType { get => DatapointType; }

		/// <summary> Links a point P to a group G.</summary>
		[Order(307)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#groups")]
		public System.Collections.Generic.IList<IPoint> Groups
		{
			// Groups is exposed through IAspect rather than IFunctionPoint, and its elements are
			// the IPoint type from En5009062.Core, which the constructor parameter names in full.
			get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(__groups); }
			set {__groups = value; }
		}
		IReadOnlyCollection<IPoint> IAspect.Groups => new List<IPoint>(Groups);

		/// <summary> Refers to an operation kind used with this function point.</summary>
		[Order(319)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasOperationKind")]
		public System.Collections.Generic.IList<IOperationKind> HasOperationKind
		{
			get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(__hasOperationKind); }
			set {__hasOperationKind = value; }
		}
		IReadOnlyCollection<IOperationKind> IFunctionPoint.HasOperationKind => new List<IOperationKind>(HasOperationKind);

		/// <summary> Refers to a quality kind that applies for a function point.</summary>
		[Order(331)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]
		public System.Collections.Generic.IList<IQualityKind> HasQualityKind
		{
			get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(__hasQualityKind); }
			set {__hasQualityKind = value; }
		}
		IReadOnlyCollection<IQualityKind> IFunctionPoint.HasQualityKind => new List<IQualityKind>(HasQualityKind);

		/// <summary>
		/// There is no summary here; the list holds union values, each either an operation kind or
		/// a quality kind, and copying converts every element through the union's own copy methods.
		/// </summary>
		[Order(343)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasTagSet")]
		public System.Collections.Generic.IList<Unions.IOperationKindOrIQualityKind> HasTagSet
		{
			get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(__hasTagSet); }
			set {__hasTagSet = value; }
		}
		IReadOnlyCollection<Unions.IOperationKindOrIQualityKind> IFunctionPoint.HasTagSet => new List<Unions.IOperationKindOrIQualityKind>(HasTagSet);

		/// <summary> Relates a group address to another one that is intended to be used as a status group address.</summary>
		[Order(355)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#isStatusOf")]
		public System.Collections.Generic.IList<IFunctionPoint> IsStatusOf
		{
			// The elements are other function points, so copying this list can call
			// CopyToIMutableFunctionPoint on those points in turn.
			get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(__isStatusOf); }
			set {__isStatusOf = value; }
		}
		IReadOnlyCollection<IFunctionPoint> IFunctionPoint.IsStatusOf => new List<IFunctionPoint>(IsStatusOf);

		/// <summary> Relates a function point to an equipment quality kind such that it is capable to measure this
		/// property.</summary>
		[Order(367)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind")]
		public System.Collections.Generic.IList<IEquipmentQualityKind> MeasuresEquipmentQualityKind
		{
			get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(__measuresEquipmentQualityKind); }
			set {__measuresEquipmentQualityKind = value; }
		}
		IReadOnlyCollection<IEquipmentQualityKind> IFunctionPoint.MeasuresEquipmentQualityKind => new List<IEquipmentQualityKind>(MeasuresEquipmentQualityKind);

		/// <summary> Relates a function point to a phenomenon quality kind such that it is capable to observe this
		/// phenomenon.</summary>
		[Order(379)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind")]
		public System.Collections.Generic.IList<IPhenomenonQualityKind> ObservesPhenomenonQualityKind
		{
			get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(__observesPhenomenonQualityKind); }
			set {__observesPhenomenonQualityKind = value; }
		}
		IReadOnlyCollection<IPhenomenonQualityKind> IFunctionPoint.ObservesPhenomenonQualityKind => new List<IPhenomenonQualityKind>(ObservesPhenomenonQualityKind);

		/// <summary> Relates a function point to a trade that it operates for.</summary>
		[Order(391)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#operatesForTrade")]
		public System.Collections.Generic.IList<ITrade> OperatesForTrade
		{
			// A list of trades, read through the helper and copied element by element like the
			// other entity lists.
			get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(__operatesForTrade); }
			set {__operatesForTrade = value; }
		}
		IReadOnlyCollection<ITrade> IFunctionPoint.OperatesForTrade => new List<ITrade>(OperatesForTrade);

		/// <summary> Denotes a protocol in which this function point operates.</summary>
		[Order(403)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#operatesOnProtocol")]
		public IProtocol OperatesOnProtocol
		{
			// A single protocol reference, returned directly and possibly null.
			get { return __operatesOnProtocol; }
			set {__operatesOnProtocol = value; }
		}
		IProtocol IFunctionPoint.OperatesOnProtocol { get => OperatesOnProtocol; }

		/// <summary> Contains additional properties not captured by current state of KIM ontology. Can be used for protecting
		/// properties against data propagation loss.</summary>
		private System.Collections.Generic.IList<(string,VDS.RDF.INode)> __additionalProperties;

		/// <summary> IRI to identify this instance.</summary>
		private System.String __iri;

		/// <summary> A comment on this thing.</summary>
		private System.Collections.Generic.IList<System.String> __comment;

		/// <summary> A causal definition of this thing.</summary>
		private System.Collections.Generic.IList<ILanguageTaggedString> __description;

		/// <summary> A 2-byte or 3-byte address.</summary>
		private System.Nullable<System.Int64> __groupAddress;

		/// <summary> Ipv6 multicast address.</summary>
		private System.String __ipv6Multicast;

		/// <summary>
		/// Backing field for NonKNXmappingAddress, which has no summary of its own.
		/// </summary>
		private System.Collections.Generic.IList<System.Int64> __nonKNXmappingAddress;

		/// <summary> Indicator whether a group address can be read.</summary>
		private System.Nullable<System.Boolean> __readable;

		/// <summary> IP security level that is applied to the group. One of S (Secure), NS (Non-Secure) or E
		/// (Encrypted).</summary>
		private System.String __securityMode;

		/// <summary> A natural-language title that provides a human-readable and natural-language call name for the
		/// identified entity. If provided in UPPERCASE, applications may choose to interpret this data in a
		/// case-insensitive manner.</summary>
		private System.Collections.Generic.IList<ILanguageTaggedString> __title;

		/// <summary> Indicator whether a group address can be written to.</summary>
		private System.Nullable<System.Boolean> __writable;

		/// <summary> Relates a function point to a phenomenon quality kind such that it is capable to act on this
		/// phenomenon.</summary>
		private System.Collections.Generic.IList<IPhenomenonQualityKind> __actsOnPhenomenonQualityKind;

		/// <summary> Relates a function point to an equipment quality kind such that it is capable to adjust this property.</summary>
		private System.Collections.Generic.IList<IEquipmentQualityKind> __adjustsEquipmentQualityKind;

		/// <summary> The datapoint type associated with a function point, usually specified as DPT id, e.g. 9.001.</summary>
		private IDatapointType __datapointType;

		/// <summary> Links a point P to a group G.</summary>
		private System.Collections.Generic.IList<IPoint> __groups;

		/// <summary> Refers to an operation kind used with this function point.</summary>
		private System.Collections.Generic.IList<IOperationKind> __hasOperationKind;

		/// <summary> Refers to a quality kind that applies for a function point.</summary>
		private System.Collections.Generic.IList<IQualityKind> __hasQualityKind;

		/// <summary>
		/// Backing field for HasTagSet; each element is a union of operation kind and quality kind.
		/// </summary>
		private System.Collections.Generic.IList<Unions.IOperationKindOrIQualityKind> __hasTagSet;

		/// <summary> Relates a group address to another one that is intended to be used as a status group address.</summary>
		private System.Collections.Generic.IList<IFunctionPoint> __isStatusOf;

		/// <summary> Relates a function point to an equipment quality kind such that it is capable to measure this
		/// property.</summary>
		private System.Collections.Generic.IList<IEquipmentQualityKind> __measuresEquipmentQualityKind;

		/// <summary> Relates a function point to a phenomenon quality kind such that it is capable to observe this
		/// phenomenon.</summary>
		private System.Collections.Generic.IList<IPhenomenonQualityKind> __observesPhenomenonQualityKind;

		/// <summary> Relates a function point to a trade that it operates for.</summary>
		private System.Collections.Generic.IList<ITrade> __operatesForTrade;

		/// <summary> Denotes a protocol in which this function point operates.</summary>
		private IProtocol __operatesOnProtocol;

		/// <summary>
		/// The constructor assigns every argument straight to its field, with no copying and no
		/// null checks, so lists passed in stay shared with the caller and a later change through
		/// either side is visible to both; Template is not among the arguments.
		/// </summary>
		public MutableFunctionPoint(System.Collections.Generic.IList<(string,VDS.RDF.INode)> additionalproperties,System.String iri,System.Collections.Generic.IList<System.String> comment,System.Collections.Generic.IList<ILanguageTaggedString> description,System.Int64 groupAddress,System.String ipv6Multicast,System.Collections.Generic.IList<System.Int64> nonKNXmappingAddress,System.Boolean? readable,System.String securityMode,System.Collections.Generic.IList<ILanguageTaggedString> title,System.Boolean? writable,System.Collections.Generic.IList<IPhenomenonQualityKind> actsOnPhenomenonQualityKind,System.Collections.Generic.IList<IEquipmentQualityKind> adjustsEquipmentQualityKind,IDatapointType datapointType,System.Collections.Generic.IList<En5009062.Core.IPoint> groups,System.Collections.Generic.IList<IOperationKind> hasOperationKind,System.Collections.Generic.IList<IQualityKind> hasQualityKind,System.Collections.Generic.IList<Unions.IOperationKindOrIQualityKind> hasTagSet,System.Collections.Generic.IList<IFunctionPoint> isStatusOf,System.Collections.Generic.IList<IEquipmentQualityKind> measuresEquipmentQualityKind,System.Collections.Generic.IList<IPhenomenonQualityKind> observesPhenomenonQualityKind,System.Collections.Generic.IList<ITrade> operatesForTrade,IProtocol operatesOnProtocol ) {
		     this.__additionalProperties = additionalproperties;
			 this.__iri = iri;
			 this.__comment = comment;
			 this.__description = description;
			 this.__groupAddress = groupAddress;
			 this.__ipv6Multicast = ipv6Multicast;
			 this.__nonKNXmappingAddress = nonKNXmappingAddress;
			 this.__readable = readable;
			 this.__securityMode = securityMode;
			 this.__title = title;
			 this.__writable = writable;
			 this.__actsOnPhenomenonQualityKind = actsOnPhenomenonQualityKind;
			 this.__adjustsEquipmentQualityKind = adjustsEquipmentQualityKind;
			 this.__datapointType = datapointType;
			 this.__groups = groups;
			 this.__hasOperationKind = hasOperationKind;
			 this.__hasQualityKind = hasQualityKind;
			 this.__hasTagSet = hasTagSet;
			 this.__isStatusOf = isStatusOf;
			 this.__measuresEquipmentQualityKind = measuresEquipmentQualityKind;
			 this.__observesPhenomenonQualityKind = observesPhenomenonQualityKind;
			 this.__operatesForTrade = operatesForTrade;
			 this.__operatesOnProtocol = operatesOnProtocol;
		}

		/// <summary>
		/// Leaves every field at its default, which is null for the references and for the nullable
		/// address and flags; the copy methods that use this constructor assign each property
		/// before returning the instance.
		/// </summary>
		private MutableFunctionPoint() { }
		/// <summary>
		/// An auto-property outside the field set above: the constructor does not take it and
		/// neither copy method sets it, so a fresh copy starts with Template unset.
		/// </summary>
		public global::Cyteza.Kim.Kim.Predefined.IKimTemplate Template {get;set;}

		/// <summary>
		/// Builds a new mutable function point from this one. Single literal values are carried
		/// over, and literal lists get new lists that hold the same elements. Each related entity
		/// is handed to the scope, which either creates a copy with that entity's own copy method
		/// or returns one it already holds.
		/// </summary>
		public IMutableFunctionPoint CopyToIMutableFunctionPoint()
		{
		    var current = this;
		    var mutableFunctionPoint = new MutableFunctionPoint();
		    // The scope comes from GetOrCreateScope rather than a plain constructor, and it is
		    // disposed when this block ends, after the return value has been computed.
		    using (var scope = CopyToEntityScope.GetOrCreateScope())
		    {
		        // The pair is registered before any related entity is copied, so that if a chain
		        // of references such as IsStatusOf leads back to this point, the scope already has
		        // an entry for it.
		        scope.RegisterCopy(current, mutableFunctionPoint);
		        // Each literal list becomes a new List whose elements, such as the tuples with
		        // INode values, are the same references as in the source; a null source list makes
		        // the List constructor throw ArgumentNullException.
		        var additionalpropertiesCopiedList = new List<(string, INode)>(current._additionalProperties);
		        var _iriCopiedList = current._iri;
		        var commentCopiedList = new List<string>(current.Comment);
		        var descriptionCopiedList = new List<ILanguageTaggedString>(current.Description);
		        // The address and the nullable flags below are copied by value, and the strings
		        // are shared references, which is harmless because strings cannot change.
		        var groupAddressCopiedList = current.GroupAddress;
		        var ipv6MulticastCopiedList = current.Ipv6Multicast;
		        var nonKNXmappingAddressCopiedList = new List<System.Int64>(current.NonKNXmappingAddress);
		        var readableCopiedList = current.Readable;
		        var securityModeCopiedList = current.SecurityMode;
		        var titleCopiedList = new List<ILanguageTaggedString>(current.Title);
		        var writableCopiedList = current.Writable;
		        // Each element is tested for the mutable interface. If it matches, a lambda defers
		        // its CopyToIMutablePhenomenonQualityKind call, so that call runs only if the
		        // scope needs a new copy. Otherwise the element is cast to the immutable interface
		        // and passed to InvalidOperationWhenNull. The copy method is then bound as a
		        // method group, so this receiver is evaluated even when the scope already holds a
		        // copy. An element implementing neither interface reaches that check with a null
		        // cast result.
		        var actsOnPhenomenonQualityKindCopiedList = new List<IPhenomenonQualityKind>(current.ActsOnPhenomenonQualityKind.Select(propertyToCopy =>  propertyToCopy as IMutablePhenomenonQualityKind is IMutablePhenomenonQualityKind mutablePhenomenonQualityKind ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutablePhenomenonQualityKind.CopyToIMutablePhenomenonQualityKind())
		            : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutablePhenomenonQualityKind).InvalidOperationWhenNull().CopyToIMutablePhenomenonQualityKind)).ToList());
		        // The same two-branch pattern is used for equipment quality kinds; the Select
		        // result is materialised with ToList and then copied once more into the new List.
		        var adjustsEquipmentQualityKindCopiedList = new List<IEquipmentQualityKind>(current.AdjustsEquipmentQualityKind.Select(propertyToCopy =>  propertyToCopy as IMutableEquipmentQualityKind is IMutableEquipmentQualityKind mutableEquipmentQualityKind ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableEquipmentQualityKind.CopyToIMutableEquipmentQualityKind())
		            : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableEquipmentQualityKind).InvalidOperationWhenNull().CopyToIMutableEquipmentQualityKind)).ToList());
		        // A null datapoint type stays null; otherwise the same mutable or immutable branch
		        // applies as for list elements, without the Select.
		        var datapointTypeCopiedList = current.DatapointType == null ? null
		            :  current.DatapointType is IMutableDatapointType mutableDatapointType ? scope.CopyOrReturnExistingCopy(current.DatapointType, () => mutableDatapointType.CopyToIMutableDatapointType())
		                : scope.CopyOrReturnExistingCopy(current.DatapointType, (current.DatapointType as IImmutableDatapointType).InvalidOperationWhenNull().CopyToIMutableDatapointType);
		        // Points in Groups are copied with CopyToIMutablePoint on either branch.
		        var groupsCopiedList = new List<IPoint>(current.Groups.Select(propertyToCopy =>  propertyToCopy as IMutablePoint is IMutablePoint mutablePoint ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutablePoint.CopyToIMutablePoint())
		            : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutablePoint).InvalidOperationWhenNull().CopyToIMutablePoint)).ToList());
		        // The operation kind and quality kind lists use the same per-element branch, each
		        // with its own type's copy method.
		        var hasOperationKindCopiedList = new List<IOperationKind>(current.HasOperationKind.Select(propertyToCopy =>  propertyToCopy as IMutableOperationKind is IMutableOperationKind mutableOperationKind ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableOperationKind.CopyToIMutableOperationKind())
		            : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableOperationKind).InvalidOperationWhenNull().CopyToIMutableOperationKind)).ToList());
		        var hasQualityKindCopiedList = new List<IQualityKind>(current.HasQualityKind.Select(propertyToCopy =>  propertyToCopy as IMutableQualityKind is IMutableQualityKind mutableQualityKind ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableQualityKind.CopyToIMutableQualityKind())
		            : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableQualityKind).InvalidOperationWhenNull().CopyToIMutableQualityKind)).ToList());
		        // For the union list, the mutable test uses the mutable union interface and the
		        // fallback casts to the immutable union interface, so each union value is copied
		        // as a whole through CopyToIMutableOperationKindOrIMutableQualityKind.
		        var hasTagSetCopiedList = new List<Unions.IOperationKindOrIQualityKind>(current.HasTagSet.Select(propertyToCopy =>  propertyToCopy as Unions.IMutableOperationKindOrIMutableQualityKind is Unions.IMutableOperationKindOrIMutableQualityKind mutableOperationKindOrIMutableQualityKind ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableOperationKindOrIMutableQualityKind.CopyToIMutableOperationKindOrIMutableQualityKind())
		            : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as Unions.IImmutableOperationKindOrIImmutableQualityKind).InvalidOperationWhenNull().CopyToIMutableOperationKindOrIMutableQualityKind)).ToList());
		        // Status function points are copied with CopyToIMutableFunctionPoint, which for
		        // another MutableFunctionPoint re-enters this method; the registration made at the
		        // start of this scope already exists when that happens.
		        var isStatusOfCopiedList = new List<IFunctionPoint>(current.IsStatusOf.Select(propertyToCopy =>  propertyToCopy as IMutableFunctionPoint is IMutableFunctionPoint mutableStatusFunctionPoint ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableStatusFunctionPoint.CopyToIMutableFunctionPoint())
		            : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableFunctionPoint).InvalidOperationWhenNull().CopyToIMutableFunctionPoint)).ToList());
		        // Measured equipment quality kinds are copied exactly like the adjusted ones
		        // above.
		        var measuresEquipmentQualityKindCopiedList = new List<IEquipmentQualityKind>(current.MeasuresEquipmentQualityKind.Select(propertyToCopy =>  propertyToCopy as IMutableEquipmentQualityKind is IMutableEquipmentQualityKind mutableEquipmentQualityKind ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableEquipmentQualityKind.CopyToIMutableEquipmentQualityKind())
		            : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableEquipmentQualityKind).InvalidOperationWhenNull().CopyToIMutableEquipmentQualityKind)).ToList());
		        // Observed phenomenon quality kinds are copied exactly like the acted-on ones
		        // above.
		        var observesPhenomenonQualityKindCopiedList = new List<IPhenomenonQualityKind>(current.ObservesPhenomenonQualityKind.Select(propertyToCopy =>  propertyToCopy as IMutablePhenomenonQualityKind is IMutablePhenomenonQualityKind mutablePhenomenonQualityKind ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutablePhenomenonQualityKind.CopyToIMutablePhenomenonQualityKind())
		            : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutablePhenomenonQualityKind).InvalidOperationWhenNull().CopyToIMutablePhenomenonQualityKind)).ToList());
		        // Trades are copied through the scope with CopyToIMutableTrade on either branch.
		        var operatesForTradeCopiedList = new List<ITrade>(current.OperatesForTrade.Select(propertyToCopy =>  propertyToCopy as IMutableTrade is IMutableTrade mutableTrade ? scope.CopyOrReturnExistingCopy(propertyToCopy, () => mutableTrade.CopyToIMutableTrade())
		            : scope.CopyOrReturnExistingCopy(propertyToCopy, (propertyToCopy as IImmutableTrade).InvalidOperationWhenNull().CopyToIMutableTrade)).ToList());
		        // The protocol follows the single-reference rule: null stays null, and otherwise
		        // the mutable or immutable branch picks the copy method.
		        var operatesOnProtocolCopiedList = current.OperatesOnProtocol == null ? null
		            :  current.OperatesOnProtocol is IMutableProtocol mutableProtocol ? scope.CopyOrReturnExistingCopy(current.OperatesOnProtocol, () => mutableProtocol.CopyToIMutableProtocol())
		                : scope.CopyOrReturnExistingCopy(current.OperatesOnProtocol, (current.OperatesOnProtocol as IImmutableProtocol).InvalidOperationWhenNull().CopyToIMutableProtocol);
		        // All values are gathered before any is assigned, and each assignment goes through
		        // the public setter, which writes the backing field; when the instance is
		        // returned, every property except Template has been set.
		        mutableFunctionPoint._additionalProperties = additionalpropertiesCopiedList;
		        mutableFunctionPoint._iri = _iriCopiedList;
		        mutableFunctionPoint.Comment = commentCopiedList;
		        mutableFunctionPoint.Description = descriptionCopiedList;
		        mutableFunctionPoint.GroupAddress = groupAddressCopiedList;
		        mutableFunctionPoint.Ipv6Multicast = ipv6MulticastCopiedList;
		        mutableFunctionPoint.NonKNXmappingAddress = nonKNXmappingAddressCopiedList;
		        mutableFunctionPoint.Readable = readableCopiedList;
		        mutableFunctionPoint.SecurityMode = securityModeCopiedList;
		        mutableFunctionPoint.Title = titleCopiedList;
		        mutableFunctionPoint.Writable = writableCopiedList;
		        mutableFunctionPoint.ActsOnPhenomenonQualityKind = actsOnPhenomenonQualityKindCopiedList;
		        mutableFunctionPoint.AdjustsEquipmentQualityKind = adjustsEquipmentQualityKindCopiedList;
		        mutableFunctionPoint.DatapointType = datapointTypeCopiedList;
		        mutableFunctionPoint.Groups = groupsCopiedList;
		        mutableFunctionPoint.HasOperationKind = hasOperationKindCopiedList;
		        mutableFunctionPoint.HasQualityKind = hasQualityKindCopiedList;
		        mutableFunctionPoint.HasTagSet = hasTagSetCopiedList;
		        mutableFunctionPoint.IsStatusOf = isStatusOfCopiedList;
		        mutableFunctionPoint.MeasuresEquipmentQualityKind = measuresEquipmentQualityKindCopiedList;
		        mutableFunctionPoint.ObservesPhenomenonQualityKind = observesPhenomenonQualityKindCopiedList;
		        mutableFunctionPoint.OperatesForTrade = operatesForTradeCopiedList;
		        mutableFunctionPoint.OperatesOnProtocol = operatesOnProtocolCopiedList;
		        return mutableFunctionPoint;
		    }
		}

		/// <summary>
		/// The immutable conversion is delegated entirely to
		/// ImmutableFunctionPoint.CopyFromIMutableFunctionPoint, with this instance as its source.
		/// </summary>
		public IImmutableFunctionPoint CopyToIImmutableFunctionPoint()
		{
		    return ImmutableFunctionPoint.CopyFromIMutableFunctionPoint(this);
		}

		/// <summary>
		/// The explicit implementations below satisfy the copy methods inherited from
		/// IMutableAspect, the two IMutableThing interfaces and ICodeGeneratedMutableEntity; each
		/// one forwards to a typed copy method, so every one of these calls produces a function
		/// point.
		/// </summary>
		En5009062.Core.IImmutableAspect En5009062.Core.IMutableAspect.CopyToIImmutableAspect()
		{
		    return CopyToIImmutableFunctionPoint();
		}

		En5009062.Core.IMutableAspect En5009062.Core.IMutableAspect.CopyToIMutableAspect()
		{
		    return CopyToIMutableFunctionPoint();
		}

		/// <summary>
		/// The En5009062.Core IMutableThing pair forwards to the same two methods as the aspect
		/// pair above.
		/// </summary>
		En5009062.Core.IImmutableThing En5009062.Core.IMutableThing.CopyToIImmutableThing()
		{
		    return CopyToIImmutableFunctionPoint();
		}

		En5009062.Core.IMutableThing En5009062.Core.IMutableThing.CopyToIMutableThing()
		{
		    return CopyToIMutableFunctionPoint();
		}

		/// <summary>
		/// This IMutableThing belongs to the predefined Owl namespace and is a different interface
		/// from the En5009062.Core one, so it needs its own explicit pair.
		/// </summary>
		global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing()
		{
		    return CopyToIImmutableFunctionPoint();
		}

		global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing()
		{
		    return CopyToIMutableFunctionPoint();
		}

		/// <summary>
		/// These are the generic entry points of ICodeGeneratedMutableEntity, and they return the
		/// same results as the typed methods.
		/// </summary>
		global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity()
		{
		    return CopyToIImmutableFunctionPoint();
		}

		global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity()
		{
		    return CopyToIMutableFunctionPoint();
		}

		/// <summary>
		/// Builds a mutable function point from an immutable one, following the same scope,
		/// registration and assignment order as CopyToIMutableFunctionPoint. The method is internal
		/// and static, so it is reached only from this assembly, with the source passed in.
		/// </summary>
		internal static IMutableFunctionPoint CopyFromIImmutableFunctionPoint(IImmutableFunctionPoint copyFrom)
		{
		    var mutableFunctionPoint = new MutableFunctionPoint();
		    using (var scope = CopyToEntityScope.GetOrCreateScope())
		    {
		        // The immutable source is the key registered here, so a later lookup for that same
		        // object within the scope finds this new instance.
		        scope.RegisterCopy(copyFrom, mutableFunctionPoint);
		        var additionalpropertiesCopiedList = new List<(string, INode)>(copyFrom._additionalProperties);
		        var _iriCopiedList = copyFrom._iri;
		        var commentCopiedList = new List<string>(copyFrom.Comment);
		        var descriptionCopiedList = new List<ILanguageTaggedString>(copyFrom.Description);
		        var groupAddressCopiedList = copyFrom.GroupAddress;
		        var ipv6MulticastCopiedList = copyFrom.Ipv6Multicast;
		        var nonKNXmappingAddressCopiedList = new List<System.Int64>(copyFrom.NonKNXmappingAddress);
		        var readableCopiedList = copyFrom.Readable;
		        var securityModeCopiedList = copyFrom.SecurityMode;
		        var titleCopiedList = new List<ILanguageTaggedString>(copyFrom.Title);
		        var writableCopiedList = copyFrom.Writable;
		        // Elements of the immutable source get no type test; each element's CopyToIMutable
		        // method is bound as a method group and handed to the scope. Its receiver is
		        // evaluated when the delegate is built, before the scope decides whether to call
		        // it.
		        var actsOnPhenomenonQualityKindCopiedList = new List<IPhenomenonQualityKind>(copyFrom.ActsOnPhenomenonQualityKind.Select(propertyToCopy =>  scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutablePhenomenonQualityKind)).ToList());
		        var adjustsEquipmentQualityKindCopiedList = new List<IEquipmentQualityKind>(copyFrom.AdjustsEquipmentQualityKind.Select(propertyToCopy =>  scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipmentQualityKind)).ToList());
		        // A null datapoint type stays null; otherwise its copy method is bound and passed
		        // to the scope, as for list elements.
		        var datapointTypeCopiedList = copyFrom.DatapointType == null ? null
		            : scope.CopyOrReturnExistingCopy(copyFrom.DatapointType, copyFrom.DatapointType.CopyToIMutableDatapointType);
		        var groupsCopiedList = new List<IPoint>(copyFrom.Groups.Select(propertyToCopy =>  scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutablePoint)).ToList());
		        var hasOperationKindCopiedList = new List<IOperationKind>(copyFrom.HasOperationKind.Select(propertyToCopy =>  scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableOperationKind)).ToList());
		        var hasQualityKindCopiedList = new List<IQualityKind>(copyFrom.HasQualityKind.Select(propertyToCopy =>  scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableQualityKind)).ToList());
		        var hasTagSetCopiedList = new List<Unions.IOperationKindOrIQualityKind>(copyFrom.HasTagSet.Select(propertyToCopy =>  scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableOperationKindOrIMutableQualityKind)).ToList());
		        // Each status function point is copied with its own CopyToIMutableFunctionPoint,
		        // which may register further copies in this same scope.
		        var isStatusOfCopiedList = new List<IFunctionPoint>(copyFrom.IsStatusOf.Select(propertyToCopy =>  scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableFunctionPoint)).ToList());
		        var measuresEquipmentQualityKindCopiedList = new List<IEquipmentQualityKind>(copyFrom.MeasuresEquipmentQualityKind.Select(propertyToCopy =>  scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableEquipmentQualityKind)).ToList());
		        var observesPhenomenonQualityKindCopiedList = new List<IPhenomenonQualityKind>(copyFrom.ObservesPhenomenonQualityKind.Select(propertyToCopy =>  scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutablePhenomenonQualityKind)).ToList());
		        var operatesForTradeCopiedList = new List<ITrade>(copyFrom.OperatesForTrade.Select(propertyToCopy =>  scope.CopyOrReturnExistingCopy(propertyToCopy, propertyToCopy.CopyToIMutableTrade)).ToList());
		        // The protocol keeps null as null; otherwise it is copied through the scope like
		        // the datapoint type.
		        var operatesOnProtocolCopiedList = copyFrom.OperatesOnProtocol == null ? null
		            : scope.CopyOrReturnExistingCopy(copyFrom.OperatesOnProtocol, copyFrom.OperatesOnProtocol.CopyToIMutableProtocol);
		        // As in the instance copy, every property except Template is assigned through its
		        // setter before the new instance is returned.
		        mutableFunctionPoint._additionalProperties = additionalpropertiesCopiedList;
		        mutableFunctionPoint._iri = _iriCopiedList;
		        mutableFunctionPoint.Comment = commentCopiedList;
		        mutableFunctionPoint.Description = descriptionCopiedList;
		        mutableFunctionPoint.GroupAddress = groupAddressCopiedList;
		        mutableFunctionPoint.Ipv6Multicast = ipv6MulticastCopiedList;
		        mutableFunctionPoint.NonKNXmappingAddress = nonKNXmappingAddressCopiedList;
		        mutableFunctionPoint.Readable = readableCopiedList;
		        mutableFunctionPoint.SecurityMode = securityModeCopiedList;
		        mutableFunctionPoint.Title = titleCopiedList;
		        mutableFunctionPoint.Writable = writableCopiedList;
		        mutableFunctionPoint.ActsOnPhenomenonQualityKind = actsOnPhenomenonQualityKindCopiedList;
		        mutableFunctionPoint.AdjustsEquipmentQualityKind = adjustsEquipmentQualityKindCopiedList;
		        mutableFunctionPoint.DatapointType = datapointTypeCopiedList;
		        mutableFunctionPoint.Groups = groupsCopiedList;
		        mutableFunctionPoint.HasOperationKind = hasOperationKindCopiedList;
		        mutableFunctionPoint.HasQualityKind = hasQualityKindCopiedList;
		        mutableFunctionPoint.HasTagSet = hasTagSetCopiedList;
		        mutableFunctionPoint.IsStatusOf = isStatusOfCopiedList;
		        mutableFunctionPoint.MeasuresEquipmentQualityKind = measuresEquipmentQualityKindCopiedList;
		        mutableFunctionPoint.ObservesPhenomenonQualityKind = observesPhenomenonQualityKindCopiedList;
		        mutableFunctionPoint.OperatesForTrade = operatesForTradeCopiedList;
		        mutableFunctionPoint.OperatesOnProtocol = operatesOnProtocolCopiedList;
		        return mutableFunctionPoint;
		    }
		}
	}
}
