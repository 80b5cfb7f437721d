namespace Cyteza.Ets.Sdk.AddIns.HostViews
{
    /// <summary>
    /// Receives the add-in's activation (the user clicked into its user interface).
    /// </summary>
    public interface IAddInActivation
    {
        void AddInActivated();
    }
}
