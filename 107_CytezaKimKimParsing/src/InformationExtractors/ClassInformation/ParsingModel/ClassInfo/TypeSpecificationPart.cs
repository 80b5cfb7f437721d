/*
 * Records an owner type's property specification: its allowed type combination plus a cardinality
 * part, forming one property information part.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.ClassInfo
{
    public record TypeSpecificationPart(KimEntityTypeInformation OwnerKimType, Iri PropertyIri,
        TypeCombination TargetType, CardinalityPart CardinalityPart)
        : PropertyInformationPart(PropertyIri, OwnerKimType);
}
