/*
 * Calls an add-in makes back to the host: report a selection, show help, suggest a content
 * selector width, and fetch a toolbar item by id.
 */
using System;
using System.Collections.Generic;
namespace Cyteza.Ets.Sdk.AddIns.AddInViews
{
    [Properties.PublicAPI]
    public interface IHostNotification
    {
        void SelectionChanged(IEnumerable<object> selectedObjects);
        /// <summary>
        /// Marked obsolete and hidden from IntelliSense.
        /// </summary>
        [Obsolete("No longer supported in ETS6")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        void SetStatusbarText(string textLeft, string textRight);
        void ShowAppHelp();
        void SuggestContentSelectorWidth(double width);

        IAddInToolbarItem GetToolbarItem(string id);
    }
}
