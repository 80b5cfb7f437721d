using System;
using System.Collections.Generic;
using Cyteza.Ets.Telemetry.Abstractions.Data;

namespace Cyteza.Ets.Telemetry.Abstractions.Logging
{
    public interface ILogSnapshot
    {
        IEnumerable<LogEntry> Errors { get; }

        MachineData Machine { get; }

        Guid SessionId { get; }

        DateTimeOffset Timestamp { get; }

        UserData User { get; }

        VersionData Versions { get; }
    }
}
