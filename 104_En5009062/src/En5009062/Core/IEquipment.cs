namespace En5009062.Core
{
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Linq;
    using Cyteza.Kim.Kim;
    using Cyteza.Kim.Kim.AttributeAnnotations;
    using Cyteza.Kim.Kim.Predefined;

    /// <summary>
    /// Превдоним C#-пользователя типа http://schema.cyteza.org/2023/en50090-6-2/core#Equipment
    /// </summary>
    public interface IEquipment : IAsset
    {
    	/// <summary>
    	/// Kim .property actsOnPhenomenonQualityKind (http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind)
    	/// </summary>
    	[Order(20)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#actsOnPhenomenonQualityKind")]
    	IReadOnlyCollection<En5009062.Tag.IPhenomenonQualityKind> ActsOnPhenomenonQualityKind { get; }
    	
    	/// <summary>
    	/// Kim .property adjustsEquipmentQualityKind (http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind)
    	/// </summary>
    	[Order(28)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#adjustsEquipmentQualityKind")]
    	IReadOnlyCollection<En5009062.Tag.IEquipmentQualityKind> AdjustsEquipmentQualityKind { get; }
    	
    	/// <summary>
    	/// Kim .property HasPart (http://schema.cyteza.org/2023/en50090-6-2/core#hasPart)
    	/// </summary>
    	[Order(36)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasPart")]
    	IReadOnlyCollection<IEquipment> HasPart { get; }
    	
    	/// <summary>
    	/// Kim .property HasProduct (http://schema.cyteza.org/2023/en50090-6-2/core#hasProduct)
    	/// This Group of attributes contains attributes that is used by the CYTEZA-association itself.
    	/// More specifically, the attributes are all zeroOrMore, and can be intersected with each other.
    	/// The ones that can be intersected - should be copied from the equipment's ordertemplates,
    	/// and the ones that cannot be intersected - should always be left emtpy, and not be copied from ordertemplates.
    	/// </summary>
    	[Order(44)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/core#hasProduct")]
    	IProduct HasProduct { get; }
    	
    	/// <summary>
    	/// Kim .property hasQualityKind (http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind)
    	/// </summary>
    	[Order(58)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#hasQualityKind")]
    	IReadOnlyCollection<En5009062.Tag.IQualityKind> HasQualityKind { get; }
    	
    	/// <summary>
    	/// Kim .property IsEquipmentOf (http://schema.cyteza.org/2023/en50090-6-2/loc#isEquipmentOf)
    	/// </summary>
    	[Order(66)]
    	[Iri("http://schema.cyteza.org/2023/en50090-6-2/loc#isEquipmentOf")]
    	IReadOnlyCollection<En5009062.Loc.ILocation> IsEquipmentOf { get; }
    	
    	/// <summary>
    	/// Kim .property measuresEquipmentQualityKind (http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind)
    	/// </summary>
    	[Order(74)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#measuresEquipmentQualityKind")]
    	IReadOnlyCollection<En5009062.Tag.IEquipmentQualityKind> MeasuresEquipmentQualityKind { get; }
    	
    	/// <summary>
    	/// Kim .property observesPhenomenonQualityKind (http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind)
    	/// The observesPhenomenonQualityKind refers to things in the physical world that cyber-physical equipment can observe using sensors.
    	/// </summary>
    	[Order(82)]
    	[Iri("http://schema.cyteza.org/2020/ontology/cyteza#observesPhenomenonQualityKind")]
    	IReadOnlyCollection<En5009062.Tag.IPhenomenonQualityKind> ObservesPhenomenonQualityKind { get; }
    }
}
