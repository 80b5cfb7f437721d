/*
 * Defines a mutable tag-vocabulary entity that holds an IRI, extra RDF properties, language-tagged
 * descriptions and titles, links to an equipment type, a phenomenon type and a quantity kind, and
 * lists of localities and tags. Values come in through the public constructor or the property
 * setters. They are read back either directly as lists or, through explicit interface members, as
 * fresh read-only snapshots. Copying to a new mutable instance runs inside a copy scope in a fixed
 * order. The source and the empty result are registered first, then every linked entity is copied
 * through that scope, and only then are the result's properties assigned. Copying to the immutable
 * form is handed to ImmutableQualityKind.
 */
namespace En5009062.Tag
{
#nullable enable

using System.Collections.Generic;
using System.Linq;
using global::System.Runtime.Serialization;
using global::Cyteza.Kim.Common;
using global::Cyteza.Kim.Common.TaggedString.Interfaces;
using global::Cyteza.Kim.Kim;
using global::Cyteza.Kim.Kim.AttributeAnnotations;
using global::Cyteza.Kim.Kim.Predefined;
using global::VDS.RDF;

/// <summary>
/// QualityKind within the tag vocabulary.
/// </summary>
[global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#QualityKind")]
public partial class MutableQualityKind : UniqueKimInstance, IMutableQualityKind
{
	/// <summary>
	/// Leaves every backing field null; only the two copy methods below use it, and both assign
	/// every property before returning the instance.
	/// </summary>
	private MutableQualityKind() {}

	/// <summary>
	/// Stores each argument as given: lists are kept by reference, not copied, so later changes to
	/// a caller's list show through this instance and the other way round.
	/// </summary>
	public MutableQualityKind(IList<(string, INode)> additionalproperties, string iri, IList<ILanguageTaggedString> description, IList<ILanguageTaggedString> title, IEquipmentType hasEquipmentType, IList<ILocality> hasLocality, IPhenomenonType hasPhenomenonType, IQuantityKind hasQuantityKind, IList<global::Unions.IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind> hasTag) {
		this.additionalproperties = additionalproperties;
		this.iri = iri;
		this.description = description;
		this.title = title;
		this.hasEquipmentType = hasEquipmentType;
		this.hasLocality = hasLocality;
		this.hasPhenomenonType = hasPhenomenonType;
		this.hasQuantityKind = hasQuantityKind;
		this.hasTag = hasTag;
	}

	/// <summary>
	/// Nullable backing field; the public getter passes it through Required with a fixed number
	/// rather than returning it directly, the same pattern the other list getters and the IRI
	/// getter follow.
	/// </summary>
	private IList<(string, INode)>? additionalproperties;

	/// <summary>
	/// Collection of additional properties for a model which are derived from
	/// another model. It serves as a holder for one or more properties which relate
	/// to the added model and are inherited from the original model.
	/// </summary>
	[global::Cyteza.Kim.Kim.AttributeAnnotations.Order(74)]
	[global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://iot.cyteza.org/_additionalProperties")]
	public IList<(string, INode)> _additionalProperties { get => this.additionalproperties.Required(null, 78); set => this.additionalproperties = value; }

	/// <summary>
	/// Builds a new list from the current items, so the read-only view is a snapshot: later edits
	/// to the mutable list do not appear in it, and nothing done to the snapshot reaches this
	/// instance.
	/// </summary>
	IReadOnlyCollection<(string, INode)> En5009062.Core.IThing._additionalProperties => new List<(string, INode)>(this._additionalProperties);

	private string? iri;

	/// <summary>
	/// Internationalized Resource Identifier in text representation
	/// </summary>
	[global::Cyteza.Kim.Kim.AttributeAnnotations.Order(86)]
	[global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://iot.cyteza.org/_iri")]
	public string _iri { get => this.iri.Required(null, 90); set => this.iri = value; }

	string En5009062.Core.IThing._iri => this._iri;

	private IList<ILanguageTaggedString>? description;

	/// <summary>
	/// Held by resource that is being described
	/// Recommended best practice is define a short description using a property
	/// such as rdf:label, and to use this property only for a longer description.
	/// </summary>
	[global::Cyteza.Kim.Kim.AttributeAnnotations.Order(98)]
	[global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://purl.org/dc/terms/description")]
	[global::Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
	public IList<ILanguageTaggedString> Description
	{
		get => this.description.Required(null, 103);
		set => this.description = value;
	}

	/// <summary>
	/// Same snapshot behaviour as the additional-properties view; the tagged-string elements
	/// themselves are shared, not copied.
	/// </summary>
	IReadOnlyCollection<ILanguageTaggedString> En5009062.Core.IThing.Description => new List< ILanguageTaggedString >(this.Description);

	private IList<ILanguageTaggedString>? title;

	/// <summary>
	/// Held by resource that is being described
	/// Recommended best practice is for title to be limited to 5 words or less
	/// </summary>
	[global::Cyteza.Kim.Kim.AttributeAnnotations.Order(111)]
	[global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://purl.org/dc/terms/title")]
	[global::Cyteza.Kim.Kim.AttributeAnnotations.LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
	public IList<ILanguageTaggedString> Title
	{
		get => this.title.Required(null, 116);
		set => this.title = value;
	}

	IReadOnlyCollection<ILanguageTaggedString> En5009062.Core.IThing.Title => new List< ILanguageTaggedString >(this.Title);

	/// <summary>
	/// Unlike the list fields, the three single links carry no nullable annotation and their
	/// getters return the field without Required, so a null stored here is returned as null and the
	/// copy methods carry it over unchanged.
	/// </summary>
	private IEquipmentType hasEquipmentType;

	/// <summary>
	/// 7.6.1: hasEquipmentType [1..1]: EquipmentType: Establish the type of equipment
	/// </summary>
	[global::Cyteza.Kim.Kim.AttributeAnnotations.Order(124)]
	[global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasEquipmentType")]
	public IEquipmentType HasEquipmentType { get => this.hasEquipmentType; set => this.hasEquipmentType = value; }

	/// <summary>
	/// Returns the same linked object, not a copy, unlike the list-valued interface members, which
	/// hand out new lists.
	/// </summary>
	IEquipmentType En5009062.Tag.IQualityKind.HasEquipmentType => this.HasEquipmentType;

	private IList<ILocality>? hasLocality;

	/// <summary>
	/// 7.6.3: hasLocality [0..*]: Locality: Establish relative locality.
	/// </summary>
	[global::Cyteza.Kim.Kim.AttributeAnnotations.Order(136)]
	[global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocality")]
	public IList<ILocality> HasLocality { get => this.hasLocality.Required(null, 140); set => this.hasLocality = value; }

	/// <summary>
	/// A new list of the same locality references, so adding to or removing from it leaves
	/// HasLocality untouched.
	/// </summary>
	IReadOnlyCollection<ILocality> En5009062.Tag.IQualityKind.HasLocality => new List< ILocality >(this.HasLocality);

	private IPhenomenonType hasPhenomenonType;

	/// <summary>
	/// 7.6.2: hasPhenomenonType [1..1]: PhenomenonType: Establish the phenomenon
	/// type
	/// </summary>
	[global::Cyteza.Kim.Kim.AttributeAnnotations.Order(148)]
	[global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasPhenomenonType")]
	public IPhenomenonType HasPhenomenonType { get => this.hasPhenomenonType; set => this.hasPhenomenonType = value; }

	IPhenomenonType En5009062.Tag.IQualityKind.HasPhenomenonType => this.HasPhenomenonType;

	private IQuantityKind hasQuantityKind;

	/// <summary>
	/// 7.6.5: hasQuantityKind [1..1]: QuantityKind: Establish the quantity kind.
	/// </summary>
	[global::Cyteza.Kim.Kim.AttributeAnnotations.Order(160)]
	[global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasQuantityKind")]
	public IQuantityKind HasQuantityKind { get => this.hasQuantityKind; set => this.hasQuantityKind = value; }

	IQuantityKind En5009062.Tag.IQualityKind.HasQuantityKind => this.HasQuantityKind;

	private IList<global::Unions.IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind>? hasTag;

	/// <summary>
	/// 7.5.3.3: hasTag [1..*]: From 7.9: EquipmentType, Locality, PhenomenonType,
	/// QuantityKind Link 7 tag and observable properties represented by annotation
	/// properties.
	/// </summary>
	[global::Cyteza.Kim.Kim.AttributeAnnotations.Order(172)]
	[global::Cyteza.Kim.Kim.AttributeAnnotations.Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasTag")]
	public IList<global::Unions.IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind> HasTag
	{
		get => this.hasTag.Required(null, 176);
		set => this.hasTag = value;
	}

	/// <summary>
	/// Snapshot of the tag list with the union-typed elements shared by reference.
	/// </summary>
	IReadOnlyCollection<global::Unions.IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind> En5009062.Tag.IQualityKind.HasTag => new List< global::Unions.IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind >(this.HasTag);

	/// <summary>
	/// Copy all properties of MutableQualityKind to a new instance of IMutableQualityKind
	/// </summary>
	public IMutableQualityKind CopyToIMutableQualityKind()
	{
		// Reads go through the public getters, so each list getter's Required call is applied to
		// the source.
		var copyFrom = this;
		var result = new MutableQualityKind();

		// The using declaration disposes the scope when the method returns, after all linked
		// entities have been copied.
		using var scope = CopyToEntityScope.GetOrCreateScope();

		// The source-to-result pair is recorded before any linked entity is copied, so any copy
		// made through this scope in the steps below runs after this pair has been registered with
		// it.
		scope.RegisterCopy(copyFrom, result);
		// Only the list containers are new: tuples and tagged strings keep the same references.
		// The IRI string is shared as well, and strings cannot change.
		var additionalProperties = new List<(string, INode)>(copyFrom._additionalProperties);
		var iri = copyFrom._iri;
		var description = new List< ILanguageTaggedString >(copyFrom.Description);
		var title = new List< ILanguageTaggedString >(copyFrom.Title);
		// A null link stays null. Otherwise the scope receives the source and a method group, not
		// a finished copy. A mutable source supplies its own CopyToIMutableEquipmentType. Anything
		// else is cast to the immutable interface and passed through InvalidOperationWhenNull
		// before its copy method is selected. The phenomenon type and quantity kind repeat this
		// shape.
		IEquipmentType @hasEquipmentType = copyFrom.HasEquipmentType is null ? null : scope.CopyOrReturnExistingCopy<IEquipmentType, IMutableEquipmentType>(copyFrom.HasEquipmentType, copyFrom.HasEquipmentType is IMutableEquipmentType castHasEquipmentTypeToMutable ? castHasEquipmentTypeToMutable.CopyToIMutableEquipmentType : (copyFrom.HasEquipmentType as IImmutableEquipmentType).InvalidOperationWhenNull(null, 208).CopyToIMutableEquipmentType);
		// Each locality goes through the scope in source order. ToList runs the Select at once, so
		// all copying happens while the scope is open. A source with two localities yields a new
		// list of two entries in the same order.
		var @hasLocality = new List< ILocality >(copyFrom.HasLocality.Select(propertyToCopy => scope.CopyOrReturnExistingCopy<ILocality, IMutableLocality>(propertyToCopy, propertyToCopy is IMutableLocality castPropertyToCopyToMutable ? castPropertyToCopyToMutable.CopyToIMutableLocality : (propertyToCopy as IImmutableLocality).InvalidOperationWhenNull(null, 214).CopyToIMutableLocality)).ToList());
		IPhenomenonType @hasPhenomenonType = copyFrom.HasPhenomenonType is null ? null : scope.CopyOrReturnExistingCopy<IPhenomenonType, IMutablePhenomenonType>(copyFrom.HasPhenomenonType, copyFrom.HasPhenomenonType is IMutablePhenomenonType castHasPhenomenonTypeToMutable ? castHasPhenomenonTypeToMutable.CopyToIMutablePhenomenonType : (copyFrom.HasPhenomenonType as IImmutablePhenomenonType).InvalidOperationWhenNull(null, 223).CopyToIMutablePhenomenonType);
		IQuantityKind @hasQuantityKind = copyFrom.HasQuantityKind is null ? null : scope.CopyOrReturnExistingCopy<IQuantityKind, IMutableQuantityKind>(copyFrom.HasQuantityKind, copyFrom.HasQuantityKind is IMutableQuantityKind castHasQuantityKindToMutable ? castHasQuantityKindToMutable.CopyToIMutableQuantityKind : (copyFrom.HasQuantityKind as IImmutableQuantityKind).InvalidOperationWhenNull(null, 230).CopyToIMutableQuantityKind);
		// Tags are union-typed, so the mutable test and both copy delegates use the union
		// interfaces. As with localities, three source tags give three result entries in the same
		// order.
		var @hasTag = new List< global::Unions.IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind >(copyFrom.HasTag.Select(propertyToCopy => scope.CopyOrReturnExistingCopy<global::Unions.IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind, global::Unions.IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind>(propertyToCopy, propertyToCopy is global::Unions.IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind castPropertyToCopyToMutable ? castPropertyToCopyToMutable.CopyToIMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind : (propertyToCopy as global::Unions.IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind).InvalidOperationWhenNull(null, 236).CopyToIMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind)).ToList());

		// Assignment waits until every copy above has finished; the setters store these new lists
		// directly, so the result shares no list container with the source.
		result._additionalProperties = additionalProperties;
		result._iri = iri;
		result.Description = description;
		result.Title = title;
		result.HasEquipmentType = @hasEquipmentType;
		result.HasLocality = @hasLocality;
		result.HasPhenomenonType = @hasPhenomenonType;
		result.HasQuantityKind = @hasQuantityKind;
		result.HasTag = @hasTag;
		return result;
	}

	/// <summary>
	/// Copy all properties of MutableQualityKind to a new instance of IImmutableQualityKind
	/// </summary>
	public IImmutableQualityKind CopyToIImmutableQualityKind()
	{
		var copyFrom = this;
		// Conversion to the immutable form is left entirely to ImmutableQualityKind; no copy scope
		// is opened in this method.
		return ImmutableQualityKind.CopyFromIMutableQualityKind(copyFrom);
	}

	/// <summary>
	/// Every inherited copy contract here and below is answered by one of the two public copy
	/// methods, so a change to copy behaviour belongs in those methods, not in these forwarding
	/// members.
	/// </summary>
	IImmutableTagSet IMutableTagSet.CopyToIImmutableTagSet() => this.CopyToIImmutableQualityKind();
	IMutableTagSet IMutableTagSet.CopyToIMutableTagSet() => this.CopyToIMutableQualityKind();

	global::Unions.IImmutableOperationKindOrIImmutableQualityKind global::Unions.IMutableOperationKindOrIMutableQualityKind.CopyToIImmutableOperationKindOrIImmutableQualityKind() => this.CopyToIImmutableQualityKind();
	global::Unions.IMutableOperationKindOrIMutableQualityKind global::Unions.IMutableOperationKindOrIMutableQualityKind.CopyToIMutableOperationKindOrIMutableQualityKind() => this.CopyToIMutableQualityKind();

	En5009062.Core.IImmutableThing En5009062.Core.IMutableThing.CopyToIImmutableThing() => this.CopyToIImmutableQualityKind();
	En5009062.Core.IMutableThing En5009062.Core.IMutableThing.CopyToIMutableThing() => this.CopyToIMutableQualityKind();

	global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIImmutableThing() => this.CopyToIImmutableQualityKind();
	global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IMutableThing.CopyToIMutableThing() => this.CopyToIMutableQualityKind();

	global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToImmutableEntity() => this.CopyToIImmutableQualityKind();
	global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity.CopyToMutableEntity() => this.CopyToIMutableQualityKind();


	/// <summary>
	/// Builds a mutable instance from an immutable source with the same steps and ordering as
	/// CopyToIMutableQualityKind.
	/// </summary>
	internal static IMutableQualityKind CopyFromIImmutableQualityKind(IImmutableQualityKind copyFrom)
	{
		var result = new MutableQualityKind();

		using var scope = CopyToEntityScope.GetOrCreateScope();

		// Registered before any link is copied, as in the mutable copy.
		scope.RegisterCopy(copyFrom, result);
		var additionalProperties = new List<(string, INode)>(copyFrom._additionalProperties);
		var iri = copyFrom._iri;
		var description = new List< ILanguageTaggedString >(copyFrom.Description);
		var title = new List< ILanguageTaggedString >(copyFrom.Title);
		// Because the source's links are already typed as immutable, each link's own copy method
		// goes straight to the scope: there is no mutable test and no cast through
		// InvalidOperationWhenNull. The scope's first type argument names the immutable interface,
		// unlike the mutable copy.
		IEquipmentType @hasEquipmentType = copyFrom.HasEquipmentType is null ? null : scope.CopyOrReturnExistingCopy<IImmutableEquipmentType, IMutableEquipmentType>(copyFrom.HasEquipmentType, copyFrom.HasEquipmentType.CopyToIMutableEquipmentType);
		var @hasLocality = new List< ILocality >(copyFrom.HasLocality.Select(propertyToCopy => scope.CopyOrReturnExistingCopy<IImmutableLocality, IMutableLocality>(propertyToCopy, propertyToCopy.CopyToIMutableLocality)).ToList());
		IPhenomenonType @hasPhenomenonType = copyFrom.HasPhenomenonType is null ? null : scope.CopyOrReturnExistingCopy<IImmutablePhenomenonType, IMutablePhenomenonType>(copyFrom.HasPhenomenonType, copyFrom.HasPhenomenonType.CopyToIMutablePhenomenonType);
		IQuantityKind @hasQuantityKind = copyFrom.HasQuantityKind is null ? null : scope.CopyOrReturnExistingCopy<IImmutableQuantityKind, IMutableQuantityKind>(copyFrom.HasQuantityKind, copyFrom.HasQuantityKind.CopyToIMutableQuantityKind);
		// Materialised at once, as in the mutable copy, so each tag is copied before the scope is
		// disposed.
		var @hasTag = new List< global::Unions.IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind >(copyFrom.HasTag.Select(propertyToCopy => scope.CopyOrReturnExistingCopy<global::Unions.IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind, global::Unions.IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind>(propertyToCopy, propertyToCopy.CopyToIMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind)).ToList());

		// Properties are set only after all linked copies exist, matching the order in the mutable
		// copy.
		result._additionalProperties = additionalProperties;
		result._iri = iri;
		result.Description = description;
		result.Title = title;
		result.HasEquipmentType = @hasEquipmentType;
		result.HasLocality = @hasLocality;
		result.HasPhenomenonType = @hasPhenomenonType;
		result.HasQuantityKind = @hasQuantityKind;
		result.HasTag = @hasTag;
		return result;
	}
}
#nullable restore
}
