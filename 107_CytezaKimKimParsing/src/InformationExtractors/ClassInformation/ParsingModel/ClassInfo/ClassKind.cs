namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.ClassInfo;

/// <summary>What a tagged class stands for, as the parser tells the kinds of parsed classes apart.</summary>
public enum ClassKind
{
    KimClass,
    TemplateContainer,
    TemplateInstance,
    TemplateCategory,
    External,
}
