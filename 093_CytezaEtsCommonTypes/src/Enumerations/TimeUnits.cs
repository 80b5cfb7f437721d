namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// Unit of a time parameter value.
    /// </summary>
    public enum TimeUnits
    {
        Years,
        Months,
        Days,
        Hours,
        Minutes,
        Seconds,
        TenSeconds,
        HundredSeconds,
        Milliseconds,
        TenMilliseconds,
        HundredMilliseconds
    }
}
