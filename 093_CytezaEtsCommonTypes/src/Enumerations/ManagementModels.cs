namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// Management model of a mask version.
    /// </summary>
    public enum ManagementModels
    {
        None,
        Bcu1,
        Bcu2,
        PropertyBased,
        SystemB
    }
}
