namespace Cyteza.Ets.Telemetry.Abstractions.Logging
{
    public interface ILoggingContext
    {
        void AddEntry(in LogEntry entry);

        ILogEntryBuilder Create(string typeName, Severity severity);
    }
}
