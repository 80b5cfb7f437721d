namespace Cyteza.Ets.Sdk.AddIns.HostViews
{
    /// <summary>
    /// An item of the host's toolbar for an add-in.
    /// </summary>
    public interface IAddInToolbarItem
    {
        bool IsVisible { get; set; }
        bool IsEnabled { get; set; }
        string Text { get; set; }
        string ToolTip { get; set; }
    }
}
