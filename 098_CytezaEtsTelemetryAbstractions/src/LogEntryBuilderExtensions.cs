using Cyteza.Ets.Telemetry.Abstractions.Data;
using Cyteza.Ets.Telemetry.Abstractions.Logging;
using System;

namespace Cyteza.Ets.Telemetry.Abstractions
{
    public static class LogEntryBuilderExtensions
    {
        /// <summary>
        /// Adds the metadata.
        /// </summary>
        /// <param name="builder">The builder.</param>
        /// <param name="key">The key.</param>
        /// <param name="subMetadata">The sub metadata.</param>
        public static ILogEntryBuilder AddMetadata(this ILogEntryBuilder builder, string key, IMetadataCollection subMetadata)
        {
            return builder.AddMetadata((key, subMetadata));
        }

        /// <summary>
        /// Adds the metadata.
        /// </summary>
        /// <param name="builder">The builder.</param>
        /// <param name="key">The key.</param>
        /// <param name="extractor">The extractor.</param>
        public static ILogEntryBuilder AddMetadata(this ILogEntryBuilder builder, string key, Func<IMetadataCollection> extractor)
        {
            var metadata = extractor.Invoke();
            return AddMetadata(builder, key, metadata);
        }

        /// <summary>
        /// Adds the metadata.
        /// </summary>
        /// <typeparam name="TSource">The type of the t source.</typeparam>
        /// <param name="builder">The builder.</param>
        /// <param name="key">The key.</param>
        /// <param name="source">The source.</param>
        /// <param name="extractor">The extractor.</param>
        public static ILogEntryBuilder AddMetadata<TSource>(this ILogEntryBuilder builder, string key, TSource source, Func<TSource, IMetadataCollection> extractor)
        {
            var metadata = extractor.Invoke(source);
            return AddMetadata(builder, key, metadata);
        }
    }
}
