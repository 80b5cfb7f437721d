using System.ComponentModel;

namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// Access right of a parameter.
    /// </summary>
    [TypeConverter(typeof(AccessTypeConverter))]
    public enum Access
    {
        None,
        Read,
        ReadWrite,
        ReadOnly = Read
    }
}
