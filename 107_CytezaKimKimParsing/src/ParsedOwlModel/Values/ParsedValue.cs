/*
 * Values that has-value and one-of restrictions restrict a property to: a literal parsed into its
 * native type (from the literal's lexical form, as the annotations are), or a named individual.
 */
using System.Globalization;
using Cyteza.Kim.Common.TaggedString;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.OWL2Reasoner;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Values;

public abstract class ParsedValue<TValue> : IParsedLiteral<TValue>
{
    protected ParsedValue(IOWLLiteral literal, TValue parsedLiteralValue)
    {
        Literal = literal;
        ParsedLiteralValue = parsedLiteralValue;
    }

    public IOWLLiteral Literal { get; }

    public TValue ParsedLiteralValue { get; }

    protected static T Parse<T>(IOWLLiteral literal, TryParse<T> tryParse)
    {
        if (!tryParse(literal.Value, out var value))
            throw new InvalidCastException($"Could not cast the given literal value \"{literal.Value}\" to a {typeof(T).Name}.");
        return value;
    }

    protected delegate bool TryParse<T>(string text, out T value);

    public override bool Equals(object? obj) =>
        obj is ParsedValue<TValue> other && other.GetType() == GetType() && Equals(other.Literal, Literal);

    public override int GetHashCode() => Literal.GetHashCode();

    public override string ToString() => Literal.ToString();
}

public sealed class ParsedBooleanValue : ParsedValue<bool>, IParsedBooleanValue
{
    private ParsedBooleanValue(IOWLLiteral literal, bool value) : base(literal, value) { }

    public static IParsedLiteral Create(IOWLLiteral literal) => new ParsedBooleanValue(literal, Parse<bool>(literal, bool.TryParse));
}

public sealed class ParsedDateTimeValue : ParsedValue<DateTime>, IParsedDateTimeValue
{
    private ParsedDateTimeValue(IOWLLiteral literal, DateTime value) : base(literal, value) { }

    public static IParsedLiteral Create(IOWLLiteral literal) =>
        new ParsedDateTimeValue(literal, Parse<DateTime>(literal,
            (string text, out DateTime value) => DateTime.TryParse(text, null, DateTimeStyles.AssumeUniversal, out value)).ToUniversalTime());
}

public sealed class ParsedDoubleValue : ParsedValue<double>, IParsedDoubleValue
{
    private ParsedDoubleValue(IOWLLiteral literal, double value) : base(literal, value) { }

    public static IParsedLiteral Create(IOWLLiteral literal) =>
        new ParsedDoubleValue(literal, Parse<double>(literal,
            (string text, out double value) => double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)));
}

public sealed class ParsedFloatValue : ParsedValue<float>, IParsedFloatValue
{
    private ParsedFloatValue(IOWLLiteral literal, float value) : base(literal, value) { }

    public static IParsedLiteral Create(IOWLLiteral literal) =>
        new ParsedFloatValue(literal, Parse<float>(literal,
            (string text, out float value) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)));
}

public sealed class ParsedLongValue : ParsedValue<long>, IParsedLongValue
{
    private ParsedLongValue(IOWLLiteral literal, long value) : base(literal, value) { }

    public static IParsedLiteral Create(IOWLLiteral literal) => new ParsedLongValue(literal, Parse<long>(literal, long.TryParse));
}

public sealed class ParsedULongValue : ParsedValue<ulong>, IParsedULongValue
{
    private ParsedULongValue(IOWLLiteral literal, ulong value) : base(literal, value) { }

    public static IParsedLiteral Create(IOWLLiteral literal) => new ParsedULongValue(literal, Parse<ulong>(literal, ulong.TryParse));
}

public sealed class ParsedStringValue : ParsedValue<string>, IParsedStringValue
{
    private ParsedStringValue(IOWLLiteral literal) : base(literal, literal.Value) { }

    public static IParsedLiteral Create(IOWLLiteral literal) => new ParsedStringValue(literal);
}

public sealed class ParsedTaggedStringValue : ParsedValue<ILanguageTaggedString>, IParsedTaggedStringValue
{
    private ParsedTaggedStringValue(IOWLLiteral literal) : base(literal, new LanguageTaggedString(literal.Value, literal.LanguageTag)) { }

    public static IParsedLiteral Create(IOWLLiteral literal) => new ParsedTaggedStringValue(literal);
}

/// <summary>A named individual that a restriction points at, known by its IRI.</summary>
public sealed class IndividualAsIri : IParsedNamedIndividual
{
    private IndividualAsIri(IOWLNamedIndividual individual)
    {
        Individual = individual;
    }

    public IOWLNamedIndividual Individual { get; }

    public static IndividualAsIri Create(IOWLNamedIndividual individual) => new(individual);

    public override bool Equals(object? obj) => obj is IndividualAsIri other && other.Individual.Iri == Individual.Iri;

    public override int GetHashCode() => Individual.Iri.GetHashCode();

    public override string ToString() => Individual.Iri.ToString();
}
