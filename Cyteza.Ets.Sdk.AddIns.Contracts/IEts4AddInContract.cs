using System;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Xml;

namespace Cyteza.Ets.Sdk.AddIns.Contracts
{
    /// <summary>
    /// The contract of an engineering-program add-in: what the host calls on the add-in. User
    /// interfaces cross as native handles, selections as list contracts of object-model objects,
    /// projects as object-model projects.
    /// </summary>
    [AddInContract]
    public interface IEts4AddInContract : IContract, IDisposable
    {
        string AppId { get; }
        XmlDocument Configuration { get; }
        XmlDocument UserConfiguration { get; }

        INativeHandleContract GetAddInUI();
        void Ets4SelectionChanged(IListContract<object> selectedObjects);
        void ToolbarItemClick(string itemIdentifier);
        void Initialize(IInitializationContext initializationContext, object hostContext, IAddInActivation addinActivation);
        INativeHandleContract GetSidebarControl(IListContract<object> selectedObjects);
        void OnProjectClosing(object closingProject, bool changesSinceProjectOpened);
        void OnProjectOpened(object openedProject);
        bool ShowConfigurationDialog(XmlDocument configuration, XmlDocument userConfiguration);
    }
}
