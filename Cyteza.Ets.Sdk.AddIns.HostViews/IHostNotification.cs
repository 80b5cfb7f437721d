using System.Collections.Generic;

namespace Cyteza.Ets.Sdk.AddIns.HostViews
{
    /// <summary>
    /// The host's side of the calls an add-in makes back into it.
    /// </summary>
    public interface IHostNotification
    {
        void SelectionChanged(IList<object> selectedObjects);
        void SetStatusbarText(string textLeft, string textRight);
        void ShowAppHelp();
        void SuggestContentSelectorWidth(double width);
        IAddInToolbarItem GetToolbarItem(string id);
    }
}
