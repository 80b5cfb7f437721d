/*
 * Defines a TypeRange variant that adds no members of its own.
 */
namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;

/// <summary>
/// Record equality checks the runtime type, so instances never equal other TypeRange records.
/// </summary>
public record UndefinedRange : TypeRange
{
}
