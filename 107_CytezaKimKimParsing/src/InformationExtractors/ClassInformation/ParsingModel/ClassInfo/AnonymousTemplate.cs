/*
 * Holds a property's template: its parsed property, a name, the target type and unparsed default
 * values keyed by property IRI.
 */
using System.Collections.Generic;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Values;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.ClassInfo
{
    /// <summary>
    /// Record value equality compares PropertyToDefaultValues by reference, not by its entries.
    /// </summary>
    public record AnonymousTemplate(KimEntityTypeInformation OwnerKimType, Iri PropertyIri,
        ClassPropertyInformationPart ParsedProperty, string Name, KimEntityTypeInformation TargetType,
        Dictionary<Iri, UnparsedValue> PropertyToDefaultValues)
        : PropertyInformationPart(PropertyIri, OwnerKimType);
}
