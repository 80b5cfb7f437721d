namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Interfaces;

/// <summary>
/// A piece of class information that belongs to one Kim type: a super class link or a property part.
/// </summary>
public interface IMixedClassInfoResult
{
}
