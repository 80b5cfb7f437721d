namespace En5009062.Core
{
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Linq;
    using Cyteza.Kim.Kim;
    using Cyteza.Kim.Kim.AttributeAnnotations;
    using Cyteza.Kim.Kim.Predefined;

    /// <summary>
    /// Превдоним C#-пользователя типа http://schema.cyteza.org/2023/en50090-6-2/core#Datapoint
    /// </summary>
    public interface IDatapoint : IPoint, Cyteza.Kim.Kim.Predefined.IKimEntityWithTemplates
    {
    	/// <summary>
    	/// Kim .property interfaceObjectType (http://schema.cyteza.org/2020/ontology/cyteza#interfaceObjectType)
    	/// </summary>
    	[Order(20)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#interfaceObjectType")]
    	long? InterfaceObjectType { get; }
    	
    	/// <summary>
    	/// Kim .property maximum (https://www.w3.org/2019/wot/json-schema#maximum)
    	/// </summary>
    	[Order(28)]
    	[Iri("https://www.w3.org/2019/wot/json-schema#maximum")]
    	double? Maximum { get; }
    	
    	/// <summary>
    	/// Kim .property minimum (https://www.w3.org/2019/wot/json-schema#minimum)
    	/// </summary>
    	[Order(36)]
    	[Iri("https://www.w3.org/2019/wot/json-schema#minimum")]
    	double? Minimum { get; }
    	
    	/// <summary>
    	/// Kim .property nonCYTEZAMappingAddress (http://schema.cyteza.org/2020/ontology/cyteza#nonKNXmappingAddress)
    	/// </summary>
    	[Order(44)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#nonKNXmappingAddress")]
    	IReadOnlyCollection<long> NonKNXmappingAddress { get; }
    	
    	/// <summary>
    	/// Kim .property PointName (http://schema.cyteza.org/2020/ontology/mac#pointName)
    	/// This Group of attributes contains attributes that is used by the CYTEZA-association itself.
    	/// More specifically, the attributes are all zeroOrMore, and can be intersected with each other.
    	/// The ones that can be intersected - should be copied from the equipment's ordertemplates,
    	/// and the ones that cannot be intersected - should always be left emtpy, and not be copied from ordertemplates.
    	/// </summary>
    	[Order(52)]
    	[Iri("http://schema.cyteza.org/2020/ontology/mac#pointName")]
    	IReadOnlyCollection<string> PointName { get; }
    	
    	/// <summary>
    	/// Kim .property propertyIdentifier (http://schema.cyteza.org/2020/ontology/cyteza#propertyIdentifier)
    	/// Used to define datapoints as CYTEZA specific. propertyIdentifier can be used on its own without interfaceObjectType.
    	/// The value of the propertyIdentifier is the property id described in the CYTEZA 'Interworking model'.
    	/// </summary>
    	[Order(60)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#propertyIdentifier")]
    	long? PropertyIdentifier { get; }
    	
    	/// <summary>
    	/// Kim .property Readable (http://schema.cyteza.org/2023/en50090-6-2/core#readable)
    	/// </summary>
    	[Order(68)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#readable")]
    	bool? Readable { get; }
    	
    	/// <summary>
    	/// Kim .property Writable (http://schema.cyteza.org/2023/en50090-6-2/core#writable)
    	/// </summary>
    	[Order(76)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#writable")]
    	bool? Writable { get; }
    	
    	/// <summary>
    	/// Kim .property actsOnPhenomenonQualityKind (http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind)
    	/// </summary>
    	[Order(84)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind")]
    	IReadOnlyCollection<En5009062.Tag.IPhenomenonQualityKind> ActsOnPhenomenonQualityKind { get; }
    	
    	/// <summary>
    	/// Kim .property adjustsEquipmentQualityKind (http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind)
    	/// </summary>
    	[Order(92)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind")]
    	IReadOnlyCollection<En5009062.Tag.IEquipmentQualityKind> AdjustsEquipmentQualityKind { get; }
    	
    	/// <summary>
    	/// Kim .property Composes (http://schema.cyteza.org/2020/ontology/cyteza#composes)
    	/// </summary>
    	[Order(104)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#composes")]
    	IReadOnlyCollection<IFunctionalBlock> Composes { get; }
    	
    	/// <summary>
    	/// Kim .property ComposesInput (http://schema.cyteza.org/2020/ontology/cyteza#composesInput)
    	/// </summary>
    	[Order(112)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#composesInput")]
    	IReadOnlyCollection<IFunctionalBlock> ComposesInput { get; }
    	
    	/// <summary>
    	/// Kim .property ComposesOutput (http://schema.cyteza.org/2020/ontology/cyteza#composesOutput)
    	/// </summary>
    	[Order(120)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#composesOutput")]
    	IReadOnlyCollection<IFunctionalBlock> ComposesOutput { get; }
    	
    	/// <summary>
    	/// Kim .property DatapointType (http://schema.cyteza.org/2020/ontology/cyteza#datapointType)
    	/// Refers to dpt's from lib/DptTypes.ttl.
    	/// </summary>
    	[Order(128)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#datapointType")]
    	IReadOnlyCollection<Ontology.Cyteza.IDatapointType> DatapointType { get; }
    	
    	/// <summary>
    	/// Kim .property hasOperationKind (http://schema.cyteza.org/2020/ontology/cyteza#hasOperationKind)
    	/// </summary>
    	[Order(136)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasOperationKind")]
    	IReadOnlyCollection<En5009062.Tag.IOperationKind> HasOperationKind { get; }
    	
    	/// <summary>
    	/// Kim .property HasPointInterface (http://schema.cyteza.org/2023/en50090-6-2/tag#hasPointInterface)
    	/// </summary>
    	[Order(144)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasPointInterface")]
    	IReadOnlyCollection<En5009062.Tag.IPointInterface> HasPointInterface { get; }
    	
    	/// <summary>
    	/// Kim .property hasQualityKind (http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind)
    	/// </summary>
    	[Order(158)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]
    	IReadOnlyCollection<En5009062.Tag.IQualityKind> HasQualityKind { get; }
    	
    	/// <summary>
    	/// Kim .property HasStatus (http://schema.cyteza.org/2023/en50090-6-2/core#hasStatus)
    	/// </summary>
    	[Order(166)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasStatus")]
    	IReadOnlyCollection<IDatapoint> HasStatus { get; }
    	
    	/// <summary>
    	/// Kim .property hasTagSet (http://schema.cyteza.org/2020/ontology/cyteza#hasTagSet)
    	/// </summary>
    	[Order(182)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasTagSet")]
    	IReadOnlyCollection<Unions.IOperationKindOrIQualityKind> HasTagSet { get; }
    	
    	/// <summary>
    	/// Kim .property Influences (http://schema.cyteza.org/2023/en50090-6-2/core#influences)
    	/// </summary>
    	[Order(194)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#influences")]
    	IReadOnlyCollection<IDatapoint> Influences { get; }
    	
    	/// <summary>
    	/// Kim .property IsChangedValueOf (http://schema.cyteza.org/2023/en50090-6-2/core#isChangedValueOf)
    	/// </summary>
    	[Order(202)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isChangedValueOf")]
    	IReadOnlyCollection<IDatapoint> IsChangedValueOf { get; }
    	
    	/// <summary>
    	/// Kim .property IsDescriptionOf (http://schema.cyteza.org/2023/en50090-6-2/core#isDescriptionOf)
    	/// </summary>
    	[Order(210)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isDescriptionOf")]
    	IReadOnlyCollection<IDatapoint> IsDescriptionOf { get; }
    	
    	/// <summary>
    	/// Kim .property IsHeartBeatOf (http://schema.cyteza.org/2023/en50090-6-2/core#isHeartBeatOf)
    	/// </summary>
    	[Order(218)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isHeartBeatOf")]
    	IReadOnlyCollection<IDatapoint> IsHeartBeatOf { get; }
    	
    	/// <summary>
    	/// Kim .property IsMetaDataOf (http://schema.cyteza.org/2023/en50090-6-2/core#isMetaDataOf)
    	/// </summary>
    	[Order(232)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isMetaDataOf")]
    	IReadOnlyCollection<IDatapoint> IsMetaDataOf { get; }
    	
    	/// <summary>
    	/// Kim .property IsMinimalRepetitionTimeOf (http://schema.cyteza.org/2023/en50090-6-2/core#isMinimalRepetitionTimeOf)
    	/// </summary>
    	[Order(240)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#isMinimalRepetitionTimeOf")]
    	IReadOnlyCollection<IDatapoint> IsMinimalRepetitionTimeOf { get; }
    	
    	/// <summary>
    	/// Kim .property measuresEquipmentQualityKind (http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind)
    	/// </summary>
    	[Order(248)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind")]
    	IReadOnlyCollection<En5009062.Tag.IEquipmentQualityKind> MeasuresEquipmentQualityKind { get; }
    	
    	/// <summary>
    	/// Kim .property observesPhenomenonQualityKind (http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind)
    	/// The observesPhenomenonQualityKind refers to things in the physical world that cyber-physical equipment can observe using sensors.
    	/// </summary>
    	[Order(256)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind")]
    	IReadOnlyCollection<En5009062.Tag.IPhenomenonQualityKind> ObservesPhenomenonQualityKind { get; }
    	
    	/// <summary>
    	/// Kim .property operatesForTrade (http://schema.cyteza.org/2023/en50090-6-2/tag#operatesForTrade)
    	/// </summary>
    	[Order(264)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#operatesForTrade")]
    	IReadOnlyCollection<En5009062.Tag.ITrade> OperatesForTrade { get; }
    	
    	/// <summary>
    	/// Kim .property OperatesOnProtocol (http://schema.cyteza.org/2023/en50090-6-2/tag#operatesOnProtocol)
    	/// </summary>
    	[Order(272)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#operatesOnProtocol")]
    	En5009062.Tag.IProtocol OperatesOnProtocol { get; }
    	
    	/// <summary>
    	/// Kim .property Overrides (http://schema.cyteza.org/2023/en50090-6-2/core#overrides)
    	/// </summary>
    	[Order(280)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#overrides")]
    	IReadOnlyCollection<IDatapoint> Overrides { get; }
    }
}
