using System.AddIn.Contract;

namespace Cyteza.Ets.Sdk.AddIns.Contracts
{
    /// <summary>
    /// Calls of an add-in back into the host.
    /// </summary>
    public interface IHostNotification : IContract
    {
        void SelectionChanged(IListContract<object> selectedObjects);
        void SetStatusbarText(string textLeft, string textRight);
        void ShowAppHelp();
        void SuggestContentSelectorWidth(double width);
        IAddInToolbarItemContract GetToolbarItem(string id);
    }
}
