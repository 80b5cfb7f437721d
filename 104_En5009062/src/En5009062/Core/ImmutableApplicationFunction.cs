/*
 * Holds one entity that attributes map to an RDF class IRI, with string and language-tagged
 * literals, a list of extra (name, RDF node) pairs and collections of linked entities, all fixed
 * after construction since every setter is private. Every read of a property except Number and
 * State goes through KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked instead of returning the
 * field directly. CopyToIImmutableApplicationFunction and CopyFromIMutableApplicationFunction
 * build a new instance through the private constructor and share one CopyToEntityScope while
 * copying linked entities. CopyToIMutableApplicationFunction hands the work to
 * MutableApplicationFunction, and the explicit interface members send every base-typed copy call
 * to these two typed methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.Kim.Predefined.Owl;
using Ontology.Cyteza;
using VDS.RDF;
using Cyteza.Kim.Common;
using En5009062.Tag;
namespace En5009062.Core
{
	/// <summary>
	/// The Iri attribute ties the class to its RDF class. On the properties below, each Iri
	/// attribute gives the predicate, and LiteralType appears only on Comment, Description, Number,
	/// State and Title, the properties that hold literals instead of entities or raw pairs.
	/// </summary>
	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#ApplicationFunction")]
	public class ImmutableApplicationFunction : UniqueKimInstance ,IImmutableApplicationFunction
	{
		/// <summary>
		/// Unlike the other properties, this one is a list of raw pairs: a string and a VDS.RDF
		/// INode, kept as given and not typed further.
		/// </summary>
		[Order(98)]
		[Iri("http://iot.cyteza.org/_additionalProperties")]
		public IReadOnlyCollection<(String, INode)> _additionalProperties { get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(additionalproperties); } private set { additionalproperties = value;}}
		/// <summary>
		/// Backing field written only by the constructor or by a copy method through the private
		/// setter; the getter above never returns it directly but passes it through the helper.
		/// </summary>
		private IReadOnlyCollection<(String, INode)> additionalproperties;
		/// <summary>
		/// The entity's own identifier as a plain string, copied by reference in both copy methods,
		/// which works because strings cannot change.
		/// </summary>
		[Order(107)]
		[Iri("http://iot.cyteza.org/_iri")]
		public String _iri { get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(iri); } private set { iri = value;}}
		private String iri;
		[Order(116)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public IReadOnlyCollection<String> Comment { get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(comment); } private set { comment = value;}}
		private IReadOnlyCollection<String> comment;
		[Order(126)]
		[Iri("http://purl.org/dc/terms/description")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public IReadOnlyCollection<ILanguageTaggedString> Description { get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(description); } private set { description = value;}}
		private IReadOnlyCollection<ILanguageTaggedString> description;
		/// <summary>
		/// Number and State are the only properties whose getters return the field without the
		/// helper, so they read back exactly what was stored, null included.
		/// </summary>
		[Order(136)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public String Number { get { return number; } private set { number = value;}}
		private String number;
		[Order(146)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
		[LiteralType("http://www.w3.org/2001/XMLSchema#string")]
		public String State { get { return state; } private set { state = value;}}
		private String state;
		[Order(156)]
		[Iri("http://purl.org/dc/terms/title")]
		[LiteralType("http://www.w3.org/2000/01/rdf-schema#Literal")]
		public IReadOnlyCollection<ILanguageTaggedString> Title { get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(title); } private set { title = value;}}
		private IReadOnlyCollection<ILanguageTaggedString> title;
		[Order(166)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind")]
		public IReadOnlyCollection<IImmutablePhenomenonQualityKind> ActsOnPhenomenonQualityKind { get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(actsOnPhenomenonQualityKind); } private set { actsOnPhenomenonQualityKind = value;}}
		private IReadOnlyCollection<IImmutablePhenomenonQualityKind> actsOnPhenomenonQualityKind;
		/// <summary>
		/// Explicit implementation that exposes the immutable collection under the base interface's
		/// element type. It returns the public property, so the helper still applies, and it relies
		/// on IReadOnlyCollection being covariant in its element type.
		/// </summary>
		IReadOnlyCollection<IPhenomenonQualityKind> IApplicationFunction.ActsOnPhenomenonQualityKind { get { return ActsOnPhenomenonQualityKind; } }
		[Order(178)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind")]
		public IReadOnlyCollection<IImmutableEquipmentQualityKind> AdjustsEquipmentQualityKind { get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(adjustsEquipmentQualityKind); } private set { adjustsEquipmentQualityKind = value;}}
		private IReadOnlyCollection<IImmutableEquipmentQualityKind> adjustsEquipmentQualityKind;
		IReadOnlyCollection<IEquipmentQualityKind> IApplicationFunction.AdjustsEquipmentQualityKind { get { return AdjustsEquipmentQualityKind; } }
		[Order(190)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#groups")]
		public IReadOnlyCollection<IImmutablePoint> Groups { get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(groups); } private set { groups = value;}}
		private IReadOnlyCollection<IImmutablePoint> groups;
		/// <summary>
		/// Groups is exposed to the IAspect interface and not to IApplicationFunction as the other
		/// linked collections are.
		/// </summary>
		IReadOnlyCollection<IPoint> IAspect.Groups { get { return Groups; } }
		[Order(202)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasFunctionPoint")]
		public IReadOnlyCollection<IImmutableFunctionPoint> HasFunctionPoint { get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(hasFunctionPoint); } private set { hasFunctionPoint = value;}}
		private IReadOnlyCollection<IImmutableFunctionPoint> hasFunctionPoint;
		IReadOnlyCollection<IFunctionPoint> IApplicationFunction.HasFunctionPoint { get { return HasFunctionPoint; } }
		[Order(214)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]
		public IReadOnlyCollection<IImmutableQualityKind> HasQualityKind { get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(hasQualityKind); } private set { hasQualityKind = value;}}
		private IReadOnlyCollection<IImmutableQualityKind> hasQualityKind;
		IReadOnlyCollection<IQualityKind> IApplicationFunction.HasQualityKind { get { return HasQualityKind; } }
		[Order(226)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind")]
		public IReadOnlyCollection<IImmutableEquipmentQualityKind> MeasuresEquipmentQualityKind { get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(measuresEquipmentQualityKind); } private set { measuresEquipmentQualityKind = value;}}
		private IReadOnlyCollection<IImmutableEquipmentQualityKind> measuresEquipmentQualityKind;
		IReadOnlyCollection<IEquipmentQualityKind> IApplicationFunction.MeasuresEquipmentQualityKind { get { return MeasuresEquipmentQualityKind; } }
		[Order(238)]
		[Iri("http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind")]
		public IReadOnlyCollection<IImmutablePhenomenonQualityKind> ObservesPhenomenonQualityKind { get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(observesPhenomenonQualityKind); } private set { observesPhenomenonQualityKind = value;}}
		private IReadOnlyCollection<IImmutablePhenomenonQualityKind> observesPhenomenonQualityKind;
		IReadOnlyCollection<IPhenomenonQualityKind> IApplicationFunction.ObservesPhenomenonQualityKind { get { return ObservesPhenomenonQualityKind; } }
		[Order(250)]
		[Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#operatesForTrade")]
		public IReadOnlyCollection<IImmutableTrade> OperatesForTrade { get { return KimBakeableHelper.MaybeNullForPrototypeOrWhenBaked(operatesForTrade); } private set { operatesForTrade = value;}}
		private IReadOnlyCollection<IImmutableTrade> operatesForTrade;
		/// <summary>
		/// Same pattern as the members above: OperatesForTrade is shown as ITrade elements through
		/// the covariant read-only collection.
		/// </summary>
		IReadOnlyCollection<ITrade> IApplicationFunction.OperatesForTrade { get { return OperatesForTrade; } }
		/// <inheritdoc />
		public IKimTemplate Template { get; set; }
		/// <summary>
		/// Stores each argument as given, with no null checks and no copying, so a collection
		/// passed in stays shared with the caller. Parameter order must match the assignments
		/// below; numbers and state are plain strings, everything else is a collection.
		/// </summary>
		public ImmutableApplicationFunction
		(
			IReadOnlyCollection<(String, INode)> additionalproperties
			,String iri
			,IReadOnlyCollection<String> comment
			,IReadOnlyCollection<ILanguageTaggedString> description
			,String number
			,String state
			,IReadOnlyCollection<ILanguageTaggedString> title
			,IReadOnlyCollection<IImmutablePhenomenonQualityKind> actsOnPhenomenonQualityKind
			,IReadOnlyCollection<IImmutableEquipmentQualityKind> adjustsEquipmentQualityKind
			,IReadOnlyCollection<IImmutablePoint> groups
			,IReadOnlyCollection<IImmutableFunctionPoint> hasFunctionPoint
			,IReadOnlyCollection<IImmutableQualityKind> hasQualityKind
			,IReadOnlyCollection<IImmutableEquipmentQualityKind> measuresEquipmentQualityKind
			,IReadOnlyCollection<IImmutablePhenomenonQualityKind> observesPhenomenonQualityKind
			,IReadOnlyCollection<IImmutableTrade> operatesForTrade
		)
		{
			// Writes the fields directly, bypassing the private setters, which here do the same
			// thing.
			this.additionalproperties = additionalproperties ;
			this.iri = iri ;
			this.comment = comment ;
			this.description = description ;
			this.number = number ;
			this.state = state ;
			this.title = title ;
			this.actsOnPhenomenonQualityKind = actsOnPhenomenonQualityKind ;
			this.adjustsEquipmentQualityKind = adjustsEquipmentQualityKind ;
			this.groups = groups ;
			this.hasFunctionPoint = hasFunctionPoint ;
			this.hasQualityKind = hasQualityKind ;
			this.measuresEquipmentQualityKind = measuresEquipmentQualityKind ;
			this.observesPhenomenonQualityKind = observesPhenomenonQualityKind ;
			this.operatesForTrade = operatesForTrade ;
		}
		/// <summary>
		/// Used only by the copy methods, which start from an empty instance and fill every field
		/// through the private setters once all copies are ready.
		/// </summary>
		private ImmutableApplicationFunction()
		{
		}
		/// <inheritdoc />
		public IImmutableApplicationFunction CopyToIImmutableApplicationFunction()
		{
			// The source is this instance; copyTo is the fresh result that gets registered before
			// any linked entity is copied.
			var copyFrom = this;
			var copyTo = new ImmutableApplicationFunction();
			// The scope is disposed at the end of the using block, including when a copy throws;
			// whether it is new or reused from an outer copy depends on GetOrCreateScope.
			using (var __copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
			{
				// Registering the source-to-target pair before copying any linked entity means
				// lookups made through CopyOrReturnExistingCopy during those copies already see
				// this pair.
				__copyToEntityScope.RegisterCopy(copyFrom, copyTo);
				// ToList builds a new list, so the copy does not share its list with the source,
				// though the pairs and INode references inside are the same objects. If the getter
				// returns null, ToList throws ArgumentNullException.
				var _additionalProperties_copy1 = new System.Collections.ObjectModel.ReadOnlyCollection<(string, VDS.RDF.INode)>(copyFrom._additionalProperties.ToList());
				var iri_copy2 = copyFrom._iri;
				// Comment, Description and Title get the same treatment: a new read-only wrapper
				// over a new list holding the same element references.
				var Comment_copy3 = new System.Collections.ObjectModel.ReadOnlyCollection<string>(copyFrom.Comment.ToList());
				var Description_copy4 = new System.Collections.ObjectModel.ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description.ToList());
				// Number and State are single strings read straight from the fields, so null
				// values carry over unchanged.
				var Number_copy5 = copyFrom.Number;
				var State_copy6 = copyFrom.State;
				var Title_copy7 = new System.Collections.ObjectModel.ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title.ToList());
				// Each linked entity goes through CopyOrReturnExistingCopy with the entity as key
				// and its own typed copy method as the way to build a copy. ToList forces every
				// copy to run now, while the scope is still open, rather than lazily after the
				// using block ends.
				var ActsOnPhenomenonQualityKind_copy8 = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind>(copyFrom.ActsOnPhenomenonQualityKind.Select((propertyToCopy) => (((__copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy), propertyToCopy.CopyToIImmutablePhenomenonQualityKind))))).ToList());
				var AdjustsEquipmentQualityKind_copy9 = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind>(copyFrom.AdjustsEquipmentQualityKind.Select((propertyToCopy) => (((__copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy), propertyToCopy.CopyToIImmutableEquipmentQualityKind))))).ToList());
				// Groups, HasFunctionPoint, HasQualityKind, the two equipment quality kind lists,
				// ObservesPhenomenonQualityKind and OperatesForTrade follow the same per-element
				// pattern, each with its own typed copy method.
				var Groups_copy10 = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutablePoint>(copyFrom.Groups.Select((propertyToCopy) => (((__copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy), propertyToCopy.CopyToIImmutablePoint))))).ToList());
				var HasFunctionPoint_copy11 = new System.Collections.ObjectModel.ReadOnlyCollection<Ontology.Cyteza.IImmutableFunctionPoint>(copyFrom.HasFunctionPoint.Select((propertyToCopy) => (((__copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy), propertyToCopy.CopyToIImmutableFunctionPoint))))).ToList());
				var HasQualityKind_copy12 = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutableQualityKind>(copyFrom.HasQualityKind.Select((propertyToCopy) => (((__copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy), propertyToCopy.CopyToIImmutableQualityKind))))).ToList());
				var MeasuresEquipmentQualityKind_copy13 = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind>(copyFrom.MeasuresEquipmentQualityKind.Select((propertyToCopy) => (((__copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy), propertyToCopy.CopyToIImmutableEquipmentQualityKind))))).ToList());
				var ObservesPhenomenonQualityKind_copy14 = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind>(copyFrom.ObservesPhenomenonQualityKind.Select((propertyToCopy) => (((__copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy), propertyToCopy.CopyToIImmutablePhenomenonQualityKind))))).ToList());
				var OperatesForTrade_copy15 = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutableTrade>(copyFrom.OperatesForTrade.Select((propertyToCopy) => (((__copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy), propertyToCopy.CopyToIImmutableTrade))))).ToList());
				// Assignment waits until every copy above has been made, so copyTo, already
				// visible in the scope, is filled in one pass at the end.
				copyTo._additionalProperties = _additionalProperties_copy1;
				copyTo._iri = iri_copy2;
				copyTo.Comment = Comment_copy3;
				copyTo.Description = Description_copy4;
				copyTo.Number = Number_copy5;
				copyTo.State = State_copy6;
				copyTo.Title = Title_copy7;
				copyTo.ActsOnPhenomenonQualityKind = ActsOnPhenomenonQualityKind_copy8;
				copyTo.AdjustsEquipmentQualityKind = AdjustsEquipmentQualityKind_copy9;
				copyTo.Groups = Groups_copy10;
				copyTo.HasFunctionPoint = HasFunctionPoint_copy11;
				copyTo.HasQualityKind = HasQualityKind_copy12;
				copyTo.MeasuresEquipmentQualityKind = MeasuresEquipmentQualityKind_copy13;
				copyTo.ObservesPhenomenonQualityKind = ObservesPhenomenonQualityKind_copy14;
				copyTo.OperatesForTrade = OperatesForTrade_copy15;
				// Returning inside the using block still disposes the scope before the caller gets
				// the result.
				return copyTo;
			}
		}
		/// <inheritdoc />
		public IMutableApplicationFunction CopyToIMutableApplicationFunction()
		{
			// Builds the mutable form by passing this instance to the static factory on
			// MutableApplicationFunction.
			return MutableApplicationFunction.CopyFromIImmutableApplicationFunction(this);
		}
		/// <summary>
		/// Explicit base-interface copy methods all route to the two typed methods, so a caller
		/// holding any base interface gets an ApplicationFunction copy back.
		/// </summary>
		IImmutableAspect IImmutableAspect.CopyToIImmutableAspect()
		{
			return CopyToIImmutableApplicationFunction();
		}
		IMutableAspect IImmutableAspect.CopyToIMutableAspect()
		{
			return CopyToIMutableApplicationFunction();
		}
		/// <summary>
		/// The unqualified IImmutableThing resolved through the using directives and the fully
		/// qualified Owl IImmutableThing below are separate interfaces, each implemented on its
		/// own.
		/// </summary>
		IImmutableThing IImmutableThing.CopyToIImmutableThing()
		{
			return CopyToIImmutableApplicationFunction();
		}
		IMutableThing IImmutableThing.CopyToIMutableThing()
		{
			return CopyToIMutableApplicationFunction();
		}
		Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIImmutableThing()
		{
			return CopyToIImmutableApplicationFunction();
		}
		Cyteza.Kim.Kim.Predefined.Owl.IMutableThing Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing.CopyToIMutableThing()
		{
			return CopyToIMutableApplicationFunction();
		}
		/// <summary>
		/// The generic code-generated entity interfaces also map onto the typed immutable and
		/// mutable copy methods.
		/// </summary>
		Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToImmutableEntity()
		{
			return CopyToIImmutableApplicationFunction();
		}
		Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity.CopyToMutableEntity()
		{
			return CopyToIMutableApplicationFunction();
		}
		/// <summary>
		/// Builds an immutable instance from a mutable source using the same scope and registration
		/// steps as the immutable copy; the differences lie in how linked entities are converted.
		/// </summary>
		internal static IImmutableApplicationFunction CopyFromIMutableApplicationFunction(IMutableApplicationFunction copyFrom)
		{
			// The new instance is filled only after all copies below are done, as in the immutable
			// copy.
			var copyTo = new ImmutableApplicationFunction();
			using (var __copyToEntityScope = CopyToEntityScope.GetOrCreateScope())
			{
				// The key registered here is the mutable source object, so later lookups in the
				// same scope for that mutable object find this immutable result.
				__copyToEntityScope.RegisterCopy(copyFrom, copyTo);
				// new List over the source gives a copy of the same size that is independent of
				// the mutable source's list, so later edits to that source do not show here. A
				// null source collection throws ArgumentNullException.
				var _additionalProperties_copy1 = new System.Collections.ObjectModel.ReadOnlyCollection<(string, VDS.RDF.INode)>(new System.Collections.Generic.List<(string, VDS.RDF.INode)>(copyFrom._additionalProperties));
				var iri_copy2 = copyFrom._iri;
				var Comment_copy3 = new System.Collections.ObjectModel.ReadOnlyCollection<string>(new System.Collections.Generic.List<string>(copyFrom.Comment));
				var Description_copy4 = new System.Collections.ObjectModel.ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Description));
				var Number_copy5 = copyFrom.Number;
				var State_copy6 = copyFrom.State;
				var Title_copy7 = new System.Collections.ObjectModel.ReadOnlyCollection<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(new System.Collections.Generic.List<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>(copyFrom.Title));
				// Each element is checked first against the mutable interface and, if it matches,
				// converted with its own copy method. Otherwise it is cast to the immutable
				// interface and passed to InvalidOperationWhenNull before its copy method is
				// called. A null element, or one of neither kind, yields null from the as cast and
				// takes that second path.
				var ActsOnPhenomenonQualityKind_copy8 = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind>(copyFrom.ActsOnPhenomenonQualityKind.Select((propertyToCopy) => ((((propertyToCopy is IMutablePhenomenonQualityKind propertyToCopy0) ?  __copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy), propertyToCopy0.CopyToIImmutablePhenomenonQualityKind)   : __copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy),Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull((propertyToCopy as En5009062.Tag.IImmutablePhenomenonQualityKind)).CopyToIImmutablePhenomenonQualityKind))))).ToList());
				var AdjustsEquipmentQualityKind_copy9 = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind>(copyFrom.AdjustsEquipmentQualityKind.Select((propertyToCopy) => ((((propertyToCopy is IMutableEquipmentQualityKind propertyToCopy0) ?  __copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy), propertyToCopy0.CopyToIImmutableEquipmentQualityKind)   : __copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy),Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull((propertyToCopy as En5009062.Tag.IImmutableEquipmentQualityKind)).CopyToIImmutableEquipmentQualityKind))))).ToList());
				// Groups uses IMutablePoint and IImmutablePoint for the same two-way check; the
				// lists below follow the pattern with their own interface pairs.
				var Groups_copy10 = new System.Collections.ObjectModel.ReadOnlyCollection<IImmutablePoint>(copyFrom.Groups.Select((propertyToCopy) => ((((propertyToCopy is IMutablePoint propertyToCopy0) ?  __copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy), propertyToCopy0.CopyToIImmutablePoint)   : __copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy),Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull((propertyToCopy as IImmutablePoint)).CopyToIImmutablePoint))))).ToList());
				var HasFunctionPoint_copy11 = new System.Collections.ObjectModel.ReadOnlyCollection<Ontology.Cyteza.IImmutableFunctionPoint>(copyFrom.HasFunctionPoint.Select((propertyToCopy) => ((((propertyToCopy is IMutableFunctionPoint propertyToCopy0) ?  __copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy), propertyToCopy0.CopyToIImmutableFunctionPoint)   : __copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy),Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull((propertyToCopy as Ontology.Cyteza.IImmutableFunctionPoint)).CopyToIImmutableFunctionPoint))))).ToList());
				var HasQualityKind_copy12 = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutableQualityKind>(copyFrom.HasQualityKind.Select((propertyToCopy) => ((((propertyToCopy is IMutableQualityKind propertyToCopy0) ?  __copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy), propertyToCopy0.CopyToIImmutableQualityKind)   : __copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy),Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull((propertyToCopy as En5009062.Tag.IImmutableQualityKind)).CopyToIImmutableQualityKind))))).ToList());
				var MeasuresEquipmentQualityKind_copy13 = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutableEquipmentQualityKind>(copyFrom.MeasuresEquipmentQualityKind.Select((propertyToCopy) => ((((propertyToCopy is IMutableEquipmentQualityKind propertyToCopy0) ?  __copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy), propertyToCopy0.CopyToIImmutableEquipmentQualityKind)   : __copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy),Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull((propertyToCopy as En5009062.Tag.IImmutableEquipmentQualityKind)).CopyToIImmutableEquipmentQualityKind))))).ToList());
				var ObservesPhenomenonQualityKind_copy14 = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutablePhenomenonQualityKind>(copyFrom.ObservesPhenomenonQualityKind.Select((propertyToCopy) => ((((propertyToCopy is IMutablePhenomenonQualityKind propertyToCopy0) ?  __copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy), propertyToCopy0.CopyToIImmutablePhenomenonQualityKind)   : __copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy),Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull((propertyToCopy as En5009062.Tag.IImmutablePhenomenonQualityKind)).CopyToIImmutablePhenomenonQualityKind))))).ToList());
				// In every branch the original element, not its cast form, is the key passed to
				// CopyOrReturnExistingCopy, so the same source object maps to a single copy within
				// the scope.
				var OperatesForTrade_copy15 = new System.Collections.ObjectModel.ReadOnlyCollection<En5009062.Tag.IImmutableTrade>(copyFrom.OperatesForTrade.Select((propertyToCopy) => ((((propertyToCopy is IMutableTrade propertyToCopy0) ?  __copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy), propertyToCopy0.CopyToIImmutableTrade)   : __copyToEntityScope.CopyOrReturnExistingCopy((propertyToCopy),Cyteza.Kim.Common.NullableHelper.InvalidOperationWhenNull((propertyToCopy as En5009062.Tag.IImmutableTrade)).CopyToIImmutableTrade))))).ToList());
				// All fields are set at once here, mirroring the immutable copy, so copyTo stays
				// empty while linked entities are being copied.
				copyTo._additionalProperties = _additionalProperties_copy1;
				copyTo._iri = iri_copy2;
				copyTo.Comment = Comment_copy3;
				copyTo.Description = Description_copy4;
				copyTo.Number = Number_copy5;
				copyTo.State = State_copy6;
				copyTo.Title = Title_copy7;
				copyTo.ActsOnPhenomenonQualityKind = ActsOnPhenomenonQualityKind_copy8;
				copyTo.AdjustsEquipmentQualityKind = AdjustsEquipmentQualityKind_copy9;
				copyTo.Groups = Groups_copy10;
				copyTo.HasFunctionPoint = HasFunctionPoint_copy11;
				copyTo.HasQualityKind = HasQualityKind_copy12;
				copyTo.MeasuresEquipmentQualityKind = MeasuresEquipmentQualityKind_copy13;
				copyTo.ObservesPhenomenonQualityKind = ObservesPhenomenonQualityKind_copy14;
				copyTo.OperatesForTrade = OperatesForTrade_copy15;
				// The result is returned as the immutable interface, and the scope is disposed on
				// the way out.
				return copyTo;
			}
		}
	}
}
