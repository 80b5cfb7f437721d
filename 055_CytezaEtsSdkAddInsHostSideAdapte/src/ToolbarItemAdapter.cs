using System.AddIn.Pipeline;
using Cyteza.Ets.Sdk.AddIns.Contracts;

namespace Cyteza.Ets.Sdk.AddIns.HostSideAdapters
{
    /// <summary>
    /// A host toolbar item (host view) handed to the add-in as a contract.
    /// </summary>
    public class ToolbarItemAdapter : ContractBase, IAddInToolbarItemContract
    {
        private readonly HostViews.IAddInToolbarItem _view;

        public ToolbarItemAdapter(HostViews.IAddInToolbarItem view) => _view = view;

        public bool IsVisible { get => _view.IsVisible; set => _view.IsVisible = value; }
        public bool IsEnabled { get => _view.IsEnabled; set => _view.IsEnabled = value; }
        public string Text { get => _view.Text; set => _view.Text = value; }
        public string ToolTip { get => _view.ToolTip; set => _view.ToolTip = value; }
    }
}
