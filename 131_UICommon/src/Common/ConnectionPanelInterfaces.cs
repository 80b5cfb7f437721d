using UICommon.Panels;

namespace UICommon.Common
{
    /// <summary>A panel that the profile panel shows in its place (settings, about, import) until ClosePanel.</summary>
    public interface IConnectionPanelForm
    {
        void ShowPanel(ProfilePanel host);
    }

    /// <summary>The program that hosts the profile panel (the configuration program's main form).</summary>
    public interface IConnectionPanelHost
    {
        string Type { get; }

        IConnectionPanelForm GetSettingsPanel();

        IConnectionPanelForm GetAboutPanel();
    }
}
