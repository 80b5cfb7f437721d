using Cyteza.Ets.Telemetry.Abstractions.Logging;
using System;

namespace Cyteza.Ets.Telemetry.Abstractions
{
    public static class LoggingContextExtensions
    {
        /// <summary>
        /// The unknown type name.
        /// </summary>
        public const string UnknownTypeName = "UNKNOWN";

        /// <summary>
        /// Creates the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="severity">The severity.</param>
        public static ILogEntryBuilder Create(this ILoggingContext context, Severity severity)
        {
            return context.Create(UnknownTypeName, severity);
        }

        /// <summary>
        /// Creates the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="type">The type.</param>
        /// <param name="severity">The severity.</param>
        public static ILogEntryBuilder Create(this ILoggingContext context, Type type, Severity severity)
        {
            return context.Create(type.FullName, severity);
        }

        /// <summary>
        /// Creates the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="severity">The severity.</param>
        public static ILogEntryBuilder Create<T>(this ILoggingContext context, Severity severity)
        {
            return context.Create(typeof(T), severity);
        }

        /// <summary>
        /// Creates the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="obj">The object.</param>
        /// <param name="severity">The severity.</param>
        public static ILogEntryBuilder Create(this ILoggingContext context, object obj, Severity severity)
        {
            return context.Create(obj.GetType(), severity);
        }
    }
}
