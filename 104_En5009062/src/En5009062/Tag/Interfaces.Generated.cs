/*
 * Interfaces of the generated classes that the classes of this namespace implement and that were
 * not in the code base: each declares the members its classes implement for it (derived from the
 * classes).
 */
#pragma warning disable CS0108
using System.Collections.Generic;
using VDS.RDF;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Unions;

namespace En5009062.Tag
{
    public partial interface IEquipmentQualityKind : global::En5009062.Core.IThing, global::En5009062.Tag.IQualityKind
    {
    }

    public partial interface IEquipmentType : global::En5009062.Core.IThing
    {
    }

    public partial interface IImmutableQuantityKind : global::En5009062.Tag.IQuantityKind, global::En5009062.Core.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity, global::En5009062.Tag.IImmutableTag, global::Unions.IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind
    {
        new IReadOnlyCollection<ValueTuple<string, global::VDS.RDF.INode>> _additionalProperties { get; }
        new string _iri { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; }
        global::En5009062.Tag.IImmutableQuantityKind CopyToIImmutableQuantityKind();
        global::En5009062.Tag.IMutableQuantityKind CopyToIMutableQuantityKind();
    }

    public partial interface IImmutableStateType : global::En5009062.Tag.IStateType, global::En5009062.Core.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity, global::En5009062.Tag.IImmutableTag
    {
        new IReadOnlyCollection<ValueTuple<string, global::VDS.RDF.INode>> _additionalProperties { get; }
        new string _iri { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; }
        global::En5009062.Tag.IImmutableStateType CopyToIImmutableStateType();
        global::En5009062.Tag.IMutableStateType CopyToIMutableStateType();
    }

    public partial interface IImmutableTag : global::En5009062.Tag.ITag, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing, global::En5009062.Core.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity
    {
        global::En5009062.Tag.IImmutableTag CopyToIImmutableTag();
        global::En5009062.Tag.IMutableTag CopyToIMutableTag();
        new IReadOnlyCollection<(string, global::VDS.RDF.INode)> _additionalProperties { get; }
        new string _iri { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; }
    }

    public partial interface IImmutableTagSet : global::En5009062.Tag.ITagSet, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing, global::En5009062.Core.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity
    {
        global::En5009062.Tag.IImmutableTagSet CopyToIImmutableTagSet();
        global::En5009062.Tag.IMutableTagSet CopyToIMutableTagSet();
        new IReadOnlyCollection<(string, global::VDS.RDF.INode)> _additionalProperties { get; }
        new string _iri { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; }
    }

    public partial interface IImmutableTrade : global::En5009062.Tag.ITrade, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing, global::En5009062.Core.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity, global::En5009062.Tag.IImmutableTag
    {
        new IReadOnlyCollection<(string, global::VDS.RDF.INode)> _additionalProperties { get; }
        new string _iri { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; }
        global::En5009062.Tag.IImmutableTrade CopyToIImmutableTrade();
        global::En5009062.Tag.IMutableTrade CopyToIMutableTrade();
    }

    public partial interface ILocality : global::En5009062.Core.IThing
    {
    }

    public partial interface ILocationUsage : global::En5009062.Core.IThing
    {
    }

    public partial interface IMutableEquipmentQualityKind : global::En5009062.Tag.IEquipmentQualityKind, global::En5009062.Core.IMutableThing, global::En5009062.Tag.IMutableQualityKind, global::En5009062.Tag.IMutableTagSet, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::Unions.IMutableOperationKindOrIMutableQualityKind
    {
        new IList<ValueTuple<string, global::VDS.RDF.INode>> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        new global::En5009062.Tag.IEquipmentType HasEquipmentType { get; set; }
        new IList<global::En5009062.Tag.ILocality> HasLocality { get; set; }
        new global::En5009062.Tag.IPhenomenonType HasPhenomenonType { get; set; }
        new global::En5009062.Tag.IQuantityKind HasQuantityKind { get; set; }
        new IList<global::Unions.IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind> HasTag { get; set; }
        global::En5009062.Tag.IImmutableEquipmentQualityKind CopyToIImmutableEquipmentQualityKind();
        global::En5009062.Tag.IMutableEquipmentQualityKind CopyToIMutableEquipmentQualityKind();
    }

