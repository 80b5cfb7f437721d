using System;
using Cyteza.Ets.Telemetry.Abstractions.Logging;

namespace Cyteza.Ets.Telemetry.Abstractions
{
    public static class LoggingContextExtensionsError
    {
        /// <summary>
        /// Errors the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public static ILogEntryBuilder Error(this ILoggingContext context)
        {
            return context.Create(Severity.Error);
        }

        /// <summary>
        /// Errors the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="typeName">Name of the type.</param>
        public static ILogEntryBuilder Error(this ILoggingContext context, string typeName)
        {
            return context.Create(typeName, Severity.Error);
        }

        /// <summary>
        /// Errors the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public static ILogEntryBuilder Error<T>(this ILoggingContext context)
        {
            return context.Error(typeof(T));
        }

        /// <summary>
        /// Errors the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="type">The type.</param>
        public static ILogEntryBuilder Error(this ILoggingContext context, Type type)
        {
            return context.Error(type.FullName);
        }

        /// <summary>
        /// Errors the specified obj.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="obj">The object.</param>
        public static ILogEntryBuilder Error(this ILoggingContext context, object obj)
        {
            return context.Error(obj.GetType());
        }
    }
}
