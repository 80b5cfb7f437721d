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

namespace Ontology.Cyteza
{
    public partial interface IChannel : global::En5009062.Core.IAsset, global::En5009062.Core.IFunctionality, global::En5009062.Core.IThing
    {
        IReadOnlyCollection<global::En5009062.Core.IFunctionalBlock> Comprises { get; }
    }

    public partial interface IDatapointType : global::En5009062.Core.IThing
    {
        Int64 DptBitSizeMax { get; }
        Int64 DptMajorNumber { get; }
        Int64? DptMinorNumber { get; }
        IReadOnlyCollection<global::Ontology.Cyteza.IDatapointTypeField> IsAssembledWith { get; }
    }

    public partial interface IDatapointTypeField : global::En5009062.Core.IThing
    {
        long? FieldIndex { get; }
        string FieldName { get; }
        float? FieldResolution { get; }
        long? FieldSize { get; }
        string FieldStringSchema { get; }
        string FieldType { get; }
        IReadOnlyCollection<global::Cyteza.Kim.Kim.Predefined.Owl.IThing> Includes { get; }
        IReadOnlyCollection<global::Ontology.Cyteza.IDatapointTypeField> IncludesCounter { get; }
        IReadOnlyCollection<global::Ontology.Cyteza.IDatapointType> IncludesDPT { get; }
        IReadOnlyCollection<global::Ontology.Cyteza.IDatapointTypeField> IncludesDPTField { get; }
        IReadOnlyCollection<global::Cyteza.Kim.Kim.Predefined.Owl.IThing> IncludesDigit { get; }
        IReadOnlyCollection<global::Cyteza.Kim.Kim.Predefined.Owl.IThing> IncludesKVPair { get; }
        IReadOnlyCollection<global::Cyteza.Kim.Kim.Predefined.Owl.IThing> IncludesReservedBit { get; }
        global::Schema.Qudt.IUnit Unit { get; }
    }

    public partial interface IFunctionPoint : global::En5009062.Core.IAspect, global::En5009062.Core.IThing
    {
        IReadOnlyCollection<global::En5009062.Tag.IPhenomenonQualityKind> ActsOnPhenomenonQualityKind { get; }
        IReadOnlyCollection<global::En5009062.Tag.IEquipmentQualityKind> AdjustsEquipmentQualityKind { get; }
        IReadOnlyCollection<string> Comment { get; }
        global::Ontology.Cyteza.IDatapointType DatapointType { get; }
        System.Int64 GroupAddress { get; }
        IReadOnlyCollection<global::En5009062.Tag.IOperationKind> HasOperationKind { get; }
        IReadOnlyCollection<global::En5009062.Tag.IQualityKind> HasQualityKind { get; }
        IReadOnlyCollection<global::Unions.IOperationKindOrIQualityKind> HasTagSet { get; }
        System.String Ipv6Multicast { get; }
        IReadOnlyCollection<global::Ontology.Cyteza.IFunctionPoint> IsStatusOf { get; }
        IReadOnlyCollection<global::En5009062.Tag.IEquipmentQualityKind> MeasuresEquipmentQualityKind { get; }
        IReadOnlyCollection<System.Int64> NonKNXmappingAddress { get; }
        IReadOnlyCollection<global::En5009062.Tag.IPhenomenonQualityKind> ObservesPhenomenonQualityKind { get; }
        IReadOnlyCollection<global::En5009062.Tag.ITrade> OperatesForTrade { get; }
        global::En5009062.Tag.IProtocol OperatesOnProtocol { get; }
        System.Boolean? Readable { get; }
        System.String SecurityMode { get; }
        System.Boolean? Writable { get; }
    }

