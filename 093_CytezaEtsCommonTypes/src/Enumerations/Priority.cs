namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// Transmission priority of a communication object.
    /// </summary>
    public enum Priority
    {
        Low,
        High,
        Alert
    }
}
