namespace Cyteza.Ets.Common.Types.Exceptions
{
    /// <summary>
    /// The IP constraint that an object model change violates; its name is the message resource name.
    /// </summary>
    public enum IpConstraintResult
    {
    }
}
