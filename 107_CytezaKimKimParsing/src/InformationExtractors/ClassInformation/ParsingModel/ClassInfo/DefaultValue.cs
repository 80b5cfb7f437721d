/*
 * Pairs an owner type and property IRI with a default value that is kept unparsed, as one property
 * information part.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Values;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.ClassInfo
{
    /// <summary>
    /// The base constructor takes the IRI before the owner.
    /// </summary>
    public record DefaultValue(KimEntityTypeInformation OwnerKimType, Iri PropertyIri, UnparsedValue UnparsedValue)
        : PropertyInformationPart(PropertyIri, OwnerKimType);
}
