using Cyteza.Ets.Telemetry.Abstractions.Logging;
using System;

namespace Cyteza.Ets.Telemetry.Abstractions
{
    public static class LoggingContextExtensionsFatal
    {
        /// <summary>
        /// Fatals the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public static ILogEntryBuilder Fatal(this ILoggingContext context)
        {
            return context.Create(Severity.Fatal);
        }

        /// <summary>
        /// Fatals the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="typeName">Name of the type.</param>
        public static ILogEntryBuilder Fatal(this ILoggingContext context, string typeName)
        {
            return context.Create(typeName, Severity.Fatal);
        }

        /// <summary>
        /// Fatals the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        public static ILogEntryBuilder Fatal<T>(this ILoggingContext context)
        {
            return context.Fatal(typeof(T));
        }

        /// <summary>
        /// Fatals the specified context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="type">The type.</param>
        public static ILogEntryBuilder Fatal(this ILoggingContext context, Type type)
        {
            return context.Fatal(type.FullName);
        }

        /// <summary>
        /// Fatals the specified obj.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="obj">The object.</param>
        public static ILogEntryBuilder Fatal(this ILoggingContext context, object obj)
        {
            return context.Fatal(obj.GetType());
        }
    }
}