    public partial interface IMutableEquipmentType : global::En5009062.Tag.IEquipmentType, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::Unions.IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind, global::En5009062.Tag.IMutableTag, global::En5009062.Core.IMutableThing, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing
    {
        new IList<(string, global::VDS.RDF.INode)> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        global::En5009062.Tag.IImmutableEquipmentType CopyToIImmutableEquipmentType();
        global::En5009062.Tag.IMutableEquipmentType CopyToIMutableEquipmentType();
    }

    public partial interface IMutableLocality : global::En5009062.Tag.ILocality, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::Unions.IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind, global::En5009062.Tag.IMutableTag, global::En5009062.Core.IMutableThing, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing
    {
        new IList<(string, global::VDS.RDF.INode)> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        global::En5009062.Tag.IImmutableLocality CopyToIImmutableLocality();
        global::En5009062.Tag.IMutableLocality CopyToIMutableLocality();
    }

    public partial interface IMutableLocationUsage : global::En5009062.Tag.ILocationUsage, global::En5009062.Core.IMutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::En5009062.Tag.IMutableTag, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing
    {
        new IList<(string, global::VDS.RDF.INode)> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        global::En5009062.Tag.IImmutableLocationUsage CopyToIImmutableLocationUsage();
        global::En5009062.Tag.IMutableLocationUsage CopyToIMutableLocationUsage();
    }

    public partial interface IMutableOperationKind : global::En5009062.Tag.IOperationKind, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::En5009062.Core.IMutableThing, global::En5009062.Tag.IMutableTagSet, global::Unions.IMutableOperationKindOrIMutableQualityKind
    {
        new IList<(string, global::VDS.RDF.INode)> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        new global::En5009062.Tag.IOrigin HasOrigin { get; set; }
        new IList<global::En5009062.Tag.IPointFunctionType> HasPointFunctionType { get; set; }
        new global::En5009062.Tag.IPointOperation? HasPointOperation { get; set; }
        new IList<global::En5009062.Tag.IStateType> HasStateType { get; set; }
        new IList<global::En5009062.Tag.IQualityKind> RefersTo { get; set; }
        new IList<global::En5009062.Tag.IStateType> RelatesToStateType { get; set; }
        global::En5009062.Tag.IImmutableOperationKind CopyToIImmutableOperationKind();
        global::En5009062.Tag.IMutableOperationKind CopyToIMutableOperationKind();
    }

    public partial interface IMutableOrigin : global::En5009062.Tag.IOrigin, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::En5009062.Core.IMutableThing, global::En5009062.Tag.IMutableTag
    {
        new IList<System.ValueTuple<string, global::VDS.RDF.INode>> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        global::En5009062.Tag.IImmutableOrigin CopyToIImmutableOrigin();
        global::En5009062.Tag.IMutableOrigin CopyToIMutableOrigin();
    }

    public partial interface IMutablePhenomenonQualityKind : global::En5009062.Tag.IPhenomenonQualityKind, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::En5009062.Tag.IMutableQualityKind, global::En5009062.Tag.IMutableTagSet, global::En5009062.Core.IMutableThing, global::Unions.IMutableOperationKindOrIMutableQualityKind
    {
        new IList<ValueTuple<string, global::VDS.RDF.INode>> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        new global::En5009062.Tag.IEquipmentType HasEquipmentType { get; set; }
        new IList<global::En5009062.Tag.ILocality> HasLocality { get; set; }
        new global::En5009062.Tag.IPhenomenonType HasPhenomenonType { get; set; }
        new global::En5009062.Tag.IQuantityKind HasQuantityKind { get; set; }
        new IList<global::Unions.IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind> HasTag { get; set; }
        global::En5009062.Tag.IImmutablePhenomenonQualityKind CopyToIImmutablePhenomenonQualityKind();
        global::En5009062.Tag.IMutablePhenomenonQualityKind CopyToIMutablePhenomenonQualityKind();
    }

