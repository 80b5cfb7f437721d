namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// Encoding of a date parameter value.
    /// </summary>
    public enum ParameterTypeDateEncoding
    {
        DPT11,
        ISO8601
    }
}
