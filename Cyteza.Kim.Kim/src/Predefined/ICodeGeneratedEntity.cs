/*
 * Markers of the generated Kim classes: each class comes as a mutable and an immutable variant,
 * and each variant copies itself into the other (or into a fresh copy of its own kind).
 */
namespace Cyteza.Kim.Kim.Predefined;

/// <summary>A class generated from the Kim ontology, in either variant.</summary>
public interface ICodeGeneratedEntity
{
}

public interface ICodeGeneratedMutableEntity : ICodeGeneratedEntity
{
    ICodeGeneratedImmutableEntity CopyToImmutableEntity();

    ICodeGeneratedMutableEntity CopyToMutableEntity();
}

public interface ICodeGeneratedImmutableEntity : ICodeGeneratedEntity
{
    ICodeGeneratedImmutableEntity CopyToImmutableEntity();

    ICodeGeneratedMutableEntity CopyToMutableEntity();
}

/// <summary>A Kim entity whose values can change.</summary>
public interface IMutableKimEntity : IKimEntity
{
}

/// <summary>A Kim entity whose values are fixed once it is made.</summary>
public interface IImmutableKimEntity : IKimEntity
{
}