    public partial interface IImmutableChannel : global::Ontology.Cyteza.IChannel, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity, global::En5009062.Core.IImmutableAsset, global::En5009062.Core.IImmutableFunctionality, global::En5009062.Core.IImmutableSoftware, global::En5009062.Core.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing
    {
        new IReadOnlyCollection<System.ValueTuple<String, global::VDS.RDF.INode>> _additionalProperties { get; }
        new String _iri { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableFunctionalBlock> Comprises { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableAsset> ContainsAsset { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableActionpoint> HasActionpoint { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableDatapoint> HasDatapoint { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableEventpoint> HasEventpoint { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutablePoint> HasPoint { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableApplicationFunction> IsApplicableFunctionalityOf { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableDatapoint> IsComposedBy { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableDatapoint> IsComposedByInput { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableDatapoint> IsComposedByOutput { get; }
        global::Ontology.Cyteza.IImmutableChannel CopyToIImmutableChannel();
        global::Ontology.Cyteza.IMutableChannel CopyToIMutableChannel();
    }

    public partial interface IImmutableDatapointType : global::Ontology.Cyteza.IDatapointType, global::En5009062.Core.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing
    {
        new System.Collections.Generic.IReadOnlyCollection<(System.String, global::VDS.RDF.INode)> _additionalProperties { get; }
        new System.String _iri { get; }
        new System.Collections.Generic.IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; }
        new System.Int64 DptBitSizeMax { get; }
        new System.Int64 DptMajorNumber { get; }
        new System.Int64? DptMinorNumber { get; }
        new System.Collections.Generic.IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; }
        new System.Collections.Generic.IReadOnlyCollection<global::Ontology.Cyteza.IImmutableDatapointTypeField> IsAssembledWith { get; }
        global::Ontology.Cyteza.IImmutableDatapointType CopyToIImmutableDatapointType();
        global::Ontology.Cyteza.IMutableDatapointType CopyToIMutableDatapointType();
    }

    public partial interface IImmutableDatapointTypeField : global::Ontology.Cyteza.IDatapointTypeField, global::En5009062.Core.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing
    {
        new IReadOnlyCollection<ValueTuple<string, global::VDS.RDF.INode>> _additionalProperties { get; }
        new string _iri { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; }
        new long? FieldIndex { get; }
        new string FieldName { get; }
        new float? FieldResolution { get; }
        new long? FieldSize { get; }
        new string FieldStringSchema { get; }
        new string FieldType { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing> Includes { get; }
        new IReadOnlyCollection<global::Ontology.Cyteza.IImmutableDatapointTypeField> IncludesCounter { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing> IncludesDigit { get; }
        new IReadOnlyCollection<global::Ontology.Cyteza.IImmutableDatapointType> IncludesDPT { get; }
        new IReadOnlyCollection<global::Ontology.Cyteza.IImmutableDatapointTypeField> IncludesDPTField { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing> IncludesKVPair { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing> IncludesReservedBit { get; }
        new global::Schema.Qudt.IImmutableUnit Unit { get; }
        global::Ontology.Cyteza.IImmutableDatapointTypeField CopyToIImmutableDatapointTypeField();
        global::Ontology.Cyteza.IMutableDatapointTypeField CopyToIMutableDatapointTypeField();
    }

    public partial interface IImmutableFunctionPoint : global::Ontology.Cyteza.IFunctionPoint, global::En5009062.Core.IImmutableAspect, global::En5009062.Core.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.IKimBakeable
    {
        new IReadOnlyCollection<(string, global::VDS.RDF.INode)> _additionalProperties { get; }
        new string _iri { get; }
        new IReadOnlyCollection<string> Comment { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; }
        new long GroupAddress { get; }
        new string Ipv6Multicast { get; }
        new IReadOnlyCollection<long> NonKNXmappingAddress { get; }
        new bool? Readable { get; }
        new string SecurityMode { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; }
        new bool? Writable { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutablePhenomenonQualityKind> ActsOnPhenomenonQualityKind { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutableEquipmentQualityKind> AdjustsEquipmentQualityKind { get; }
        new global::Ontology.Cyteza.IImmutableDatapointType DatapointType { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutablePoint> Groups { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutableOperationKind> HasOperationKind { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutableQualityKind> HasQualityKind { get; }
        new IReadOnlyCollection<global::Unions.IImmutableOperationKindOrIImmutableQualityKind> HasTagSet { get; }
        new IReadOnlyCollection<global::Ontology.Cyteza.IImmutableFunctionPoint> IsStatusOf { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutableEquipmentQualityKind> MeasuresEquipmentQualityKind { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutablePhenomenonQualityKind> ObservesPhenomenonQualityKind { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutableTrade> OperatesForTrade { get; }
        new global::En5009062.Tag.IImmutableProtocol OperatesOnProtocol { get; }
        new global::Cyteza.Kim.Kim.Predefined.IKimTemplate Template { get; }
        global::Ontology.Cyteza.IImmutableFunctionPoint CopyToIImmutableFunctionPoint();
        global::Ontology.Cyteza.IMutableFunctionPoint CopyToIMutableFunctionPoint();
    }

    public partial interface IMutableChannel : global::Ontology.Cyteza.IChannel, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::En5009062.Core.IMutableAsset, global::En5009062.Core.IMutableFunctionality, global::En5009062.Core.IMutableSoftware, global::En5009062.Core.IMutableThing, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing
    {
        new IList<(string, global::VDS.RDF.INode)> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        new IList<global::En5009062.Core.IFunctionalBlock> Comprises { get; set; }
        new IList<global::En5009062.Core.IAsset> ContainsAsset { get; set; }
        new IList<global::En5009062.Core.IActionpoint> HasActionpoint { get; set; }
        new IList<global::En5009062.Core.IDatapoint> HasDatapoint { get; set; }
        new IList<global::En5009062.Core.IEventpoint> HasEventpoint { get; set; }
        new IList<global::En5009062.Core.IPoint> HasPoint { get; set; }
        new IList<global::En5009062.Core.IApplicationFunction> IsApplicableFunctionalityOf { get; set; }
        new IList<global::En5009062.Core.IDatapoint> IsComposedBy { get; set; }
        new IList<global::En5009062.Core.IDatapoint> IsComposedByInput { get; set; }
        new IList<global::En5009062.Core.IDatapoint> IsComposedByOutput { get; set; }
        global::Ontology.Cyteza.IImmutableChannel CopyToIImmutableChannel();
        global::Ontology.Cyteza.IMutableChannel CopyToIMutableChannel();
    }

    public partial interface IMutableDatapointType : global::Ontology.Cyteza.IDatapointType, global::En5009062.Core.IMutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing
    {
        new IList<ValueTuple<string, global::VDS.RDF.INode>> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new Int64 DptBitSizeMax { get; set; }
        new Int64 DptMajorNumber { get; set; }
        new Int64? DptMinorNumber { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        new IList<global::Ontology.Cyteza.IDatapointTypeField> IsAssembledWith { get; set; }
        global::Ontology.Cyteza.IImmutableDatapointType CopyToIImmutableDatapointType();
        global::Ontology.Cyteza.IMutableDatapointType CopyToIMutableDatapointType();
    }

    public partial interface IMutableDatapointTypeField : global::Ontology.Cyteza.IDatapointTypeField, global::En5009062.Core.IMutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing
    {
        new IList<(string, global::VDS.RDF.INode)> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new long? FieldIndex { get; set; }
        new string FieldName { get; set; }
        new float? FieldResolution { get; set; }
        new long? FieldSize { get; set; }
        new string FieldStringSchema { get; set; }
        new string FieldType { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        new IList<global::Cyteza.Kim.Kim.Predefined.Owl.IThing> Includes { get; set; }
        new IList<global::Ontology.Cyteza.IDatapointTypeField> IncludesCounter { get; set; }
        new IList<global::Cyteza.Kim.Kim.Predefined.Owl.IThing> IncludesDigit { get; set; }
        new IList<global::Ontology.Cyteza.IDatapointType> IncludesDPT { get; set; }
        new IList<global::Ontology.Cyteza.IDatapointTypeField> IncludesDPTField { get; set; }
        new IList<global::Cyteza.Kim.Kim.Predefined.Owl.IThing> IncludesKVPair { get; set; }
        new IList<global::Cyteza.Kim.Kim.Predefined.Owl.IThing> IncludesReservedBit { get; set; }
        new global::Schema.Qudt.IUnit Unit { get; set; }
        global::Ontology.Cyteza.IImmutableDatapointTypeField CopyToIImmutableDatapointTypeField();
        global::Ontology.Cyteza.IMutableDatapointTypeField CopyToIMutableDatapointTypeField();
    }

    public partial interface IMutableFunctionPoint : global::Ontology.Cyteza.IFunctionPoint, global::En5009062.Core.IMutableAspect, global::En5009062.Core.IMutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::Cyteza.Kim.Kim.Predefined.IKimBakeable
    {
        new System.Collections.Generic.IList<(string, global::VDS.RDF.INode)> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new System.Collections.Generic.IList<string> Comment { get; set; }
        new System.Collections.Generic.IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new System.Int64 GroupAddress { get; set; }
        new System.String Ipv6Multicast { get; set; }
        new System.Collections.Generic.IList<System.Int64> NonKNXmappingAddress { get; set; }
        new System.Boolean? Readable { get; set; }
        new System.String SecurityMode { get; set; }
        new System.Collections.Generic.IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        new System.Boolean? Writable { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Tag.IPhenomenonQualityKind> ActsOnPhenomenonQualityKind { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Tag.IEquipmentQualityKind> AdjustsEquipmentQualityKind { get; set; }
        new global::Ontology.Cyteza.IDatapointType DatapointType { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Core.IPoint> Groups { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Tag.IOperationKind> HasOperationKind { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Tag.IQualityKind> HasQualityKind { get; set; }
        new System.Collections.Generic.IList<global::Unions.IOperationKindOrIQualityKind> HasTagSet { get; set; }
        new System.Collections.Generic.IList<global::Ontology.Cyteza.IFunctionPoint> IsStatusOf { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Tag.IEquipmentQualityKind> MeasuresEquipmentQualityKind { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Tag.IPhenomenonQualityKind> ObservesPhenomenonQualityKind { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Tag.ITrade> OperatesForTrade { get; set; }
        new global::En5009062.Tag.IProtocol OperatesOnProtocol { get; set; }
        new global::Cyteza.Kim.Kim.Predefined.IKimTemplate Template { get; set; }
        global::Ontology.Cyteza.IImmutableFunctionPoint CopyToIImmutableFunctionPoint();
        global::Ontology.Cyteza.IMutableFunctionPoint CopyToIMutableFunctionPoint();
    }
}
