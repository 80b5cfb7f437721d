using Cyteza.Ets.Telemetry.Abstractions.Logging;
using System;

namespace Cyteza.Ets.Telemetry.Abstractions
{
    public static class LoggingContextExtensionsDebug
    {
        /// <summary>
        /// Debugs the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public static ILogEntryBuilder Debug(this ILoggingContext context)
        {
            return context.Create(Severity.Debug);
        }

        /// <summary>
        /// Debugs the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="typeName">Name of the type.</param>
        public static ILogEntryBuilder Debug(this ILoggingContext context, string typeName)
        {
            return context.Create(typeName, Severity.Debug);
        }

        /// <summary>
        /// Debugs the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public static ILogEntryBuilder Debug<T>(this ILoggingContext context)
        {
            return context.Debug(typeof(T));
        }

        /// <summary>
        /// Debugs the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="type">The type.</param>
        public static ILogEntryBuilder Debug(this ILoggingContext context, Type type)
        {
            return context.Debug(type.FullName);
        }

        /// <summary>
        /// Debugs the specified obj.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="obj">The object.</param>
        public static ILogEntryBuilder Debug(this ILoggingContext context, object obj)
        {
            return context.Debug(obj.GetType());
        }
    }
}
