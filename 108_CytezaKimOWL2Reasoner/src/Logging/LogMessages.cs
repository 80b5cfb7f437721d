/*
 * Declares the logging calls made while ontology statements are collected and turned into OWL
 * concepts; the LoggerMessage source generator writes each partial body with a fixed event id and
 * a level check before formatting. Phase events log at Information, per-statement and per-concept
 * events at Debug.
 */
using Microsoft.Extensions.Logging;

namespace Cyteza.Kim.OWL2Reasoner.Logging
{
  // similarly to https://github.com/dotnet/dotnet-api-docs/blob/main/api/System.Text.Json.Serialization/JsonSerializer.Read.Helpers.cs
  internal static partial class LogMessages
  {
    /// <summary>
    /// Event ids 0 to 4 are distinct within this class; reusing one would make two events
    /// indistinguishable by id.
    /// </summary>
    [LoggerMessage(
      EventId = 0,
      Level = LogLevel.Information,
      Message = "Collecting all RDF statements from ontology.",
      EventName = nameof(CollectingRDFStatements)
    )]
    internal static partial void CollectingRDFStatements(ILogger logger);
    
    [LoggerMessage(
      EventId = 1,
      Level = LogLevel.Information,
      Message = "Got {count} RDF statements. Parsing RDF statements in OWL concepts.",
      EventName = nameof(StartRDFStatementParsing)
    )]
    internal static partial void StartRDFStatementParsing(ILogger logger, int count);
    
    [LoggerMessage(
      EventId = 2,
      Level = LogLevel.Information,
      Message = "Finish parsing RDF statements in OWL concepts.",
      EventName = nameof(EndRDFStatementParsing)
    )]
    internal static partial void EndRDFStatementParsing(ILogger logger);
    
    /// <summary>
    /// The generator binds {subj}, {pred} and {obj} to parameters by name, so a template
    /// placeholder and its parameter must be renamed together.
    /// </summary>
    [LoggerMessage(
      EventId = 3,
      Level = LogLevel.Debug,
      Message = "Adding statement: subject: {subj},  predicate: {pred}, object: {obj}.",
      EventName = nameof(AddingRDFStatement)
    )]
    internal static partial void AddingRDFStatement(ILogger logger, string subj, string pred, string obj);
    
    [LoggerMessage(
      EventId = 4,
      Level = LogLevel.Debug,
      Message = "Parsing {concept}",
      EventName  = nameof(ParsingConcept)
    )]
    internal static partial void ParsingConcept(ILogger logger, string concept);
  }
}
