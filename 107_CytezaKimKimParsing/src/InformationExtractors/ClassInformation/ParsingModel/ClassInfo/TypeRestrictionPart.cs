/*
 * Records that an owner type's property is restricted to a type combination; unlike
 * TypeSpecificationPart, it carries no cardinality.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.ClassInfo
{
    public record TypeRestrictionPart(KimEntityTypeInformation OwnerKimType, Iri PropertyIri,
        TypeCombination TargetType)
        : PropertyInformationPart(PropertyIri, OwnerKimType);
}
