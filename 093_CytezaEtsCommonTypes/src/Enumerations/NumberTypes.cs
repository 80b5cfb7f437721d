namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// Encoding of an integer parameter value.
    /// </summary>
    public enum NumberTypes
    {
        UnsignedInt,
        SignedInt,
        Enumeration,
        Signed = SignedInt
    }
}
