namespace Cyteza.Ets.Common.Resources
{
    /// <summary>
    /// The engineering program's resources that the host hands to an add-in on initialization
    /// (passed through the add-in pipeline unchanged).
    /// </summary>
    public interface IEtsResources
    {
    }
}
