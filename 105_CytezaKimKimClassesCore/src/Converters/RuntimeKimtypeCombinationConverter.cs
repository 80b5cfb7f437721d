/*
 * Maps OWL type expressions onto .NET types. ConvertToRuntimeTypes converts one leaf of a
 * LogicalCombinationOf and is given to Transform, so a whole combination is converted leaf by
 * leaf. IsRuntimeTypeNativeCSharpType tests whether a type is one of the primitive results of that
 * mapping.
 */
using Cyteza.Kim.Common.LogicalCombinationOf;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.KimClassesCore.Helpers;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Exceptions;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Types;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using Cyteza.Kim.OWL2Reasoner;
using System.Runtime.CompilerServices;

namespace Cyteza.Kim.KimClassesCore.Converters;

public static class RuntimeKimtypeCombinationConverter
{
    /// <summary>
    /// True only for string, the eight signed and unsigned integer types, float, double, bool and
    /// DateTime. It returns false for entity types and for ILanguageTaggedString, even though
    /// ConvertToRuntimeTypes can also produce ILanguageTaggedString.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsRuntimeTypeNativeCSharpType(Type type) => type == typeof(string) || type == typeof(sbyte) || type == typeof(byte) || type == typeof(short) || type == typeof(ushort) || type == typeof(int) || type == typeof(uint) || type == typeof(long)|| type == typeof(ulong) || type == typeof(float) || type == typeof(double) || type == typeof(bool) || type == typeof(DateTime);

    public static LogicalCombinationOf<Type> ConvertToRuntimeTypes<T>(SingleElement<T> singleElement)
    {
        // An OWL class becomes the mutable entity type derived from its IRI. An OWL datatype is
        // classified by TypeExtractor.ParseToNativeType and mapped one to one onto a CLR type; for
        // example, an Int classification yields SingleElement<Type>(typeof(int)). A None
        // classification throws InvalidOperationException, any other unlisted value throws
        // NotSupportedException, and an element that is neither a class nor a datatype throws
        // UnhandledTypeException.
        return singleElement.Element switch
        {
            IOWLClass owlClass => new SingleElement<Type>(owlClass.Iri.DeriveMutableTypeOfKimEntityByIri()),
            IOWLDatatype owlDatataype => TypeExtractor.ParseToNativeType(owlDatataype) switch
            {
                { TypeEnum: NativeTypes.None } nativeTypeInformation => throw new InvalidOperationException($"Enumeration type of {nativeTypeInformation} not be none in this stage."),
                { TypeEnum: NativeTypes.String } => new SingleElement<Type>(typeof(string)),
                { TypeEnum: NativeTypes.SByte } => new SingleElement<Type>(typeof(sbyte)),
                { TypeEnum: NativeTypes.Byte } => new SingleElement<Type>(typeof(byte)),
                { TypeEnum: NativeTypes.Short } => new SingleElement<Type>(typeof(short)),
                { TypeEnum: NativeTypes.UShort } => new SingleElement<Type>(typeof(ushort)),
                { TypeEnum: NativeTypes.Int } => new SingleElement<Type>(typeof(int)),
                { TypeEnum: NativeTypes.UInt } => new SingleElement<Type>(typeof(uint)),
                { TypeEnum: NativeTypes.Long } => new SingleElement<Type>(typeof(long)),
                { TypeEnum: NativeTypes.ULong } => new SingleElement<Type>(typeof(ulong)),
                { TypeEnum: NativeTypes.Float } => new SingleElement<Type>(typeof(float)),
                { TypeEnum: NativeTypes.Double } => new SingleElement<Type>(typeof(double)),
                { TypeEnum: NativeTypes.Bool } => new SingleElement<Type>(typeof(bool)),
                { TypeEnum: NativeTypes.DateTime } => new SingleElement<Type>(typeof(DateTime)),
                { TypeEnum: NativeTypes.ILanguageTaggedString } => new SingleElement<Type>(typeof(ILanguageTaggedString)),
                _ => throw new NotSupportedException("Unsupported native type in ConvertToRuntimeTypes."),
            },
            _ => throw new UnhandledTypeException("Unhandled type in ConvertToRuntimeTypes."),
        };
    }
}
