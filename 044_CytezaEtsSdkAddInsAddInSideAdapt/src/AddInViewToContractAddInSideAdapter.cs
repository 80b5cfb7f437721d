/*
 * Adapts an add-in's view to the contract the host calls across the add-in pipeline. Most members
 * pass straight through to the view. Selection and project arguments arrive as object-model
 * DomObjects and are turned into SDK objects using the Root taken from the project during
 * Initialize. UI elements from the view are wrapped as native handle contracts, and the main UI
 * also gets a mouse hook that reports activation back to the host. Initialize must run before
 * selection changes, project events or clicks on the UI, because it sets _root and the activation
 * callback.
 */
using System;
using System.AddIn;
using System.AddIn.Contract;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Windows.Input;
using System.Xml;
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.Sdk.AddIns.AddInViews;
using Cyteza.Ets.Sdk.AddIns.Contracts;
using FrameworkElementAdapters = System.AddIn.Pipeline.FrameworkElementAdapters;

namespace Cyteza.Ets.Sdk.AddIns.AddInSideAdapters
{
    [AddInAdapter]
    public class AddInViewToContractAddInSideAdapter : ContractBase, IEts4AddInContract
    {
        /// <summary>
        /// The add-in's view that every host call is forwarded to.
        /// </summary>
        private readonly IEts4AddIn _view;
        /// <summary>
        /// SDK root of the project, set in Initialize and passed to the converter so that converted
        /// objects belong to it.
        /// </summary>
        private Root _root;
        /// <summary>
        /// Host callback used to report that the user interacted with the add-in UI.
        /// </summary>
        private IAddInActivation _addinActivation;

        public AddInViewToContractAddInSideAdapter(IEts4AddIn view)
        {
            _view = view;
        }

        public string AppId
        {
            get
            {
                return _view.AppId;
            }
        }

        public XmlDocument Configuration
        {
            get
            {
                return _view.Configuration;
            }
        }

        public XmlDocument UserConfiguration
        {
            get
            {
                return _view.UserConfiguration;
            }
        }

        /// <summary>
        /// When the view has no UI, null is returned and no mouse hook is attached.
        /// </summary>
        public INativeHandleContract GetAddInUI()
        {
            System.Windows.FrameworkElement addInUi = _view.GetAddInUI();
            if (addInUi != null)
            {
                addInUi.PreviewMouseDown += AddInUi_OnPreviewMouseDown;
                return FrameworkElementAdapters.ViewToContractAdapter(addInUi);
            }
            return null;
        }

        /// <summary>
        /// Only DomObjects are converted. Other items, and DomObjects the converter maps to null,
        /// are dropped. An empty list is still forwarded, so the view is told when the selection is
        /// cleared.
        /// </summary>
        public void Ets4SelectionChanged(IListContract<object> selectedObjects)
        {
            var convertedObjects = new List<DomObject>();
            var objectsList = CollectionAdapters.ToIList(selectedObjects);
            foreach (object selectedObject in objectsList)
            {
                if (selectedObject is Cyteza.Ets.ObjectModel.DomObject)
                {
                    var sdkObject = SdkObjectConverter.GetSdkObjectForDomObject(_root, selectedObject as Cyteza.Ets.ObjectModel.DomObject);
                    if (sdkObject != null) convertedObjects.Add(sdkObject);
                }
            }
            _view.Ets4SelectionChanged(convertedObjects);
        }

        public void ToolbarItemClick(string itemIdentifier)
        {
            _view.ToolbarItemClick(itemIdentifier);
        }

        /// <summary>
        /// The activation callback is stored first. The context adapter resolves the project in its
        /// own constructor, so an unusable project type throws before the view is initialized.
        /// </summary>
        public void Initialize(Contracts.IInitializationContext initializationContext, object hostContext, IAddInActivation addinActivation)
        {
            _addinActivation = addinActivation;

            var internalContext = new InitializationContextAdapter(initializationContext, hostContext);
            _view.Initialize(internalContext);
            var project = internalContext.Project;
            _root = project.Root;
        }

        public void Dispose()
        {
            ((IDisposable)_view).Dispose();
        }

        public INativeHandleContract GetSidebarControl(IListContract<object> selectedObjects)
        {
            var objectsList = CollectionAdapters.ToIList(selectedObjects);
            var sidebarControl = _view.GetSidebarControl(objectsList);
            return FrameworkElementAdapters.ViewToContractAdapter(sidebarControl);
        }

        public void OnProjectClosing(object closingProject, bool changesSinceProjectOpened)
        {
            // Both casts assume the host passes a DomObject and the converter returns a Project.
            // Any other value throws InvalidCastException.
            var convertedClosingProject = (Cyteza.Ets.Sdk.Project.Project)SdkObjectConverter.GetSdkObjectForDomObject(_root, (Cyteza.Ets.ObjectModel.DomObject)closingProject);
            _view.OnProjectClosing(convertedClosingProject, changesSinceProjectOpened);
        }

        public void OnProjectOpened(object openedProject)
        {
            var convertedOpenProject = (Cyteza.Ets.Sdk.Project.Project)SdkObjectConverter.GetSdkObjectForDomObject(_root, (Cyteza.Ets.ObjectModel.DomObject)openedProject);
            _view.OnProjectOpened(convertedOpenProject);
        }

        public bool ShowConfigurationDialog(XmlDocument configuration, XmlDocument userConfiguration)
        {
            return _view.ShowConfigurationDialog(configuration, userConfiguration);
        }

        /// <summary>
        /// PreviewMouseDown tunnels from the root element, so a click anywhere inside the add-in UI
        /// reaches this handler before child controls can handle it.
        /// </summary>
        private void AddInUi_OnPreviewMouseDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
        {
            _addinActivation.AddInActivated();
        }

    }
}
