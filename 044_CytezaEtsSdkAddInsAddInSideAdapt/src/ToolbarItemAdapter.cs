using Cyteza.Ets.Sdk.AddIns.AddInViews;
using Cyteza.Ets.Sdk.AddIns.Contracts;

namespace Cyteza.Ets.Sdk.AddIns.AddInSideAdapters
{
    /// <summary>
    /// The host's toolbar item (contract) as the add-in sees it.
    /// </summary>
    public class ToolbarItemAdapter : IAddInToolbarItem
    {
        private readonly IAddInToolbarItemContract _contract;

        public ToolbarItemAdapter(IAddInToolbarItemContract contract)
        {
            _contract = contract;
        }

        public bool IsVisible { get { return _contract.IsVisible; } set { _contract.IsVisible = value; } }
        public bool IsEnabled { get { return _contract.IsEnabled; } set { _contract.IsEnabled = value; } }
        public string Text { get { return _contract.Text; } set { _contract.Text = value; } }
        public string ToolTip { get { return _contract.ToolTip; } set { _contract.ToolTip = value; } }
    }
}
