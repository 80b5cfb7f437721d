namespace Cyteza.Ets.Common.Types.Enumerations
{
    /// <summary>
    /// How an application program is loaded into a device.
    /// </summary>
    public enum LoadProcedureStyle
    {
        Default,
        ProductProcedure,
        MergedProcedure
    }
}
