using System;

namespace Cyteza.Ets.Telemetry.Uploader.UploaderProcess
{
    /// <summary>
    ///     The commands given after the options; none given means <see cref="All" />.
    /// </summary>
    [Flags]
    public enum UploaderCommands
    {
        None = 0,
        Metrics = 1,
        ErrorLogs = 2,
        All = Metrics | ErrorLogs
    }
}
