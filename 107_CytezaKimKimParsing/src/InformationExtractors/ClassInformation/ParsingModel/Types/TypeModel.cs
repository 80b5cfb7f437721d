/*
 * The types a property can take, as the parser extracts them from class restrictions: a Kim class
 * or a native (datatype) type, combined by and/or into a TypeCombination, simplified into a
 * TypeRange, and bounded by a Cardinality. And and or forms compare by their members as sets, so
 * the same range reached twice is one range.
 */
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;

/// <summary>The native types a datatype maps to.</summary>
public enum NativeTypes
{
    None,
    Bool,
    SByte,
    Byte,
    Int16,
    UInt16,
    Int32,
    Uint32,
    Int64,
    UInt64,
    Float,
    Double,
    String,
    LangString,
    DateTime,

    // The same types under the names the generator (106) and the runtime classes (105) use.
    Boolean = Bool,
    Short = Int16,
    UShort = UInt16,
    UnsignedShort = UInt16,
    Int = Int32,
    UInt = Uint32,
    UnsignedInt = Uint32,
    Long = Int64,
    ULong = UInt64,
    UnsignedLong = UInt64,
    ILanguageTaggedString = LangString,
}

/// <summary>A type a property may take, named by its IRI.</summary>
public abstract record PropertyType(Iri IRI);

/// <summary>A Kim class: its IRI, and the name and namespace of the generated type.</summary>
public record KimEntityTypeInformation(Iri IRI, string Name, string NameSpace) : PropertyType(IRI)
{
    public override string ToString() => IRI.ToString();
}

/// <summary>A datatype and the native type it maps to.</summary>
public record NativeTypeInformation(Iri IRI, NativeTypes TypeEnum) : PropertyType(IRI)
{
    public override string ToString() => $"{IRI} ({TypeEnum})";
}

internal static class SetEquality
{
    public static bool Equal<T>(IReadOnlyCollection<T> left, IReadOnlyCollection<T> right) =>
        left.Count == right.Count && new HashSet<T>(left).SetEquals(right);

    public static int Hash<T>(IEnumerable<T> items) =>
        items.Aggregate(0, (hash, item) => hash ^ (item?.GetHashCode() ?? 0));
}

/// <summary>The types of one restriction before simplification.</summary>
public abstract record TypeCombination;

public record SingleType(PropertyType Type) : TypeCombination
{
    public override string ToString() => Type.ToString();
}

public record AndCombination : TypeCombination
{
    public AndCombination(IEnumerable<TypeCombination> types)
    {
        Types = types.ToList();
    }

    public IReadOnlyCollection<TypeCombination> Types { get; }

    public virtual bool Equals(AndCombination other) => other is not null && SetEquality.Equal(Types, other.Types);

    public override int GetHashCode() => SetEquality.Hash(Types);

    public override string ToString() => "(" + string.Join(" and ", Types) + ")";
}

public record OrCombination : TypeCombination
{
    public OrCombination(IEnumerable<TypeCombination> types)
    {
        Types = types.ToList();
    }

    public IReadOnlyCollection<TypeCombination> Types { get; }

    public virtual bool Equals(OrCombination other) => other is not null && SetEquality.Equal(Types, other.Types);

    public override int GetHashCode() => SetEquality.Hash(Types);

    public override string ToString() => "(" + string.Join(" or ", Types) + ")";
}

/// <summary>No type is given.</summary>
public record Undefined : TypeCombination;

/// <summary>The simplified types a property may take.</summary>
public abstract record TypeRange;

public record SingleTypeRange(PropertyType Type) : TypeRange
{
    public override string ToString() => Type.ToString();
}

public record AndTypeRange : TypeRange
{
    public AndTypeRange(IEnumerable<TypeRange> types)
    {
        Types = types.ToList();
    }

    public IReadOnlyCollection<TypeRange> Types { get; }

    public virtual bool Equals(AndTypeRange other) => other is not null && SetEquality.Equal(Types, other.Types);

    public override int GetHashCode() => SetEquality.Hash(Types);

    public override string ToString() => "(" + string.Join(" and ", Types) + ")";
}

public record OrTypeRange : TypeRange
{
    public OrTypeRange(IEnumerable<TypeRange> types)
    {
        Types = types.ToList();
    }

    public IReadOnlyCollection<TypeRange> Types { get; }

    public virtual bool Equals(OrTypeRange other) => other is not null && SetEquality.Equal(Types, other.Types);

    public override int GetHashCode() => SetEquality.Hash(Types);

    public override string ToString() => "(" + string.Join(" or ", Types) + ")";
}

/// <summary>How many values of a type range a property holds.</summary>
public record Cardinality(TypeRange TypeRange, uint LowerBound, uint UpperBound);

/// <summary>The bounds one restriction gives.</summary>
public record CardinalityPart(uint LowerBound, uint UpperBound);
