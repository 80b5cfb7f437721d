/*
 * A toolbar toggle button: the base item's properties plus a settable checked state.
 */
namespace Cyteza.Ets.Sdk.AddIns.AddInViews
{
    [Properties.PublicAPI]
    public interface IAddInToolbarToggleButton : IAddInToolbarItem
    {
        bool IsChecked { get; set; }
    }
}
