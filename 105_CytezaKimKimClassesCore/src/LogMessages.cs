/*
 * Declares structured log messages for the steps of building runtime classes from ontology data,
 * as partial methods whose bodies the Microsoft.Extensions.Logging source generator supplies from
 * each attribute. Callers pass an ILogger plus any template values, and each placeholder in a
 * message is bound to the parameter of the same name. Information-level messages mark the start
 * and end of whole phases, such as creating the manager, parsing parsed class results and
 * configuring the DAG hierarchy. Debug-level messages fire once per element inside those phases.
 * The class holds no state.
 */
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.KimParsing;
using Microsoft.Extensions.Logging;
using System;
using System.Diagnostics;
using System.Linq;
using VDS.RDF;
using VDS.RDF.Ontology;
using VDS.RDF.Parsing;

namespace Cyteza.Kim.KimClassesCore
{
    internal static partial class LogMessages
    {
        /// <summary>
        /// Event ids run from 0 to 15 and each is used once, so logs can be filtered or correlated
        /// by id; a new message needs an unused id.
        /// </summary>
        [LoggerMessage(
            EventId = 0,
            Level = LogLevel.Information,
            Message = "Start creating a RuntimeKimClassManager from the base ontology.")]
        internal static partial void RuntimeKimClassManagerFromOntology(ILogger logger);

        [LoggerMessage(
            EventId = 1,
            Level = LogLevel.Information,
            Message = "Start creating a RuntimeKimClassManager from the given project ontology.")]
        internal static partial void RuntimeKimClassManagerFromProjectOntology(ILogger logger);

        [LoggerMessage(
            EventId = 2,
            Level = LogLevel.Information,
            Message = "Parsing information from ParsedClassResult to KimThing.")]
        internal static partial void ParsCollectionFromParsedClassResultToKimThing(ILogger logger);

        /// <summary>
        /// The {name} placeholder is matched to the name parameter by name, not by position, so
        /// renaming one without the other breaks the generated method.
        /// </summary>
        [LoggerMessage(
            EventId = 3,
            Level = LogLevel.Debug,
            Message = "Parsing {name}")]
        internal static partial void ParsElementFromParsedClassResultToKimThing(ILogger logger, string name);

        /// <summary>
        /// The Type value is passed as a structured argument alongside name; as the message states,
        /// the element it reports is parsed only after all other parsed class results.
        /// </summary>
        [LoggerMessage(
            EventId = 4,
            Level = LogLevel.Debug,
            Message = "Given argument {name} is of type {type}. Parsing will happen after all other ParsedClassResults are parsed.")]
        internal static partial void ParsingDelay(ILogger logger, string name, Type type);

        [LoggerMessage(
            EventId = 5,
            Level = LogLevel.Information,
            Message = "Configuring DAG hierarchy.")]
        internal static partial void ConfiguringDagHierarchy(ILogger logger);

        /// <summary>
        /// Because these per-element lines are logged at Debug, they appear only when the logger's
        /// minimum level is Debug or lower.
        /// </summary>
        [LoggerMessage(
            EventId = 6,
            Level = LogLevel.Debug,
            Message = "Configuring DAG hierarchy for: {name}.")]
        internal static partial void ConfiguringDagHierarchyElement(ILogger logger, string name);

        [LoggerMessage(
            EventId = 7,
            Level = LogLevel.Debug,
            Message = "Creating KimTemplate for: {name}.")]
        internal static partial void CreatingKimTemplateElement(ILogger logger, string name);

        [LoggerMessage(
            EventId = 8,
            Level = LogLevel.Debug,
            Message = "Set SuperClasses for: {name}.")]
        internal static partial void SetSuperClassesElement(ILogger logger, string name);

        [LoggerMessage(
            EventId = 9,
            Level = LogLevel.Debug,
            Message = "Creating an IKimBakeable for: {name}.")]
        internal static partial void CreatingIKimBakeableElement(ILogger logger, string name);

        [LoggerMessage(
            EventId = 10,
            Level = LogLevel.Debug,
            Message = "Determining constructor argument for: {type}.")]
        internal static partial void DeterminingConstructorArgumentsType(ILogger logger, Type type);

        [LoggerMessage(
            EventId = 11,
            Level = LogLevel.Debug,
            Message = "Determining value for property: {name}.")]
        internal static partial void DeterminingPropertyValue(ILogger logger, string name);

        /// <summary>
        /// This message and the next cover two separate outcomes when nothing is found for a
        /// property: a delegate called with null arguments, or a default value returned.
        /// </summary>
        [LoggerMessage(
            EventId = 12,
            Level = LogLevel.Debug,
            Message = "No information was retrieved on {name} - delegate with null arguments.")]
        internal static partial void DeterminingPropertyValueNoInformationNullValue(ILogger logger, string name);

        [LoggerMessage(
            EventId = 13,
            Level = LogLevel.Debug,
            Message = " No information is found for {name}. A default value is returned.")]
        internal static partial void DeterminingPropertyValueNoInformationDefaultValue(ILogger logger, string name);

        /// <summary>
        /// Pairs with event 0 or 1, which open manager creation.
        /// </summary>
        [LoggerMessage(
            EventId = 14,
            Level = LogLevel.Information,
            Message = "Finished RuntimeKimClassManager creation.")]
        internal static partial void RuntimeKimClassManagerCreated(ILogger logger);

        /// <summary>
        /// Closes the phase opened by event 2.
        /// </summary>
        [LoggerMessage(
            EventId = 15,
            Level = LogLevel.Information,
            Message = "Finished parsing information from ParsedClassResult to KimThing.")]
        internal static partial void FinishedParsing(ILogger logger);
    }
}
