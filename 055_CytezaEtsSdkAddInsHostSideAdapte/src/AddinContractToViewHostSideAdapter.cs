/*
 * Presents an add-in's contract to the host as the host view, and passes each call through to the
 * contract. UI calls get native-handle contracts back, which are turned into FrameworkElement
 * views. Selection lists and initialization arguments are wrapped in contract adapters before they
 * go to the add-in. A ContractHandle is taken on the contract at construction and kept until
 * Dispose releases it.
 */
using System;
using System.AddIn;
using System.AddIn.Pipeline;
using System.Collections.Generic;
using System.Windows;
using System.Xml;
using Cyteza.Ets.Sdk.AddIns.Contracts;
using Cyteza.Ets.Sdk.AddIns.HostViews;
using Cyteza.Ets.ObjectModel;

namespace Cyteza.Ets.Sdk.AddIns.HostSideAdapters
{
    // Host side adapter that exposes the add-in contract as the host's view,
    // turning the INativeHandleContract results into FrameworkElement views.
    [HostAdapter]
    public class AddinContractToViewHostSideAdapter : IEts4AddInHostView, IDisposable
    {
        IEts4AddInContract _contract;
        private ContractHandle _handle;

        public AddinContractToViewHostSideAdapter(IEts4AddInContract contract)
        {
            _contract = contract;
            // The handle takes a lifetime token on the contract, which keeps the contract alive
            // until Dispose releases the handle.
            _handle = new ContractHandle(contract);
        }

        public string AppId { get => _contract.AppId; }

        public XmlDocument Configuration { get => _contract.Configuration; }

        public XmlDocument UserConfiguration { get => _contract.UserConfiguration; }

        public FrameworkElement GetAddInUI()
        {
            var ieHandle = _contract.GetAddInUI();
            return FrameworkElementAdapters.ContractToViewAdapter(ieHandle);
        }

        public void Ets4SelectionChanged(IList<object> selectedObjects)
        {
            var selection = new List<object>();
            DomObject domObject;
            foreach (var selectedObject in selectedObjects)
            {
                domObject = selectedObject as DomObject;

                // Only DomObject items are forwarded. Other item types and null entries are
                // dropped, so an empty list goes to the add-in when nothing matches.
                if (domObject != null)
                {
                    selection.Add(domObject);
                }
            }

            {
                // The filtered list is wrapped as an IListContract so that it can be passed to the
                // contract.
                var selectedObjs = CollectionAdapters.ToIListContract<object>(selection);
                _contract.Ets4SelectionChanged(selectedObjs);
            }
        }

        public void ToolbarItemClick(string itemIdentifier) => _contract.ToolbarItemClick(itemIdentifier);

        /// <summary>
        /// Both host views are wrapped in contract adapters so the add-in receives contract types,
        /// while hostContext is passed on unchanged.
        /// </summary>
        public void Initialize(HostViews.IInitializationContext initializationContext, object hostContext, HostViews.IAddInActivation addinActivation)
        {
            _contract.Initialize(
                new InitializationContextAdapter(initializationContext),
                hostContext,
                new AddInActivationAdapter(addinActivation));
        }

        /// <summary>
        /// The contract is disposed only if it implements IDisposable. Setting _handle to null
        /// makes a second Dispose skip the handle.
        /// </summary>
        public void Dispose()
        {
            (_contract as IDisposable)?.Dispose();
            _handle?.Dispose();
            _handle = null;
        }

        public FrameworkElement GetSidebarControl(IList<object> selectedObjects)
        {
            // Unlike Ets4SelectionChanged, this method passes the selection on without filtering
            // it for DomObject items.
            var selection = CollectionAdapters.ToIListContract<object>(selectedObjects);
            var sidebarControl = _contract.GetSidebarControl(selection);
            return FrameworkElementAdapters.ContractToViewAdapter(sidebarControl);
        }

        public void OnProjectClosing(object closingProject, bool changesSinceProjectOpened) => _contract.OnProjectClosing(closingProject, changesSinceProjectOpened);

        public void OnProjectOpened(object openedProject) => _contract.OnProjectOpened(openedProject);

        public bool ShowConfigurationDialog(XmlDocument configuration, XmlDocument userConfiguration) => _contract.ShowConfigurationDialog(configuration, userConfiguration);
    }
}
