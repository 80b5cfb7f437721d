/*
 * Collects the literal values of data-property has-value restrictions as parsed, natively typed
 * values. ParseAndAdd checks that a restriction is a data has-value and optionally checks its
 * literal's datatype against a DataPropertyTypeConstraint. It then converts the literal through
 * From and appends it. From resolves the datatype to a native type with TypeExtractor and picks a
 * creator from a static table keyed by that type.
 */
using System;
using System.Collections.Generic;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Values;
using Cyteza.Kim.OWL2Reasoner;
using Cyteza.Kim.KimParsing.Exceptions;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Exceptions;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Types;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints
{
    public class LiteralValueConstraint : IValueConstraint
    {
        private readonly List<IParsedHasValueRestriction> parsedValueRestrictions;

        public LiteralValueConstraint() { parsedValueRestrictions = new List<IParsedHasValueRestriction>(); }

        /// <summary>
        /// Adopts the given list as backing storage without copying it, so later additions are
        /// visible to whoever holds that list.
        /// </summary>
        private LiteralValueConstraint(List<IParsedHasValueRestriction> parsedValueRestrictions) { this.parsedValueRestrictions = parsedValueRestrictions; }

        public IReadOnlyCollection<IParsedHasValueRestriction> ParsedHasValueRestrictions => parsedValueRestrictions;

        public static IParsedLiteral From(IOWLLiteral literal) {
            var typeInformation = TypeExtractor.ParseToNativeType(literal.Datatype);
            // None signals that the datatype could not be resolved. Types that resolve but have no
            // table entry fail with ArgumentOutOfRangeException below instead.
            if (typeInformation.TypeEnum == NativeTypes.None) {
                throw new InvalidOperationException("Received None in ParseAndAdd, which means the type wasn't properly set");
            }

            if (!NativeTypeToParsedHasValueRestrictionConstructors.ContainsKey(typeInformation.TypeEnum)) {
                throw new ArgumentOutOfRangeException(nameof(typeInformation.TypeEnum), typeInformation.TypeEnum, null);
            }

            return NativeTypeToParsedHasValueRestrictionConstructors[typeInformation.TypeEnum]
                .Invoke(literal);
        }

        public void ParseAndAdd(IOWLHasValueRestriction<IOWLObject> hasValueRestriction, DataPropertyTypeConstraint dataPropertyTypeConstraint = null) {
            if (!(hasValueRestriction is IOWLDataHasValue dataHasValueRestriction)) {
                throw new UnhandledTypeException($"Has value restriction in not of type {typeof(IOWLDataHasValue)}");
            }

            if (!(dataPropertyTypeConstraint is null)) {
                // The check is made against a one-element list holding only this literal's
                // datatype. With no constraint supplied, any datatype the table knows is accepted.
                if (!dataPropertyTypeConstraint.SatisfiesConstraint(new List<IOWLDatatype> {dataHasValueRestriction.Value.Datatype })) {
                    throw new TypeConstraintNotSatisfiedException($"The DataType {dataHasValueRestriction.Value.Datatype.Iri} of the literal does not satisfy the {nameof(DataPropertyTypeConstraint)}.");
                }
            }

            // Appended without a duplicate check, so the same literal added twice appears twice in
            // ParsedHasValueRestrictions.
            parsedValueRestrictions.Add(From(dataHasValueRestriction.Value));
        }

        /// <summary>
        /// Every signed and unsigned integer width maps to the long creator except Uint32 and
        /// UInt64, which map to the unsigned-long creator. For example, an Int16 literal becomes a
        /// ParsedLongValue, while a UInt32 literal becomes a ParsedULongValue.
        /// </summary>
        private static readonly Dictionary<NativeTypes, Func<IOWLLiteral, IParsedLiteral>> NativeTypeToParsedHasValueRestrictionConstructors =
            new Dictionary<NativeTypes, Func<IOWLLiteral, IParsedLiteral>> {
                { NativeTypes.String,   ParsedStringValue.Create },
                { NativeTypes.SByte,    ParsedLongValue.Create },
                { NativeTypes.Byte,     ParsedLongValue.Create },
                { NativeTypes.Int16,    ParsedLongValue.Create },
                { NativeTypes.UInt16,   ParsedLongValue.Create },
                { NativeTypes.Int32,    ParsedLongValue.Create },
                { NativeTypes.Uint32,   ParsedULongValue.Create },
                { NativeTypes.Int64,    ParsedLongValue.Create },
                { NativeTypes.UInt64,   ParsedULongValue.Create },
                { NativeTypes.Float,    ParsedFloatValue.Create },
                { NativeTypes.Double,   ParsedDoubleValue.Create },
                { NativeTypes.Bool,     ParsedBooleanValue.Create },
                { NativeTypes.DateTime, ParsedDateTimeValue.Create },
                { NativeTypes.LangString, ParsedTaggedStringValue.Create }
            };
    }
}
