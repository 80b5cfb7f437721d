using Cyteza.Ets.Telemetry.Abstractions.Logging;
using System;

namespace Cyteza.Ets.Telemetry.Abstractions
{
    public static class LoggingContextExtensionsInfo
    {
        /// <summary>
        /// Infoes the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public static ILogEntryBuilder Info(this ILoggingContext context)
        {
            return context.Create(Severity.Info);
        }

        /// <summary>
        /// Infoes the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="typeName">Name of the type.</param>
        public static ILogEntryBuilder Info(this ILoggingContext context, string typeName)
        {
            return context.Create(typeName, Severity.Info);
        }

        /// <summary>
        /// Infoes the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public static ILogEntryBuilder Info<T>(this ILoggingContext context)
        {
            return context.Info(typeof(T));
        }

        /// <summary>
        /// Infoes the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="type">The type.</param>
        public static ILogEntryBuilder Info(this ILoggingContext context, Type type)
        {
            return context.Info(type.FullName);
        }

        /// <summary>
        /// Infoes the specified obj.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="obj">The object.</param>
        public static ILogEntryBuilder Info(this ILoggingContext context, object obj)
        {
            return context.Info(obj.GetType());
        }
    }
}
