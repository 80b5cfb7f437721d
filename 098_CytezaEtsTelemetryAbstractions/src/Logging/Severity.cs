namespace Cyteza.Ets.Telemetry.Abstractions.Logging
{
    public enum Severity
    {
        Debug,
        Info,
        Warn,
        Error,
        Fatal
    }
}