    public partial interface IMutablePhenomenonType : global::En5009062.Tag.IPhenomenonType, global::En5009062.Core.IMutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::En5009062.Tag.IMutableTag, global::Unions.IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind
    {
        new System.Collections.Generic.IList<System.ValueTuple<string, global::VDS.RDF.INode>> _additionalProperties { get; set; }
        new System.String _iri { get; set; }
        new System.Collections.Generic.IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new System.Collections.Generic.IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        global::En5009062.Tag.IImmutablePhenomenonType CopyToIImmutablePhenomenonType();
        global::En5009062.Tag.IMutablePhenomenonType CopyToIMutablePhenomenonType();
    }

    public partial interface IMutablePointFunctionType : global::En5009062.Tag.IPointFunctionType, global::En5009062.Core.IMutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::En5009062.Tag.IMutableTag
    {
        new System.Collections.Generic.IList<System.ValueTuple<string, global::VDS.RDF.INode>> _additionalProperties { get; set; }
        new System.String _iri { get; set; }
        new System.Collections.Generic.IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new System.Collections.Generic.IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        global::En5009062.Tag.IImmutablePointFunctionType CopyToIImmutablePointFunctionType();
        global::En5009062.Tag.IMutablePointFunctionType CopyToIMutablePointFunctionType();
    }

    public partial interface IMutablePointInterface : global::En5009062.Tag.IPointInterface, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::En5009062.Tag.IMutableTag, global::En5009062.Core.IMutableThing
    {
        new IList<(string, global::VDS.RDF.INode)> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        global::En5009062.Tag.IImmutablePointInterface CopyToIImmutablePointInterface();
        global::En5009062.Tag.IMutablePointInterface CopyToIMutablePointInterface();
    }

    public partial interface IMutablePointOperation : global::En5009062.Tag.IPointOperation, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::En5009062.Tag.IMutableTag, global::En5009062.Core.IMutableThing
    {
        new IList<(string, global::VDS.RDF.INode)> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        global::En5009062.Tag.IImmutablePointOperation CopyToIImmutablePointOperation();
        global::En5009062.Tag.IMutablePointOperation CopyToIMutablePointOperation();
    }

    public partial interface IMutableProtocol : global::En5009062.Tag.IProtocol, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::En5009062.Tag.IMutableTag, global::En5009062.Core.IMutableThing
    {
        new IList<(string, global::VDS.RDF.INode)> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        global::En5009062.Tag.IImmutableProtocol CopyToIImmutableProtocol();
        global::En5009062.Tag.IMutableProtocol CopyToIMutableProtocol();
    }

    public partial interface IMutableQualityKind : global::En5009062.Tag.IQualityKind, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::En5009062.Core.IMutableThing, global::En5009062.Tag.IMutableTagSet, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::Unions.IMutableOperationKindOrIMutableQualityKind
    {
        global::En5009062.Tag.IImmutableQualityKind CopyToIImmutableQualityKind();
        global::En5009062.Tag.IMutableQualityKind CopyToIMutableQualityKind();
        new IList<(string, global::VDS.RDF.INode)> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        new global::En5009062.Tag.IEquipmentType HasEquipmentType { get; set; }
        new IList<global::En5009062.Tag.ILocality> HasLocality { get; set; }
        new global::En5009062.Tag.IPhenomenonType HasPhenomenonType { get; set; }
        new global::En5009062.Tag.IQuantityKind HasQuantityKind { get; set; }
        new IList<global::Unions.IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind> HasTag { get; set; }
    }

    public partial interface IMutableQuantityKind : global::En5009062.Tag.IQuantityKind, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::Unions.IMutableEquipmentTypeOrIMutableLocalityOrIMutablePhenomenonTypeOrIMutableQuantityKind, global::En5009062.Tag.IMutableTag, global::En5009062.Core.IMutableThing, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing
    {
        new IList<ValueTuple<string, global::VDS.RDF.INode>> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        global::En5009062.Tag.IImmutableQuantityKind CopyToIImmutableQuantityKind();
        global::En5009062.Tag.IMutableQuantityKind CopyToIMutableQuantityKind();
    }

