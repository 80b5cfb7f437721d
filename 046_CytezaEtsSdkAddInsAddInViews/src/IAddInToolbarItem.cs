/*
 * Common settable state of a toolbar item, which the menu item and toggle button interfaces
 * extend.
 */
namespace Cyteza.Ets.Sdk.AddIns.AddInViews
{
    [Properties.PublicAPI]
    public interface IAddInToolbarItem
    {
        bool IsVisible { get; set; }
        bool IsEnabled { get; set; }
        string Text { get; set; }
        string ToolTip { get; set; }
    }
}
