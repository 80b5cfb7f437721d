using Cyteza.Ets.Telemetry.Abstractions.Data;
using Cyteza.Ets.Telemetry.Abstractions.Logging;
using System;

namespace Cyteza.Ets.Telemetry.Abstractions
{
    public static class ExceptionLogEntryBuilderExtensions
    {
        /// <summary>
        /// The exception key.
        /// </summary>
        public const string ExceptionKey = "exception";

        /// <summary>
        /// The inner exception key.
        /// </summary>
        public const string InnerExceptionKey = "inner-exception";

        /// <summary>
        /// The stack trace key.
        /// </summary>
        public const string StackTraceKey = "stackTrace";

        /// <summary>
        /// The type key.
        /// </summary>
        public const string TypeKey = "type";

        /// <summary>
        /// The unavailable stack trace data.
        /// </summary>
        public const string UnavailableStackTraceData = "n/a";

        /// <summary>
        /// Adds an exception.
        /// </summary>
        public static IExceptionLogEntryBuilder<TException> AddException<TException>(this ILogEntryBuilder builder, TException exception)
            where TException : Exception
        {
            return AddStackTrace(StartExceptionBuildContext(builder, exception));
        }

        /// <summary>
        /// Adds an inner exception.
        /// </summary>
        public static IExceptionLogEntryBuilder<TInnerException> AddInnerException<TInnerException>(this ILogEntryBuilder builder, TInnerException innerException)
            where TInnerException : Exception
        {
            return AddType(AddStackTrace(StartInnerExceptionBuildContext(builder, innerException)));
        }

        /// <summary>
        /// Adds the stack trace.
        /// </summary>
        /// <typeparam name="TException">The type of the t exception.</typeparam>
        /// <param name="builder">The builder.</param>
        public static IExceptionLogEntryBuilder<TException> AddStackTrace<TException>(this IExceptionLogEntryBuilder<TException> builder)
           where TException : Exception
        {
            return builder.AddMetadata(StackTraceKey, (ex) => ex.StackTrace ?? UnavailableStackTraceData);
        }

        /// <summary>
        /// Adds the type.
        /// </summary>
        /// <typeparam name="TException">The type of the t exception.</typeparam>
        /// <param name="builder">The builder.</param>
        public static IExceptionLogEntryBuilder<TException> AddType<TException>(this IExceptionLogEntryBuilder<TException> builder)
            where TException : Exception
        {
            return builder.AddMetadata(TypeKey, (ex) => ex.GetType().FullName);
        }

        /// <summary>
        /// Starts the exception build context.
        /// </summary>
        /// <typeparam name="TException">The type of the t exception.</typeparam>
        /// <param name="builder">The builder.</param>
        /// <param name="exception">The exception.</param>
        private static IExceptionLogEntryBuilder<TException> StartExceptionBuildContext<TException>(this ILogEntryBuilder builder, TException exception)
            where TException : Exception
        {
            return new FlatExceptionLogEntryBuilder<TException>(builder, null, exception);
        }

        /// <summary>
        /// Starts the inner exception build context.
        /// </summary>
        /// <typeparam name="TInnerException">The type of the t inner exception.</typeparam>
        /// <param name="builder">The builder.</param>
        /// <param name="innerException">The inner exception.</param>
        private static IExceptionLogEntryBuilder<TInnerException> StartInnerExceptionBuildContext<TInnerException>(this ILogEntryBuilder builder, TInnerException innerException)
            where TInnerException : Exception
        {
            return new FlatExceptionLogEntryBuilder<TInnerException>(builder, InnerExceptionKey, innerException);
        }
    }
}
