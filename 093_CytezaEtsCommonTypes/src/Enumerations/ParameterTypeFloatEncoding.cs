namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// Encoding of a floating-point parameter value.
    /// </summary>
    public enum ParameterTypeFloatEncoding
    {
        DPT9,
        IEEE754Single,
        IEEE754Double
    }
}
