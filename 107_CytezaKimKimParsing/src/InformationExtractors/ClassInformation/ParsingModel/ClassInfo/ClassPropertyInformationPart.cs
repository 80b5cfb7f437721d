using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.ClassInfo;

/// <summary>
/// Information about one single <see cref="PropertyType"/>
/// </summary>
/// <param Name="PropertyIri">Location of the property in the tip</param>
/// <param Name="Name">The internal Name of the referenced property</param>
/// <param Name="TypeRange">Range or name of the type</param>
/// <param Name="GlobalCardinality">Allowed multiplicity on all subclasses</param>
/// <param Name="CardinalityPerSubtype">Allowed multiplicities per subclass</param>
/// <param Name="PropertyType">Type of the property</param>
/// <param Name="OwnerKimType">The <see cref="KimEntityTypeInformation"/> of the referenced class</param>
public record ClassPropertyInformationPart(KimEntityTypeInformation OwnerKimType, Iri PropertyIri, String Name, TypeRange TypeRange, Cardinality GlobalCardinality, IEnumerable<Cardinality> CardinalityPerSubtype, PropertyType PropertyType) : ClassInformationPart(OwnerKimType);
