/*
 * Adapts the host's notification contract to the interface add-in views call. Most calls are
 * forwarded unchanged. Selections go the other way from the add-in adapter: SDK DomObjects are
 * unwrapped to their DeagleObject, and the result is wrapped as a list contract for the host.
 * Toolbar items returned by the host are wrapped in a view-side adapter.
 */
using System.Collections.Generic;
using System.AddIn.Pipeline;
using Cyteza.Ets.Sdk.AddIns.Contracts;
using Cyteza.Ets.Sdk.AddIns.AddInViews;
using System.AddIn.Contract;
using System.Windows;
using System.Windows.Controls;
using Cyteza.Ets.ObjectModel;

namespace Cyteza.Ets.Sdk.AddIns.AddInSideAdapters
{
    public class HostNotificationAdapter : Cyteza.Ets.Sdk.AddIns.AddInViews.IHostNotification
    {
        private Cyteza.Ets.Sdk.AddIns.Contracts.IHostNotification _contract;


        public HostNotificationAdapter(Cyteza.Ets.Sdk.AddIns.Contracts.IHostNotification contract)
        {
            _contract = contract;
        }

        /// <summary>
        /// A null selection sends nothing to the host. For example, [domA with DeagleObject X, domB
        /// with null DeagleObject, "text"] becomes [X, "text"]: non-DomObjects pass as they are,
        /// and DomObjects without an underlying object are skipped.
        /// </summary>
        public void SelectionChanged(IEnumerable<object> selectedObjects)
        {
            if (selectedObjects != null)
            {
                var convertedObjects = new List<object>();
                foreach (object selectedObject in selectedObjects)
                {
                    if (selectedObject is DomObject)
                    {
                        var selectedDomObject = (DomObject)selectedObject;
                        if (selectedDomObject.DeagleObject != null)
                        convertedObjects.Add(selectedDomObject.DeagleObject);
                    }
                    else
                        convertedObjects.Add(selectedObject);
                }

                _contract.SelectionChanged(CollectionAdapters.ToIListContract<object>(convertedObjects));
            }
        }

        public void SetStatusbarText(string textLeft, string textRight)
        {
            _contract.SetStatusbarText(textLeft, textRight);
        }

        public void ShowAppHelp()
        {
            _contract.ShowAppHelp();
        }

        public void SuggestContentSelectorWidth(double width)
        {
            _contract.SuggestContentSelectorWidth(width);
        }

        /// <summary>
        /// A missing item stays null instead of being wrapped, so callers can test the result for
        /// null.
        /// </summary>
        public IAddInToolbarItem GetToolbarItem(string id)
        {
            var item = _contract.GetToolbarItem(id);
            return item == null ? null : new ToolbarItemAdapter(item);
        }
    }
}
