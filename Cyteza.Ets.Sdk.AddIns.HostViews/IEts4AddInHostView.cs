using System.Collections.Generic;
using System.Windows;
using System.Xml;

namespace Cyteza.Ets.Sdk.AddIns.HostViews
{
    /// <summary>
    /// The host's view of an add-in. Selections and projects are object-model objects.
    /// </summary>
    public interface IEts4AddInHostView
    {
        string AppId { get; }
        XmlDocument Configuration { get; }
        XmlDocument UserConfiguration { get; }

        FrameworkElement GetAddInUI();
        void Ets4SelectionChanged(IList<object> selectedObjects);
        void ToolbarItemClick(string itemIdentifier);
        void Initialize(IInitializationContext initializationContext, object hostContext, IAddInActivation addinActivation);
        FrameworkElement GetSidebarControl(IList<object> selectedObjects);
        void OnProjectClosing(object closingProject, bool changesSinceProjectOpened);
        void OnProjectOpened(object openedProject);
        bool ShowConfigurationDialog(XmlDocument configuration, XmlDocument userConfiguration);
    }
}
