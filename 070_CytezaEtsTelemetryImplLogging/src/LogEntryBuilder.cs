/*
 * Accumulates the parts of one log entry through chained setters that each return the same
 * builder, then turns them into a LogEntry in Build. The type name and severity are fixed at
 * construction, while the message, metadata and timestamp can be changed. Submit builds the entry
 * and hands it to a logging context, either one passed in or the one given at construction.
 * Builders made by LoggingContext.Create carry that context. Nothing is reset after Build, so
 * repeated builds yield entries with the same values.
 */
using Cyteza.Ets.Telemetry.Abstractions.Data;
using Cyteza.Ets.Telemetry.Abstractions.Logging;
using System;

namespace Cyteza.Ets.Telemetry.Impl.Logging
{
  /// <inheritdoc cref="ILogEntryBuilder"/>
  public class LogEntryBuilder : ILogEntryBuilder
  {
    /// <summary>
    /// Stays null for builders made with the two-argument constructor, so calling Submit() on them
    /// passes null on and throws.
    /// </summary>
    private readonly ILoggingContext _context;
    private readonly Severity _severity;
    private readonly string _typeName;

    private string _message;
    private IMetadataCollection _metadata;
    private DateTimeOffset _timestamp;

    /// <summary>
    /// Initializes a new instance of the <see cref="LogEntryBuilder"/> class.
    /// </summary>
    /// <param name="typeName">
    /// The creator-defined type of the log entry, cannot be <see langword="null"/>.
    /// </param>
    /// <param name="severity">The severity of the log entry.</param>
    public LogEntryBuilder(string typeName, Severity severity)
    {
      _context = null;
      _typeName = typeName ?? throw new ArgumentNullException(nameof(typeName));
      _severity = severity;

      // The timestamp is taken when the builder is created, not at Build, unless Timestamp
      // overrides it; an entry built a second later still carries the creation time.
      _timestamp = DateTimeOffset.UtcNow;
      _message = null;
      // Starts empty so AddMetadata always has a collection to call Set on.
      _metadata = new MetadataCollection();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LogEntryBuilder"/> class.
    /// </summary>
    /// <remarks>
    /// This variant of the constructor connects to a context upon build.
    /// </remarks>
    /// <param name="context">
    /// The context to add the log entry to, cannot be <see langword="null"/>.
    /// </param>
    /// <param name="typeName">
    /// The creator-defined type of the log entry, cannot be <see langword="null"/>.
    /// </param>
    /// <param name="severity">The severity of the log entry.</param>
    public LogEntryBuilder(
      ILoggingContext context,
      string typeName,
      Severity severity)
      : this(typeName, severity)
    {
      _context = context ?? throw new ArgumentNullException(nameof(context));
    }

    /// <inheritdoc/>
    public ILogEntryBuilder AddMetadata(
      params (string key, object value)[] metadata)
    {
      // The builder keeps the collection that Set returns, so each call's result becomes the base
      // for the next call.
      _metadata = _metadata.Set(metadata);
      return this;
    }

    /// <inheritdoc/>
    public ILogEntryBuilder AddMetadata<T>(
      (string key, T value) metadata)
    {
      var (key, value) = metadata;
      _metadata = _metadata.Set(key, value);
      return this;
    }

    /// <inheritdoc/>
    public LogEntry Build()
    {
      return new LogEntry(
        _timestamp,
        _severity,
        _message,
        _typeName,
        _metadata);
    }

    /// <inheritdoc/>
    public ILogEntryBuilder Message(string message)
    {
      _message = message;
      return this;
    }

    /// <inheritdoc/>
    public void Submit(ILoggingContext context)
    {
      if (context is null)
      {
        throw new ArgumentNullException(nameof(context));
      }

      var entry = Build();
      context.AddEntry(entry);
    }

    /// <inheritdoc/>
    /// <exception cref="ArgumentNullException">
    /// The builder was constructed witohut providing a context to submit the
    /// built log entry to.
    /// </exception>
    public void Submit()
    {
      Submit(_context);
    }

    /// <inheritdoc/>
    public ILogEntryBuilder Timestamp(DateTimeOffset timestamp)
    {
      _timestamp = timestamp;
      return this;
    }
  }
}
