/*
 * Collects the literal values allowed by a one-of constraint. ParseAndAdd maps a literal's
 * datatype to a native type with TypeExtractor, picks a factory from a static table and appends
 * the parsed value to the list. Several integer widths share ParsedLongValue, while Uint32 and
 * UInt64 use ParsedULongValue. A literal whose type resolves to None, or to a type missing from
 * the table, throws before anything is added. Exists becomes true once any value has been added.
 */
namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints;

using Cyteza.Kim.OWL2Reasoner;
using InformationExtractors.ClassInformation.ParsingModel.Types;
using InformationExtractors.ClassInformation.Extractors.Types;
using ParsedOwlModel.Interfaces;
using ParsedOwlModel.Values;

public class LiteralOneOfConstraint : IOneOfConstraint
{
    /// <summary>
    /// Maps each supported native type to the factory that builds its parsed value; a type left out
    /// of this table cannot be added.
    /// </summary>
    private static readonly Dictionary<NativeTypes, Func<IOWLLiteral, IParsedLiteral>>
        NativeTypeToParsedHasValueRestrictionConstructors
        = new()
        {
            { NativeTypes.String, ParsedStringValue.Create },
            { NativeTypes.SByte, ParsedLongValue.Create },
            { NativeTypes.Byte, ParsedLongValue.Create },
            { NativeTypes.Int16, ParsedLongValue.Create },
            { NativeTypes.UInt16, ParsedLongValue.Create },
            { NativeTypes.Int32, ParsedLongValue.Create },
            { NativeTypes.Uint32, ParsedULongValue.Create },
            { NativeTypes.Int64, ParsedLongValue.Create },
            { NativeTypes.UInt64, ParsedULongValue.Create },
            { NativeTypes.Float, ParsedFloatValue.Create },
            { NativeTypes.Double, ParsedDoubleValue.Create },
            { NativeTypes.Bool, ParsedBooleanValue.Create },
            { NativeTypes.DateTime, ParsedDateTimeValue.Create },
            { NativeTypes.LangString, ParsedTaggedStringValue.Create }
        };

    private List<IParsedHasValueRestriction> parsedHasValueRestrictions;

    public LiteralOneOfConstraint()
        => this.parsedHasValueRestrictions = new List<IParsedHasValueRestriction>(0);

    /// <summary>
    /// Keeps the caller's list itself, so later adds also show up in that list.
    /// </summary>
    public LiteralOneOfConstraint(List<IParsedHasValueRestriction> parsedHasValueRestrictions)
        => this.parsedHasValueRestrictions = parsedHasValueRestrictions;

    public IReadOnlyCollection<IParsedHasValueRestriction> ParsedHasValueRestrictions
        => this.parsedHasValueRestrictions;

    /// <summary>
    /// False on an empty list, for instance right after the parameterless constructor.
    /// </summary>
    public bool Exists => this.ParsedHasValueRestrictions.Any();

    public void ParseAndAdd(IOWLLiteral owlLiteral)
    {
        var type = TypeExtractor.ParseToNativeType(owlLiteral.Datatype);
        
        // None means the datatype could not be resolved to a native type.
        if (type.TypeEnum == NativeTypes.None)
        {
            throw new InvalidOperationException("Received None in ParseAndAdd, which means the type wasn't properly set");
        }

        if (!NativeTypeToParsedHasValueRestrictionConstructors.ContainsKey(type.TypeEnum))
        {
            throw new ArgumentOutOfRangeException(nameof(type.TypeEnum), type.TypeEnum, null);
        }

        // The factory gets the whole literal, not only its lexical value.
        var parsedRestriction = NativeTypeToParsedHasValueRestrictionConstructors[type.TypeEnum](owlLiteral);
        
        // The factory returns IParsedLiteral; if the object does not also implement
        // IParsedHasValueRestriction, this cast throws InvalidCastException and nothing is added.
        this.parsedHasValueRestrictions.Add((IParsedHasValueRestriction)parsedRestriction);
    }
}
