/*
 * Source-generated logging methods: each attribute supplies event id, level and template, and
 * placeholders such as {writeType} bind to parameters of the same name.
 */
using Microsoft.Extensions.Logging;

namespace Cyteza.Kim.KimGenerator
{
    internal static partial class LogMessages
    {
        [LoggerMessage(EventId = 0, Level = LogLevel.Information, Message = "Start generating ClassTemplates from the Parsed Class Results")]
        internal static partial void StartGeneration(ILogger logger);

        [LoggerMessage(EventId = 1, Level = LogLevel.Information, Message = "Writing {writeType} : {classNamespace} - {className}")]
        internal static partial void Writing(ILogger logger, string writeType, string classNamespace, string className );
    }
}
