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

namespace En5009062.Core
{
    public partial interface IActionpoint : global::En5009062.Core.IPoint, global::En5009062.Core.IThing
    {
    }

    public partial interface IEventpoint : global::En5009062.Core.IPoint, global::En5009062.Core.IThing
    {
    }

    public partial interface IImmutableDatapoint : global::En5009062.Core.IDatapoint, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity, global::Cyteza.Kim.Kim.Predefined.IImmutableKimEntity, global::En5009062.Core.IImmutablePoint, global::En5009062.Core.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.IKimBakeable
    {
        new IReadOnlyCollection<(string, global::VDS.RDF.INode?)>? _additionalProperties { get; }
        new string? _iri { get; }
        new IReadOnlyCollection<string>? Comment { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>? Description { get; }
        new long? InterfaceObjectType { get; }
        new double? Maximum { get; }
        new double? Minimum { get; }
        new IReadOnlyCollection<long>? NonKNXmappingAddress { get; }
        new IReadOnlyCollection<string>? PointName { get; }
        new long? PropertyIdentifier { get; }
        new bool? Readable { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString>? Title { get; }
        new bool? Writable { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutablePhenomenonQualityKind>? ActsOnPhenomenonQualityKind { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutableEquipmentQualityKind>? AdjustsEquipmentQualityKind { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableFunctionalBlock>? Composes { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableFunctionalBlock>? ComposesInput { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableFunctionalBlock>? ComposesOutput { get; }
        new IReadOnlyCollection<global::Ontology.Cyteza.IImmutableDatapointType>? DatapointType { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutableOperationKind>? HasOperationKind { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutablePointInterface>? HasPointInterface { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutableQualityKind>? HasQualityKind { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableDatapoint>? HasStatus { get; }
        new IReadOnlyCollection<global::Unions.IImmutableOperationKindOrIImmutableQualityKind>? HasTagSet { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableDatapoint>? Influences { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableDatapoint>? IsChangedValueOf { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableDatapoint>? IsDescriptionOf { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableDatapoint>? IsHeartBeatOf { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableDatapoint>? IsMetaDataOf { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableDatapoint>? IsMinimalRepetitionTimeOf { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutableEquipmentQualityKind>? MeasuresEquipmentQualityKind { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutablePhenomenonQualityKind>? ObservesPhenomenonQualityKind { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutableTrade>? OperatesForTrade { get; }
        new global::En5009062.Tag.IImmutableProtocol? OperatesOnProtocol { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableDatapoint>? Overrides { get; }
        new global::Cyteza.Kim.Kim.Predefined.IKimTemplate? Template { get; }
        global::En5009062.Core.IImmutableDatapoint CopyToIImmutableDatapoint();
        global::En5009062.Core.IMutableDatapoint CopyToIMutableDatapoint();
    }

    public partial interface IImmutableDevice : global::En5009062.Core.IDevice, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing, global::En5009062.Core.IImmutableAsset, global::En5009062.Core.IImmutableEquipment, global::En5009062.Core.IImmutableThing
    {
        global::En5009062.Core.IImmutableDevice CopyToIImmutableDevice();
        global::En5009062.Core.IMutableDevice CopyToIMutableDevice();
        new IReadOnlyCollection<(string, global::VDS.RDF.INode)> _additionalProperties { get; }
        new String _iri { get; }
        new System.String AssignedTrade { get; }
        new IReadOnlyCollection<System.String> Comment { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; }
        new System.String Firmware { get; }
        new System.String Hardware { get; }
        new System.String IndividualAddress { get; }
        new System.String InstallationHints { get; }
        new System.Nullable<System.DateTime> LastDownloaded { get; }
        new System.Nullable<System.DateTime> LastModified { get; }
        new System.String SerialNumber { get; }
        new System.String State { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutablePhenomenonQualityKind> ActsOnPhenomenonQualityKind { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutableEquipmentQualityKind> AdjustsEquipmentQualityKind { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableAsset> ContainsAsset { get; }
        new IReadOnlyCollection<global::Ontology.Cyteza.IImmutableChannel> HasChannel { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableEquipment> HasPart { get; }
        new global::En5009062.Core.IImmutableProduct HasProduct { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableGateway> HasProxy { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutableQualityKind> HasQualityKind { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableApplicationProgram> Hosts { get; }
        new IReadOnlyCollection<global::En5009062.Loc.IImmutableLocation> IsEquipmentOf { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutableEquipmentQualityKind> MeasuresEquipmentQualityKind { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutablePhenomenonQualityKind> ObservesPhenomenonQualityKind { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableFunctionalBlock> SupportsFunctionalBlock { get; }
    }

    public partial interface IImmutableEquipment : global::En5009062.Core.IEquipment, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing, global::En5009062.Core.IImmutableAsset, global::En5009062.Core.IImmutableThing
    {
        global::En5009062.Core.IImmutableEquipment CopyToIImmutableEquipment();
        global::En5009062.Core.IMutableEquipment CopyToIMutableEquipment();
        new IReadOnlyCollection<ValueTuple<string, global::VDS.RDF.INode>> _additionalProperties { get; }
        new string _iri { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutablePhenomenonQualityKind> ActsOnPhenomenonQualityKind { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutableEquipmentQualityKind> AdjustsEquipmentQualityKind { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableAsset> ContainsAsset { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableEquipment> HasPart { get; }
        new global::En5009062.Core.IImmutableProduct HasProduct { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutableQualityKind> HasQualityKind { get; }
        new IReadOnlyCollection<global::En5009062.Loc.IImmutableLocation> IsEquipmentOf { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutableEquipmentQualityKind> MeasuresEquipmentQualityKind { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutablePhenomenonQualityKind> ObservesPhenomenonQualityKind { get; }
    }

    public partial interface IImmutableEventpoint : global::En5009062.Core.IEventpoint, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity, global::En5009062.Core.IImmutablePoint, global::En5009062.Core.IImmutableThing
    {
        new IReadOnlyCollection<(string, global::VDS.RDF.INode)> _additionalProperties { get; }
        new string _iri { get; }
        new IReadOnlyCollection<string> Comment { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; }
        global::En5009062.Core.IImmutableEventpoint CopyToIImmutableEventpoint();
        global::En5009062.Core.IMutableEventpoint CopyToIMutableEventpoint();
    }

    public partial interface IImmutableFunctionalBlock : global::En5009062.Core.IFunctionalBlock, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing, global::En5009062.Core.IImmutableAsset, global::En5009062.Core.IImmutableFunctionality, global::En5009062.Core.IImmutableSoftware, global::En5009062.Core.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.IKimBakeable
    {
        new IReadOnlyCollection<(string, global::VDS.RDF.INode)> _additionalProperties { get; }
        new string _iri { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; }
        new long InterfaceObjectType { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableAsset> ContainsAsset { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableActionpoint> HasActionpoint { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableDatapoint> HasDatapoint { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableEventpoint> HasEventpoint { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutablePoint> HasPoint { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableApplicationFunction> IsApplicableFunctionalityOf { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableDatapoint> IsComposedBy { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableDatapoint> IsComposedByInput { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableDatapoint> IsComposedByOutput { get; }
        new global::Cyteza.Kim.Kim.Predefined.IKimTemplate Template { get; }
        global::En5009062.Core.IImmutableFunctionalBlock CopyToIImmutableFunctionalBlock();
        global::En5009062.Core.IMutableFunctionalBlock CopyToIMutableFunctionalBlock();
    }

    public partial interface IImmutableFunctionality : global::En5009062.Core.IFunctionality, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity, global::En5009062.Core.IImmutableAsset, global::En5009062.Core.IImmutableSoftware, global::En5009062.Core.IImmutableThing
    {
        global::En5009062.Core.IImmutableFunctionality CopyToIImmutableFunctionality();
        global::En5009062.Core.IMutableFunctionality CopyToIMutableFunctionality();
        new IReadOnlyCollection<(string, global::VDS.RDF.INode)> _additionalProperties { get; }
        new string _iri { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableAsset> ContainsAsset { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableActionpoint> HasActionpoint { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableDatapoint> HasDatapoint { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableEventpoint> HasEventpoint { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutablePoint> HasPoint { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableApplicationFunction> IsApplicableFunctionalityOf { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableDatapoint> IsComposedBy { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableDatapoint> IsComposedByInput { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableDatapoint> IsComposedByOutput { get; }
    }

    public partial interface IImmutableGateway : global::En5009062.Core.IGateway, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing, global::En5009062.Core.IImmutableAsset, global::En5009062.Core.IImmutableDevice, global::En5009062.Core.IImmutableEquipment, global::En5009062.Core.IImmutableThing
    {
        new IReadOnlyCollection<(string, global::VDS.RDF.INode)> _additionalProperties { get; }
        new string _iri { get; }
        new string AssignedTrade { get; }
        new IReadOnlyCollection<string> Comment { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; }
        new string Firmware { get; }
        new string Hardware { get; }
        new string IndividualAddress { get; }
        new string InstallationHints { get; }
        new DateTime? LastDownloaded { get; }
        new DateTime? LastModified { get; }
        new string SerialNumber { get; }
        new string State { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutablePhenomenonQualityKind> ActsOnPhenomenonQualityKind { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutableEquipmentQualityKind> AdjustsEquipmentQualityKind { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing> Authority { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableAsset> ContainsAsset { get; }
        new IReadOnlyCollection<global::Ontology.Cyteza.IImmutableChannel> HasChannel { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableEquipment> HasPart { get; }
        new global::En5009062.Core.IImmutableProduct HasProduct { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableGateway> HasProxy { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutableQualityKind> HasQualityKind { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableApplicationProgram> Hosts { get; }
        new IReadOnlyCollection<global::En5009062.Loc.IImmutableLocation> IsEquipmentOf { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableDevice> IsProxyFor { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutableEquipmentQualityKind> MeasuresEquipmentQualityKind { get; }
        new IReadOnlyCollection<global::En5009062.Tag.IImmutablePhenomenonQualityKind> ObservesPhenomenonQualityKind { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableFunctionalBlock> SupportsFunctionalBlock { get; }
        global::En5009062.Core.IImmutableGateway CopyToIImmutableGateway();
        global::En5009062.Core.IMutableGateway CopyToIMutableGateway();
    }

    public partial interface IImmutableInstallation : global::En5009062.Core.IInstallation, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity, global::En5009062.Core.IImmutableAsset, global::En5009062.Core.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing
    {
        new IReadOnlyCollection<(string, global::VDS.RDF.INode)> _additionalProperties { get; }
        new string _iri { get; }
        new IReadOnlyCollection<string> Comment { get; }
        new string ContractNumber { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; }
        new DateTime? LastModified { get; }
        new string MacVersion { get; }
        new string ProjectInstallationNumber { get; }
        new string State { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableAsset> ContainsAsset { get; }
        global::En5009062.Core.IImmutableInstallation CopyToIImmutableInstallation();
        global::En5009062.Core.IMutableInstallation CopyToIMutableInstallation();
    }

    public partial interface IImmutableLocation : global::En5009062.Core.ILocation, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity, global::En5009062.Core.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing
    {
        global::En5009062.Core.IImmutableLocation CopyToIImmutableLocation();
        global::En5009062.Core.IMutableLocation CopyToIMutableLocation();
        new IReadOnlyCollection<(string, global::VDS.RDF.INode)> _additionalProperties { get; }
        new string _iri { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; }
    }

    public partial interface IImmutablePoint : global::En5009062.Core.IPoint, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing, global::En5009062.Core.IImmutableThing
    {
        global::En5009062.Core.IImmutablePoint CopyToIImmutablePoint();
        global::En5009062.Core.IMutablePoint CopyToIMutablePoint();
        new IReadOnlyCollection<(string, global::VDS.RDF.INode)> _additionalProperties { get; }
        new string _iri { get; }
        new IReadOnlyCollection<string> Comment { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; }
    }

    public partial interface IImmutableProduct : global::En5009062.Core.IProduct, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing, global::En5009062.Core.IImmutableThing
    {
        new IReadOnlyCollection<(string, global::VDS.RDF.INode)> _additionalProperties { get; }
        new string _iri { get; }
        new string CertificationStatus { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; }
        new string Manufacturer { get; }
        new IReadOnlyCollection<string> MediaType { get; }
        new string OrderNumber { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; }
        global::En5009062.Core.IImmutableProduct CopyToIImmutableProduct();
        global::En5009062.Core.IMutableProduct CopyToIMutableProduct();
    }

    public partial interface IImmutableSoftware : global::En5009062.Core.ISoftware, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity, global::En5009062.Core.IImmutableAsset, global::En5009062.Core.IImmutableThing
    {
        global::En5009062.Core.IImmutableSoftware CopyToIImmutableSoftware();
        global::En5009062.Core.IMutableSoftware CopyToIMutableSoftware();
        new IReadOnlyCollection<(string, global::VDS.RDF.INode)> _additionalProperties { get; }
        new string _iri { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; }
        new IReadOnlyCollection<global::En5009062.Core.IImmutableAsset> ContainsAsset { get; }
    }

    public partial interface IImmutableThing : global::En5009062.Core.IThing, global::Cyteza.Kim.Kim.Predefined.Owl.IImmutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedImmutableEntity
    {
        global::En5009062.Core.IImmutableThing CopyToIImmutableThing();
        global::En5009062.Core.IMutableThing CopyToIMutableThing();
        new IReadOnlyCollection<(string, global::VDS.RDF.INode)> _additionalProperties { get; }
        new string _iri { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; }
        new IReadOnlyCollection<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; }
    }

    public partial interface IInstallation : global::En5009062.Core.IAsset, global::En5009062.Core.IThing
    {
        IReadOnlyCollection<string> Comment { get; }
        string ContractNumber { get; }
        DateTime? LastModified { get; }
        string MacVersion { get; }
        string ProjectInstallationNumber { get; }
        string State { get; }
    }

    public partial interface ILocation : global::En5009062.Core.IThing
    {
    }

    public partial interface IMutableActionpoint : global::En5009062.Core.IActionpoint, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::En5009062.Core.IMutablePoint, global::En5009062.Core.IMutableThing, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing
    {
        new IList<(string, global::VDS.RDF.INode)> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<string> Comment { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        global::En5009062.Core.IImmutableActionpoint CopyToIImmutableActionpoint();
        global::En5009062.Core.IMutableActionpoint CopyToIMutableActionpoint();
    }

    public partial interface IMutableApplicationFunction : global::En5009062.Core.IApplicationFunction, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::En5009062.Core.IMutableAspect, global::En5009062.Core.IMutableThing, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::Cyteza.Kim.Kim.Predefined.IKimBakeable
    {
        new IList<(string, global::VDS.RDF.INode)> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<string> Comment { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new string Number { get; set; }
        new string State { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        new IList<global::En5009062.Tag.IPhenomenonQualityKind> ActsOnPhenomenonQualityKind { get; set; }
        new IList<global::En5009062.Tag.IEquipmentQualityKind> AdjustsEquipmentQualityKind { get; set; }
        new IList<global::En5009062.Core.IPoint> Groups { get; set; }
        new IList<global::Ontology.Cyteza.IFunctionPoint> HasFunctionPoint { get; set; }
        new IList<global::En5009062.Tag.IQualityKind> HasQualityKind { get; set; }
        new IList<global::En5009062.Tag.IEquipmentQualityKind> MeasuresEquipmentQualityKind { get; set; }
        new IList<global::En5009062.Tag.IPhenomenonQualityKind> ObservesPhenomenonQualityKind { get; set; }
        new IList<global::En5009062.Tag.ITrade> OperatesForTrade { get; set; }
        new global::Cyteza.Kim.Kim.Predefined.IKimTemplate Template { get; set; }
        global::En5009062.Core.IImmutableApplicationFunction CopyToIImmutableApplicationFunction();
        global::En5009062.Core.IMutableApplicationFunction CopyToIMutableApplicationFunction();
    }

    public partial interface IMutableApplicationProgram : global::En5009062.Core.IApplicationProgram, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::En5009062.Core.IMutableAsset, global::En5009062.Core.IMutableSoftware, global::En5009062.Core.IMutableThing
    {
        new IList<(string, global::VDS.RDF.INode)> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new string CertificationStatus { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new string Manufacturer { get; set; }
        new long Model { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        new long Version { get; set; }
        new IList<global::En5009062.Core.IAsset> ContainsAsset { get; set; }
        new IList<global::En5009062.Core.IFunctionality> Implements { get; set; }
        global::En5009062.Core.IImmutableApplicationProgram CopyToIImmutableApplicationProgram();
        global::En5009062.Core.IMutableApplicationProgram CopyToIMutableApplicationProgram();
    }

    public partial interface IMutableAspect : global::En5009062.Core.IAspect, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::En5009062.Core.IMutableThing
    {
        global::En5009062.Core.IImmutableAspect CopyToIImmutableAspect();
        global::En5009062.Core.IMutableAspect CopyToIMutableAspect();
        new IList<(string, global::VDS.RDF.INode)> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        new IList<global::En5009062.Core.IPoint> Groups { get; set; }
    }

    public partial interface IMutableAsset : global::En5009062.Core.IAsset, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::En5009062.Core.IMutableThing
    {
        global::En5009062.Core.IImmutableAsset CopyToIImmutableAsset();
        global::En5009062.Core.IMutableAsset CopyToIMutableAsset();
        new IList<(string, global::VDS.RDF.INode)> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        new IList<global::En5009062.Core.IAsset> ContainsAsset { get; set; }
    }

    public partial interface IMutableCabinet : global::En5009062.Core.ICabinet, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::En5009062.Core.IMutableAsset, global::En5009062.Core.IMutableEquipment, global::En5009062.Core.IMutableThing
    {
        new IList<(string, global::VDS.RDF.INode?)> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<string> Comment { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        new IList<global::En5009062.Tag.IPhenomenonQualityKind> ActsOnPhenomenonQualityKind { get; set; }
        new IList<global::En5009062.Tag.IEquipmentQualityKind> AdjustsEquipmentQualityKind { get; set; }
        new IList<global::En5009062.Core.IAsset> ContainsAsset { get; set; }
        new IList<global::En5009062.Core.IEquipment> HasPart { get; set; }
        new global::En5009062.Core.IProduct HasProduct { get; set; }
        new IList<global::En5009062.Tag.IQualityKind> HasQualityKind { get; set; }
        new IList<global::En5009062.Loc.ILocation> IsEquipmentOf { get; set; }
        new IList<global::En5009062.Tag.IEquipmentQualityKind> MeasuresEquipmentQualityKind { get; set; }
        new IList<global::En5009062.Tag.IPhenomenonQualityKind> ObservesPhenomenonQualityKind { get; set; }
        global::En5009062.Core.IImmutableCabinet CopyToIImmutableCabinet();
        global::En5009062.Core.IMutableCabinet CopyToIMutableCabinet();
    }

    public partial interface IMutableDatapoint : global::En5009062.Core.IDatapoint, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::En5009062.Core.IMutablePoint, global::En5009062.Core.IMutableThing, global::Cyteza.Kim.Kim.Predefined.IKimBakeable
    {
        new string? _iri { get; set; }
        new IList<global::System.ValueTuple<string, global::VDS.RDF.INode>> _additionalProperties { get; set; }
        new IList<string> Comment { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new Int64? InterfaceObjectType { get; set; }
        new Double? Maximum { get; set; }
        new Double? Minimum { get; set; }
        new IList<Int64> NonKNXmappingAddress { get; set; }
        new IList<string> PointName { get; set; }
        new Int64? PropertyIdentifier { get; set; }
        new bool? Readable { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        new bool? Writable { get; set; }
        new IList<global::En5009062.Tag.IPhenomenonQualityKind> ActsOnPhenomenonQualityKind { get; set; }
        new IList<global::En5009062.Tag.IEquipmentQualityKind> AdjustsEquipmentQualityKind { get; set; }
        new IList<global::En5009062.Core.IFunctionalBlock> Composes { get; set; }
        new IList<global::En5009062.Core.IFunctionalBlock> ComposesInput { get; set; }
        new IList<global::En5009062.Core.IFunctionalBlock> ComposesOutput { get; set; }
        new IList<global::Ontology.Cyteza.IDatapointType> DatapointType { get; set; }
        new IList<global::En5009062.Tag.IOperationKind> HasOperationKind { get; set; }
        new IList<global::En5009062.Tag.IPointInterface> HasPointInterface { get; set; }
        new IList<global::En5009062.Tag.IQualityKind> HasQualityKind { get; set; }
        new IList<global::En5009062.Core.IDatapoint> HasStatus { get; set; }
        new IList<global::Unions.IOperationKindOrIQualityKind> HasTagSet { get; set; }
        new IList<global::En5009062.Core.IDatapoint> Influences { get; set; }
        new IList<global::En5009062.Core.IDatapoint> IsChangedValueOf { get; set; }
        new IList<global::En5009062.Core.IDatapoint> IsDescriptionOf { get; set; }
        new IList<global::En5009062.Core.IDatapoint> IsHeartBeatOf { get; set; }
        new IList<global::En5009062.Core.IDatapoint> IsMetaDataOf { get; set; }
        new IList<global::En5009062.Core.IDatapoint> IsMinimalRepetitionTimeOf { get; set; }
        new IList<global::En5009062.Tag.IEquipmentQualityKind> MeasuresEquipmentQualityKind { get; set; }
        new IList<global::En5009062.Tag.IPhenomenonQualityKind> ObservesPhenomenonQualityKind { get; set; }
        new IList<global::En5009062.Tag.ITrade> OperatesForTrade { get; set; }
        new global::En5009062.Tag.IProtocol? OperatesOnProtocol { get; set; }
        new IList<global::En5009062.Core.IDatapoint> Overrides { get; set; }
        new global::Cyteza.Kim.Kim.Predefined.IKimTemplate? Template { get; set; }
        global::En5009062.Core.IImmutableDatapoint CopyToIImmutableDatapoint();
        global::En5009062.Core.IMutableDatapoint CopyToIMutableDatapoint();
    }

    public partial interface IMutableDevice : global::En5009062.Core.IDevice, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::En5009062.Core.IMutableAsset, global::En5009062.Core.IMutableEquipment, global::En5009062.Core.IMutableThing
    {
        global::En5009062.Core.IImmutableDevice CopyToIImmutableDevice();
        global::En5009062.Core.IMutableDevice CopyToIMutableDevice();
        new System.Collections.Generic.IList<(string, global::VDS.RDF.INode)> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new string AssignedTrade { get; set; }
        new System.Collections.Generic.IList<string> Comment { get; set; }
        new System.Collections.Generic.IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new string Firmware { get; set; }
        new string Hardware { get; set; }
        new string IndividualAddress { get; set; }
        new string InstallationHints { get; set; }
        new System.DateTime? LastDownloaded { get; set; }
        new System.DateTime? LastModified { get; set; }
        new string SerialNumber { get; set; }
        new string State { get; set; }
        new System.Collections.Generic.IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Tag.IPhenomenonQualityKind> ActsOnPhenomenonQualityKind { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Tag.IEquipmentQualityKind> AdjustsEquipmentQualityKind { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Core.IAsset> ContainsAsset { get; set; }
        new System.Collections.Generic.IList<global::Ontology.Cyteza.IChannel> HasChannel { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Core.IEquipment> HasPart { get; set; }
        new global::En5009062.Core.IProduct HasProduct { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Core.IGateway> HasProxy { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Tag.IQualityKind> HasQualityKind { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Core.IApplicationProgram> Hosts { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Loc.ILocation> IsEquipmentOf { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Tag.IEquipmentQualityKind> MeasuresEquipmentQualityKind { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Tag.IPhenomenonQualityKind> ObservesPhenomenonQualityKind { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Core.IFunctionalBlock> SupportsFunctionalBlock { get; set; }
    }

    public partial interface IMutableEquipment : global::En5009062.Core.IEquipment, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::En5009062.Core.IMutableAsset, global::En5009062.Core.IMutableThing
    {
        global::En5009062.Core.IImmutableEquipment CopyToIImmutableEquipment();
        global::En5009062.Core.IMutableEquipment CopyToIMutableEquipment();
        new System.Collections.Generic.IList<System.ValueTuple<string, global::VDS.RDF.INode>> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new System.Collections.Generic.IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new System.Collections.Generic.IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Tag.IPhenomenonQualityKind> ActsOnPhenomenonQualityKind { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Tag.IEquipmentQualityKind> AdjustsEquipmentQualityKind { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Core.IAsset> ContainsAsset { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Core.IEquipment> HasPart { get; set; }
        new global::En5009062.Core.IProduct HasProduct { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Tag.IQualityKind> HasQualityKind { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Loc.ILocation> IsEquipmentOf { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Tag.IEquipmentQualityKind> MeasuresEquipmentQualityKind { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Tag.IPhenomenonQualityKind> ObservesPhenomenonQualityKind { get; set; }
    }

    public partial interface IMutableEventpoint : global::En5009062.Core.IEventpoint, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::En5009062.Core.IMutablePoint, global::En5009062.Core.IMutableThing
    {
        new IList<(string, global::VDS.RDF.INode)> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new IList<string> Comment { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        global::En5009062.Core.IImmutableEventpoint CopyToIImmutableEventpoint();
        global::En5009062.Core.IMutableEventpoint CopyToIMutableEventpoint();
    }

    public partial interface IMutableFunctionalBlock : global::En5009062.Core.IFunctionalBlock, global::Cyteza.Kim.Kim.Predefined.ICodeGeneratedMutableEntity, global::Cyteza.Kim.Kim.Predefined.Owl.IMutableThing, global::En5009062.Core.IMutableAsset, global::En5009062.Core.IMutableFunctionality, global::En5009062.Core.IMutableSoftware, global::En5009062.Core.IMutableThing, global::Cyteza.Kim.Kim.Predefined.IKimBakeable
    {
        new System.Collections.Generic.IList<System.ValueTuple<string, global::VDS.RDF.INode>> _additionalProperties { get; set; }
        new string _iri { get; set; }
        new System.Collections.Generic.IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Description { get; set; }
        new long InterfaceObjectType { get; set; }
        new System.Collections.Generic.IList<global::Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> Title { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Core.IAsset> ContainsAsset { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Core.IActionpoint> HasActionpoint { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Core.IDatapoint> HasDatapoint { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Core.IEventpoint> HasEventpoint { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Core.IPoint> HasPoint { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Core.IApplicationFunction> IsApplicableFunctionalityOf { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Core.IDatapoint> IsComposedBy { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Core.IDatapoint> IsComposedByInput { get; set; }
        new System.Collections.Generic.IList<global::En5009062.Core.IDatapoint> IsComposedByOutput { get; set; }
        new global::Cyteza.Kim.Kim.Predefined.IKimTemplate Template { get; set; }
        global::En5009062.Core.IImmutableFunctionalBlock CopyToIImmutableFunctionalBlock();
        global::En5009062.Core.IMutableFunctionalBlock CopyToIMutableFunctionalBlock();
    }

    public partial interface ISoftware : global::En5009062.Core.IAsset, global::En5009062.Core.IThing
    {
    }
}
