using System;

namespace Cyteza.Ets.Telemetry.Abstractions.Logging
{
    public interface ILogEntryBuilder
    {
        ILogEntryBuilder AddMetadata(params (string key, object value)[] metadata);

        ILogEntryBuilder AddMetadata<T>((string key, T value) metadata);

        LogEntry Build();

        ILogEntryBuilder Message(string message);

        void Submit(ILoggingContext context);

        void Submit();

        ILogEntryBuilder Timestamp(DateTimeOffset timestamp);
    }
}
