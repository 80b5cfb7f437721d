/*
 * The annotations the parser reads from the ontology: one annotation assertion with its subject,
 * property and value, and for literal values the value parsed into its native type. A visitor
 * receives each kind through its own Visit overload.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Annotations;
using Cyteza.Kim.OWL2Reasoner;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;

public interface IParsedAnnotation
{
    Iri SubjectIri { get; }

    IOWLAnnotationSubject Subject { get; }

    IOWLAnnotationProperty Property { get; }

    IOWLAnnotationValue Value { get; }

    void Accept(IParsedAnnotationVisitor visitor);
}

public interface IParsedLiteralAnnotation : IParsedAnnotation
{
    IOWLLiteral LiteralValue { get; }
}

public interface IParsedLiteralAnnotation<out TType> : IParsedLiteralAnnotation
{
    TType ParsedLiteralValue { get; }
}

public interface IBoolAnnotation : IParsedLiteralAnnotation<bool> { }

public interface IDateTimeAnnotation : IParsedLiteralAnnotation<DateTime> { }

public interface IDoubleAnnotation : IParsedLiteralAnnotation<double> { }

public interface IFloatAnnotation : IParsedLiteralAnnotation<float> { }

public interface ILongAnnotation : IParsedLiteralAnnotation<long> { }

public interface IULongAnnotation : IParsedLiteralAnnotation<ulong> { }

public interface IStringAnnotation : IParsedLiteralAnnotation<string> { }

public interface IUriAnnotation : IParsedLiteralAnnotation<Uri> { }

public interface ITaggedStringAnnotation : IParsedLiteralAnnotation<ILanguageTaggedString> { }

public interface IParsedAnnotationVisitor
{
    void Visit(IBoolAnnotation annotation);

    void Visit(IDateTimeAnnotation annotation);

    void Visit(IDoubleAnnotation annotation);

    void Visit(IFloatAnnotation annotation);

    void Visit(ILongAnnotation annotation);

    void Visit(IStringAnnotation annotation);

    void Visit(ITaggedStringAnnotation annotation);

    void Visit(IULongAnnotation annotation);

    void Visit(IUriAnnotation annotation);

    /// <summary>An annotation whose value is not a literal.</summary>
    void Visit(ParsedAnnotation annotation);
}