    public partial interface IMutableStateType : global::En5009062.Tag.IStateType, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::En5009062.Tag.IMutableTag, global::En5009062.Core.IMutableThing, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing
    {
        new IList<ValueTuple<string, global::VDS.RDF.INode>> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        global::En5009062.Tag.IImmutableStateType CopyToIImmutableStateType();
        global::En5009062.Tag.IMutableStateType CopyToIMutableStateType();
    }

    public partial interface IMutableTag : global::En5009062.Tag.ITag, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::En5009062.Core.IMutableThing, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing
    {
        global::En5009062.Tag.IImmutableTag CopyToIImmutableTag();
        global::En5009062.Tag.IMutableTag CopyToIMutableTag();
        new IList<ValueTuple<string, global::VDS.RDF.INode>> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
    }

    public partial interface IMutableTagSet : global::En5009062.Tag.ITagSet, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::En5009062.Core.IMutableThing
    {
        global::En5009062.Tag.IImmutableTagSet CopyToIImmutableTagSet();
        global::En5009062.Tag.IMutableTagSet CopyToIMutableTagSet();
        new IList<(string, global::VDS.RDF.INode)> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
    }

    public partial interface IMutableTrade : global::En5009062.Tag.ITrade, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::En5009062.Core.IMutableThing, global::En5009062.Tag.IMutableTag
    {
        new IList<(string, global::VDS.RDF.INode)> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        global::En5009062.Tag.IImmutableTrade CopyToIImmutableTrade();
        global::En5009062.Tag.IMutableTrade CopyToIMutableTrade();
    }

    public partial interface IOperationKind : global::En5009062.Core.IThing
    {
        global::En5009062.Tag.IOrigin HasOrigin { get; }
        IReadOnlyCollection<global::En5009062.Tag.IPointFunctionType> HasPointFunctionType { get; }
        global::En5009062.Tag.IPointOperation? HasPointOperation { get; }
        IReadOnlyCollection<global::En5009062.Tag.IStateType> HasStateType { get; }
        IReadOnlyCollection<global::En5009062.Tag.IQualityKind> RefersTo { get; }
        IReadOnlyCollection<global::En5009062.Tag.IStateType> RelatesToStateType { get; }
    }

    public partial interface IOrigin : global::En5009062.Core.IThing
    {
    }

    public partial interface IPhenomenonQualityKind : global::En5009062.Tag.IQualityKind, global::En5009062.Core.IThing
    {
    }

    public partial interface IPhenomenonType : global::En5009062.Core.IThing
    {
    }

    public partial interface IPointFunctionType : global::En5009062.Core.IThing
    {
    }

    public partial interface IPointInterface : global::En5009062.Core.IThing
    {
    }

    public partial interface IPointOperation : global::En5009062.Core.IThing
    {
    }

    public partial interface IProtocol : global::En5009062.Core.IThing
    {
    }

    public partial interface IQualityKind : global::En5009062.Core.IThing
    {
        global::En5009062.Tag.IEquipmentType HasEquipmentType { get; }
        IReadOnlyCollection<global::En5009062.Tag.ILocality> HasLocality { get; }
        global::En5009062.Tag.IPhenomenonType HasPhenomenonType { get; }
        global::En5009062.Tag.IQuantityKind HasQuantityKind { get; }
        IReadOnlyCollection<global::Unions.IEquipmentTypeOrILocalityOrIPhenomenonTypeOrIQuantityKind> HasTag { get; }
    }

    public partial interface IQuantityKind : global::En5009062.Core.IThing
    {
    }

    public partial interface IStateType : global::En5009062.Core.IThing
    {
    }

    public partial interface ITag : global::En5009062.Core.IThing
    {
    }

    public partial interface ITagSet : global::En5009062.Core.IThing
    {
    }

    public partial interface ITrade : global::En5009062.Core.IThing
    {
    }
}
