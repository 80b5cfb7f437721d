/*
 * A toolbar item that adds a settable checked state to the base item's properties.
 */
namespace Cyteza.Ets.Sdk.AddIns.AddInViews
{
    [Properties.PublicAPI]
    public interface IAddInToolbarMenuItem : IAddInToolbarItem
    {
        bool IsChecked { get; set; }
    }
}
