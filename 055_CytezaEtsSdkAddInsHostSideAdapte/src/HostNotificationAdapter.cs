/*
 * Exposes the host's notification service to add-ins as a contract, and reaches that service
 * through the initialization context's HostNotification on each call.
 */
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using Cyteza.Ets.Sdk.AddIns.Contracts;

namespace Cyteza.Ets.Sdk.AddIns.HostSideAdapters
{
    public class HostNotificationAdapter : ContractBase, IHostNotification
    {
        HostViews.IInitializationContext _view;

        public HostNotificationAdapter(HostViews.IInitializationContext view) => _view = view;

        public void SelectionChanged(IListContract<object> selectedObjects)
        {
            // A null selection is ignored rather than forwarded. Otherwise the contract list is
            // turned back into an IList for the host.
            if (selectedObjects != null)
            {
                _view.HostNotification.SelectionChanged(CollectionAdapters.ToIList<object>(selectedObjects));
            }
        }

        public void SetStatusbarText(string textLeft, string textRight) => _view.HostNotification.SetStatusbarText(textLeft, textRight);

        public void ShowAppHelp() => _view.HostNotification.ShowAppHelp();

        public void SuggestContentSelectorWidth(double width) => _view.HostNotification.SuggestContentSelectorWidth(width);

        public IAddInToolbarItemContract GetToolbarItem(string id)
        {
            var item = _view.HostNotification.GetToolbarItem(id);
            // When the host has no item for the id, null is returned instead of an adapter wrapped
            // around null.
            return item == null ? null : new ToolbarItemAdapter(item);
        }
    }
}
