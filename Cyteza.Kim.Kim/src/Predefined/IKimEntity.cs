namespace Cyteza.Kim.Kim.Predefined;

/// <summary>An instance of a Kim class.</summary>
public interface IKimEntity
{
}

/// <summary>A Kim entity that a template bakes: it knows the template it came from.</summary>
public interface IKimBakeable
{
    IKimTemplate? Template { get; set; }
}

/// <summary>A Kim entity that can be made from templates.</summary>
public interface IKimEntityWithTemplates : IKimEntity
{
    IKimTemplate? Template { get; set; }
}
