using System;
using Cyteza.Ets.Telemetry.Abstractions.Logging;

namespace Cyteza.Ets.Telemetry.Abstractions
{
    /// <typeparam name="TException">The type of the t exception.</typeparam>
    /// <seealso cref="Cyteza.Ets.Telemetry.Abstractions.Logging.IExceptionLogEntryBuilder{TException}" />
    public class FlatExceptionLogEntryBuilder<TException> : IExceptionLogEntryBuilder<TException>
        where TException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FlatExceptionLogEntryBuilder{TException}"/> class.
        /// </summary>
        /// <param name="builder">The builder.</param>
        /// <param name="metadataKey">The metadata key.</param>
        /// <param name="exception">The exception.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown when either the exception or builder are null.
        /// </exception>
        public FlatExceptionLogEntryBuilder(ILogEntryBuilder builder, string metadataKey, TException exception)
        {
            Builder = builder ?? throw new ArgumentNullException(nameof(builder));
            MetadataKey = metadataKey;
            Exception = exception ?? throw new ArgumentNullException(nameof(exception));
        }

        /// <summary>
        /// Gets the builder.
        /// </summary>
        /// <value>
        /// The builder.
        /// </value>
        protected ILogEntryBuilder Builder { get; }

        /// <summary>
        /// Gets the metadata key.
        /// </summary>
        /// <value>
        /// The metadata key.
        /// </value>
        protected string MetadataKey { get; }

        /// <summary>
        /// Gets the exception.
        /// </summary>
        /// <value>
        /// The exception.
        /// </value>
        protected TException Exception { get; }

        /// <summary>
        /// Adds the metadata.
        /// </summary>
        /// <typeparam name="TValue">The type of the t value.</typeparam>
        /// <param name="metadata">The metadata.</param>
        public IExceptionLogEntryBuilder<TException> AddMetadata<TValue>((string Key, TValue) metadata)
        {
            Builder.AddMetadata((MakeKey(metadata.Key), metadata.Item2));
            return this;
        }

        /// <summary>
        /// Adds the metadata.
        /// </summary>
        /// <typeparam name="TValue">The type of the t value.</typeparam>
        /// <param name="key">The key.</param>
        /// <param name="extractor">The extractor.</param>
        public IExceptionLogEntryBuilder<TException> AddMetadata<TValue>(string key, Func<TException, TValue> extractor)
        {
            Builder.AddMetadata((MakeKey(key), extractor.Invoke(Exception)));
            return this;
        }

        /// <summary>
        /// Builds this instance.
        /// </summary>
        public ILogEntryBuilder Build()
        {
            return Builder;
        }

        /// <summary>
        /// Makes the key.
        /// </summary>
        /// <param name="key">The key.</param>
        private string MakeKey(string key)
        {
            return MetadataKey == null
                ? key
                : $"{MetadataKey}-{key}";
        }
    }
}
