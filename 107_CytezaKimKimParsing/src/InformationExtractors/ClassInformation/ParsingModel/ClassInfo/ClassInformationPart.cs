using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.ClassInfo;

/// <summary>
/// The Base-Class of parsed class information
/// </summary>
/// <param Name="OwnerKimType">The <see cref="KimEntityTypeInformation"/> of the referenced class</param>
public record ClassInformationPart(KimEntityTypeInformation OwnerKimType);
