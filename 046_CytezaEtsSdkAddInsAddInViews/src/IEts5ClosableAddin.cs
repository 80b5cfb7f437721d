namespace Cyteza.Ets.Sdk.AddIns.AddInViews
{
    /// <summary>
    /// Used for deciding to shutdown add-ins
    /// </summary>
    [Properties.PublicAPI]
    public interface IEts5ClosableAddin
    {
        /// <summary>
        /// Called from ETS to decide whether the add-in could shutdown
        /// </summary>
        /// <returns>Return true if add-in could shutdown</returns>
        bool OnPanelClosing();
    }
}
