using System.AddIn.Contract;

namespace Cyteza.Ets.Sdk.AddIns.Contracts
{
    /// <summary>
    /// Tells the host that the user activated the add-in (clicked into its user interface).
    /// </summary>
    public interface IAddInActivation : IContract
    {
        void AddInActivated();
    }
}
