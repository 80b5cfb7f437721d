namespace En5009062.Core
{
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using Cyteza.Kim.Kim;
    using Cyteza.Kim.Kim.AttributeAnnotations;
    using Cyteza.Kim.Kim.Predefined;

    /// <summary>
    /// Превдоним C#-пользователя типа http://schema.cyteza.org/2023/en50090-6-2/core#ApplicationFunction
    /// </summary>
    public interface IApplicationFunction : IAspect, Cyteza.Kim.Kim.Predefined.IKimEntityWithTemplates
    {
    	/// <summary>
    	/// Kim .property Comment (http://schema.cyteza.org/2023/en50090-6-2/core#comment)
    	/// </summary>
    	[Order(20)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#comment")]
    	IReadOnlyCollection<string> Comment { get; }
    	
    	/// <summary>
    	/// Kim .property Number (http://schema.cyteza.org/2023/en50090-6-2/core#number)
    	/// </summary>
    	[Order(28)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#number")]
    	string Number { get; }
    	
    	/// <summary>
    	/// Kim .property State (http://schema.cyteza.org/2023/en50090-6-2/core#state)
    	/// </summary>
    	[Order(36)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#state")]
    	string State { get; }
    	
    	/// <summary>
    	/// Kim .property actsOnPhenomenonQualityKind (http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind)
    	/// </summary>
    	[Order(44)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind")]
    	IReadOnlyCollection<En5009062.Tag.IPhenomenonQualityKind> ActsOnPhenomenonQualityKind { get; }
    	
    	/// <summary>
    	/// Kim .property adjustsEquipmentQualityKind (http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind)
    	/// </summary>
    	[Order(52)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind")]
    	IReadOnlyCollection<En5009062.Tag.IEquipmentQualityKind> AdjustsEquipmentQualityKind { get; }
    	
    	/// <summary>
    	/// Kim .property hasFunctionPoint (http://schema.cyteza.org/2020/ontology/cyteza#hasFunctionPoint)
    	/// The hasFunctionPoint property refers to a function point. Used in MAC.ttl, which will possibly be deprecated in the future.
    	/// </summary>
    	[Order(60)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasFunctionPoint")]
    	IReadOnlyCollection<Ontology.Cyteza.IFunctionPoint> HasFunctionPoint { get; }
    	
    	/// <summary>
    	/// Kim .property hasQualityKind (http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind)
    	/// </summary>
    	[Order(74)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]
    	IReadOnlyCollection<En5009062.Tag.IQualityKind> HasQualityKind { get; }
    	
    	/// <summary>
    	/// Kim .property measuresEquipmentQualityKind (http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind)
    	/// </summary>
    	[Order(82)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind")]
    	IReadOnlyCollection<En5009062.Tag.IEquipmentQualityKind> MeasuresEquipmentQualityKind { get; }
    	
    	/// <summary>
    	/// Kim .property observesPhenomenonQualityKind (http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind)
    	/// The observesPhenomenonQualityKind refers to things in the physical world that cyber-physical equipment can observe using sensors.
    	/// </summary>
    	[Order(90)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind")]
    	IReadOnlyCollection<En5009062.Tag.IPhenomenonQualityKind> ObservesPhenomenonQualityKind { get; }
    	
    	/// <summary>
    	/// Kim .property operatesForTrade (http://schema.cyteza.org/2023/en50090-6-2/tag#operatesForTrade)
    	/// </summary>
    	[Order(98)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#operatesForTrade")]
    	IReadOnlyCollection<En5009062.Tag.ITrade> OperatesForTrade { get; }
    }
}
