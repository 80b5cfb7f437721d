/*
 * Turns an annotation assertion whose value is a literal into a typed annotation object. From
 * first rejects non-literal values and sends anyURI literals to UriAnnotation. It then maps the
 * literal's datatype to a NativeTypes value and uses that as the key into a static table of
 * factory methods. Each factory parses the literal text into its own type, so a caller can get
 * InvalidOperationException or ArgumentOutOfRangeException from here and InvalidCastException from
 * a factory.
 */
using System;
using System.Collections.Generic;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.OWL2Reasoner;
namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Annotations;

public abstract class ParsedLiteralAnnotation : IParsedLiteralAnnotation
{
    /// <summary>
    /// Maps each supported native type to the Create method that builds its annotation. Signed
    /// integers up to Int64, plus Byte and UInt16, end up as long, while Uint32 and UInt64 go to
    /// the unsigned 64-bit class. A type added to NativeTypes needs an entry here, or From rejects
    /// it.
    /// </summary>
    private static readonly Dictionary<NativeTypes, Func<Iri, IOWLAnnotationSubject, IOWLAnnotationProperty, IOWLAnnotationValue, IOWLLiteral, IParsedLiteralAnnotation>>
    NativeTypeToParsedLiteralAnnotationConstructors = new ()
    {
        { NativeTypes.String, StringAnnotation.Create },
        { NativeTypes.SByte,  LongAnnotation.Create },
        { NativeTypes.Byte,  LongAnnotation.Create },
        { NativeTypes.Int16,  LongAnnotation.Create },
        { NativeTypes.UInt16,  LongAnnotation.Create },
        { NativeTypes.Int32,  LongAnnotation.Create },
        { NativeTypes.Uint32,  ULongAnnotation.Create },
        { NativeTypes.Int64,  LongAnnotation.Create },
        { NativeTypes.UInt64,  ULongAnnotation.Create },
        { NativeTypes.Float, FloatAnnotation.Create },
        { NativeTypes.Double, DoubleAnnotation.Create },
        { NativeTypes.Bool, BoolAnnotation.Create },
        { NativeTypes.DateTime, DateTimeAnnotation.Create },
        { NativeTypes.LangString, TaggedStringAnnotation.Create },
    };

    public abstract void Accept(IParsedAnnotationVisitor visitor);

    /// <summary>
    /// The literal comes first in this parameter list; ParsedTypedLiteralAnnotation reorders its
    /// own arguments when it calls this constructor.
    /// </summary>
    protected ParsedLiteralAnnotation(IOWLLiteral literalValue, Iri subjectIri, IOWLAnnotationSubject subject, IOWLAnnotationProperty property, IOWLAnnotationValue value)
    {
        LiteralValue = literalValue;
        SubjectIri = subjectIri;
        Subject = subject;
        Property = property;
        Value = value;
    }

    public IOWLLiteral LiteralValue { get; }
    public Iri SubjectIri { get; }
    public IOWLAnnotationSubject Subject { get; }
    public IOWLAnnotationProperty Property { get; }
    public IOWLAnnotationValue Value { get; }

    public static IParsedLiteralAnnotation From(Iri subjectIri, IOWLAnnotationAssertionAxiom owlAnnotationAssertionAxiom)
    {
        // Any annotation value that is not a literal ends here with an exception.
        if (!(owlAnnotationAssertionAxiom.AnnotationValue is IOWLLiteral literal))
            throw new InvalidOperationException($"Currently only {typeof(IOWLLiteral)} is supported");

        if (literal.Datatype is Cyteza.Kim.OWL2Reasoner.DataTypes.IXSDAnyURIDatatype)
            return UriAnnotation.Create(
                subjectIri,
                owlAnnotationAssertionAxiom.AnnotationSubject,
                owlAnnotationAssertionAxiom.AnnotationProperty,
                owlAnnotationAssertionAxiom.AnnotationValue,
                literal);

        var parsedType = InformationExtractors.ClassInformation.Extractors.Types.TypeExtractor.ParseToNativeType(literal.Datatype);
        if (parsedType.TypeEnum == InformationExtractors.ClassInformation.ParsingModel.Types.NativeTypes.None)
            throw new InvalidOperationException("NativeTypes.None received, which means the type wasn't properly set");

        // An unmapped type raises ArgumentOutOfRangeException with the parameter name "TypeEnum"
        // and the unmapped type as its actual value.
        if (!ParsedLiteralAnnotation.NativeTypeToParsedLiteralAnnotationConstructors.ContainsKey(parsedType.TypeEnum))
            throw new ArgumentOutOfRangeException(nameof(parsedType.TypeEnum), parsedType.TypeEnum, null);

        return NativeTypeToParsedLiteralAnnotationConstructors[parsedType.TypeEnum]
            .Invoke(
            subjectIri,
            owlAnnotationAssertionAxiom.AnnotationSubject,
            owlAnnotationAssertionAxiom.AnnotationProperty,
            owlAnnotationAssertionAxiom.AnnotationValue,
            literal);
    }


}
