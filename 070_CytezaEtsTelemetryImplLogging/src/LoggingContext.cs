/*
 * Gathers log entries from any thread into a concurrent bag and hands them out as an array. By
 * default the store is emptied by swapping in a new bag. Builders it creates submit back into it.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Cyteza.Ets.Telemetry.Abstractions.Logging;

namespace Cyteza.Ets.Telemetry.Impl.Logging
{
  /// <inheritdoc cref="ILoggingContext"/>
  public class LoggingContext : ILoggingContext
  {
    private readonly object _sync = new object();
    private ConcurrentBag<LogEntry> _entries;

    /// <summary>
    /// Initializes a new instance of the <see cref="LoggingContext"/> class.
    /// </summary>
    public LoggingContext()
    {
      _entries = new ConcurrentBag<LogEntry>();
    }

    /// <inheritdoc/>
    public void AddEntry(in LogEntry entry)
    {
      lock (_sync)
      {
        _entries.Add(entry);
      }
    }

    /// <inheritdoc/>
    public ILogEntryBuilder Create(
      string typeName,
      Severity severity)
    {
      return new LogEntryBuilder(this, typeName, severity);
    }

    /// <inheritdoc/>
    public IEnumerable<LogEntry> GetEntries(bool retain = false)
    {
      // Copying to an array first means the returned result is unaffected by entries added
      // afterwards.
      lock (_sync)
      {
        var entriesAsArray = _entries.ToArray();

        if (!retain)
        {
          _entries = new ConcurrentBag<LogEntry>();
        }

        return entriesAsArray;
      }
    }
  }
}
