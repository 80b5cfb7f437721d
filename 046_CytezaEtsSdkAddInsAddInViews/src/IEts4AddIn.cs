/*
 * The core add-in contract. An add-in is disposable and exposes an id and two XML configurations.
 * The host calls its methods to initialize it, to get its main UI and sidebar elements, and to
 * pass in selection changes, toolbar clicks and project open and close events.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml;
using Cyteza.Ets.Sdk.Project;

namespace Cyteza.Ets.Sdk.AddIns.AddInViews
{
    [Properties.PublicAPI]
    public interface IEts4AddIn : IDisposable
    {
        /// <summary>
        /// Gets the unique identifier of the add-in.
        /// </summary>
        string AppId { get; }

        /// <summary>
        /// Gets the add-in configuration.
        /// </summary>
        XmlDocument Configuration { get; }

        /// <summary>
        /// Gets the add-in user configuration.
        /// </summary>
        XmlDocument UserConfiguration { get; }


        FrameworkElement GetAddInUI();
        void Ets4SelectionChanged(IEnumerable<DomObject> selectedObjects);
        void ToolbarItemClick(string itemIdentifier);
        /// <summary>
        /// The context supplies the project, resources, both configurations, the host notification
        /// interface and the dialog service.
        /// </summary>
        void Initialize(IInitializationContext initializationContext);
        FrameworkElement GetSidebarControl(IEnumerable<object> selectedObjects);
        void OnProjectClosing(Project.Project closingProject, bool changesSinceProjectOpened);
        void OnProjectOpened(Project.Project openedProject);
        /// <summary>
        /// Unlike the method in IEditAddInConfiguration, this overload takes no dialog service.
        /// </summary>
        bool ShowConfigurationDialog(XmlDocument configuration, XmlDocument userConfiguration);
    }
}
