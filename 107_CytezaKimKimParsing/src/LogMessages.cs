/*
 * Declares the log messages for turning ontology classes into parsed results. The
 * Microsoft.Extensions.Logging source generator writes each partial method body and checks whether
 * the level is enabled before it formats anything.
 */
using Cyteza.Kim.Common.Rfc3987;
using Microsoft.Extensions.Logging;

namespace Cyteza.Kim.KimParsing;

internal static partial class LogMessages
{
	/// <summary>
	/// Event ids 1 to 7 are distinct here, so filters keyed on event id can tell each message
	/// apart.
	/// </summary>
	[LoggerMessage(EventId = 1, Level = LogLevel.Information, Message = "Parsing owl concepts to ParsedClassResults.")]
	internal static partial void StartParsing(ILogger logger);

	[LoggerMessage(EventId = 2, Level = LogLevel.Debug, Message = "Create parsed element for OWLClass with iri {iri}")]
	internal static partial void CreatingParsedElement(ILogger logger, Iri iri);

	[LoggerMessage(EventId = 3, Level = LogLevel.Information, Message = "Linking parsed elements.")]
	internal static partial void LinkingParsedElements(ILogger logger);

	[LoggerMessage(EventId = 4, Level = LogLevel.Information, Message = "Validating parsed elements.")]
	internal static partial void Validation(ILogger logger);

	// end
	[LoggerMessage(EventId = 5, Level = LogLevel.Information, Message = "Finished parsing owl concepts to ParsedClassResults.")]
	internal static partial void EndParsing(ILogger logger);

	/// <summary>
	/// Logged at Warning because the type constraint is deduced rather than declared.
	/// </summary>
	[LoggerMessage(EventId = 6, Level = LogLevel.Warning, Message = "Parser: Assumption made for property {iri}: no type constraints were defined. Deducing type constraint from cardinality")]
	internal static partial void PropertyAssumption(ILogger logger, Iri iri);

	/// <summary>
	/// Kept at Debug, so skipped repeats stay hidden unless Debug logging is enabled.
	/// </summary>
	[LoggerMessage(EventId = 7, Level = LogLevel.Debug, Message = "{iri} is already parsed. Continuing with next item..")]
	internal static partial void IriAlreadyParsed(ILogger logger, Iri iri);
}
