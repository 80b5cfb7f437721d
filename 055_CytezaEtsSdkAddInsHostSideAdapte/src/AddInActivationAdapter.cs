/*
 * Wraps the host's add-in activation view as a contract, so that add-in calls to AddInActivated
 * reach the host view.
 */
using System.AddIn.Pipeline;
using Cyteza.Ets.Sdk.AddIns.Contracts;

namespace Cyteza.Ets.Sdk.AddIns.HostSideAdapters
{
    public class AddInActivationAdapter : ContractBase, IAddInActivation
    {
        HostViews.IAddInActivation _view;

        public AddInActivationAdapter(HostViews.IAddInActivation view) => _view = view;

        public void AddInActivated() => _view.AddInActivated();
    }
}
