using Cyteza.Ets.Telemetry.Abstractions.Logging;
using System;

namespace Cyteza.Ets.Telemetry.Abstractions
{
    public static class LoggingContextExtensionsWarn
    {
        /// <summary>
        /// Warns the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public static ILogEntryBuilder Warn(this ILoggingContext context)
        {
            return context.Create(Severity.Warn);
        }

        /// <summary>
        /// Warns the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="typeName">Name of the type.</param>
        public static ILogEntryBuilder Warn(this ILoggingContext context, string typeName)
        {
            return context.Create(typeName, Severity.Warn);
        }

        /// <summary>
        /// Warns the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public static ILogEntryBuilder Warn<T>(this ILoggingContext context)
        {
            return context.Warn(typeof(T));
        }

        /// <summary>
        /// Warns the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="type">The type.</param>
        public static ILogEntryBuilder Warn(this ILoggingContext context, Type type)
        {
            return context.Warn(type.FullName);
        }

        /// <summary>
        /// Warns the specified obj.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="obj">The object.</param>
        public static ILogEntryBuilder Warn(this ILoggingContext context, object obj)
        {
            return context.Warn(obj.GetType());
        }
    }
}
