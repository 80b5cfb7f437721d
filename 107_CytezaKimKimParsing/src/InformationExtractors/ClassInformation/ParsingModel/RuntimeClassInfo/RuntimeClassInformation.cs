using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.ClassInfo;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.InstanceInfo;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.RuntimeClassInfo;

/// <summary>
/// Representation of all information, resulting from scanning the Kim Ontology
/// </summary>
/// <param Name="TaggedClassInformation">The tag-dependent information of those classes, which have a certain tag referencing this information in Kim</param>
/// <param Name="InstanceInformations">The extracted instance informations</param>
public record RuntimeClassInformation(TaggedClassInformation TaggedClassInformation,
    IEnumerable<InstanceValueInformation> InstanceInformations);
