using System.AddIn.Contract;

namespace Cyteza.Ets.Sdk.AddIns.Contracts
{
    /// <summary>
    /// One item of the host's toolbar for an add-in, reached through <see cref="IHostNotification.GetToolbarItem"/>.
    /// </summary>
    public interface IAddInToolbarItemContract : IContract
    {
        bool IsVisible { get; set; }
        bool IsEnabled { get; set; }
        string Text { get; set; }
        string ToolTip { get; set; }
    }
}
