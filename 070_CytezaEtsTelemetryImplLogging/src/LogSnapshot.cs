/*
 * Holds one immutable bundle of log entries together with the machine, user, version and session
 * data and the time it was taken, and rejects null for every reference part. Equality is by value
 * over all six properties. The operators go through object.Equals, which handles nulls and then
 * reaches the typed Equals. GetHashCode combines the same six values so that equal snapshots hash
 * alike.
 */
using System;
using System.Collections.Generic;
using Cyteza.Ets.Telemetry.Abstractions.Data;
using Cyteza.Ets.Telemetry.Abstractions.Logging;

namespace Cyteza.Ets.Telemetry.Impl.Logging
{
  /// <inheritdoc cref="ILogSnapshot"/>
  public class LogSnapshot : ILogSnapshot, IEquatable<LogSnapshot>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="LogSnapshot"/> class.
    /// </summary>
    /// <param name="timestamp">
    /// The timestamp to assign to the snapshot.
    /// </param>
    /// <param name="errors">
    /// The log entries to store, cannot be <see langword="null"/>.
    /// </param>
    /// <param name="machine">
    /// The machine data to store, cannot be <see langword="null"/>.
    /// </param>
    /// <param name="user">
    /// The user data to store, cannot be <see langword="null"/>.
    /// </param>
    /// <param name="versions">
    /// The version data to store, cannot be <see langword="null"/>.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="errors"/>, <paramref name="machine"/>,
    /// <paramref name="user"/>, <paramref name="versions"/> is
    /// <see langword="null"/>.
    /// </exception>
    public LogSnapshot(
      DateTimeOffset timestamp,
      IEnumerable<LogEntry> errors,
      MachineData machine,
      UserData user,
      VersionData versions,
      Guid sessionId)
    {
      Timestamp = timestamp;
      Errors = errors ?? throw new ArgumentNullException(nameof(errors));
      Machine = machine ?? throw new ArgumentNullException(nameof(machine));
      User = user ?? throw new ArgumentNullException(nameof(user));
      Versions = versions ?? throw new ArgumentNullException(nameof(versions));
      SessionId = sessionId;
    }

    /// <inheritdoc/>
    public IEnumerable<LogEntry> Errors { get; }

    /// <inheritdoc/>
    public MachineData Machine { get; }

    /// <inheritdoc/>
    public Guid SessionId { get; }

    /// <inheritdoc/>
    public DateTimeOffset Timestamp { get; }

    /// <inheritdoc/>
    public UserData User { get; }

    /// <inheritdoc/>
    public VersionData Versions { get; }

    /// <summary>
    /// Two null operands compare equal and one null operand compares unequal, because the static
    /// object.Equals checks for null before calling the instance method.
    /// </summary>
    public static bool operator ==(LogSnapshot left, LogSnapshot right)
    {
      return Equals(left, right);
    }

    public static bool operator !=(LogSnapshot left, LogSnapshot right)
    {
      return !Equals(left, right);
    }

    /// <inheritdoc/>
    public bool Equals(LogSnapshot other)
    {
      if (other is null)
      {
        return false;
      }

      if (ReferenceEquals(this, other))
      {
        return true;
      }

      // Errors is compared with object.Equals on the sequences themselves, so for an array or list
      // two snapshots match only when they share the same entry collection instance, not merely
      // equal contents.
      return
        Equals(Errors, other.Errors) &&
        Machine.Equals(other.Machine) &&
        SessionId.Equals(other.SessionId) &&
        Timestamp.Equals(other.Timestamp) &&
        User.Equals(other.User) &&
        Versions.Equals(other.Versions);
    }

    /// <inheritdoc/>
    public override bool Equals(object obj)
    {
      if (obj is null)
      {
        return false;
      }

      if (ReferenceEquals(this, obj))
      {
        return true;
      }

      // The exact-type check means a LogSnapshot never equals an instance of a derived type, even
      // when all properties match, which keeps Equals symmetric.
      if (obj.GetType() != GetType())
      {
        return false;
      }

      return Equals((LogSnapshot)obj);
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
      // Any member added to the comparison in Equals must also be added here, or equal snapshots
      // could hash differently.
      return HashCode.Combine(
        Errors,
        Machine,
        SessionId,
        Timestamp,
        User,
        Versions);
    }
  }
}
