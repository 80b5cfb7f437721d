/*
 * Values the class information gives a property, kept as the ontology writes them: literals in
 * their lexical form with their datatype, individuals by their IRI.
 */
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Values;

/// <summary>One value as written in the ontology: a literal (lexical form and datatype) or an individual's IRI.</summary>
public record UnparsedValue(string Value, Iri? Datatype, Iri? IndividualIri);

/// <summary>The values given for one property.</summary>
public record PropertyValues(Iri PropertyIri, IReadOnlyList<UnparsedValue> Values);
