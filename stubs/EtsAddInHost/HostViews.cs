/*
 * EXAMPLE HOST: the host's side of the pipeline's host views — what it hands an add-in on
 * initialization, and what it does with the add-in's notifications (the host has no window of its
 * own: it writes them to its output and keeps its toolbar items by id).
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Cyteza.Ets.Common.Resources;
using Cyteza.Ets.Sdk.AddIns.HostViews;

namespace EtsAddInHost
{
    public sealed class InitializationContext : IInitializationContext
    {
        public InitializationContext(Cyteza.Ets.ObjectModel.Project.Project project, string addinId, IHostNotification hostNotification)
        {
            Project = project;
            AddinId = addinId;
            HostNotification = hostNotification;
        }

        public object Project { get; }
        public IEtsResources Resources { get; } = new HostResources();
        public XmlDocument Configuration { get; } = new XmlDocument();
        public XmlDocument UserConfiguration { get; } = new XmlDocument();
        public IHostNotification HostNotification { get; }
        public string AddinId { get; }

        private sealed class HostResources : IEtsResources
        {
        }
    }

    public sealed class HostNotification : IHostNotification, IAddInActivation
    {
        private readonly Dictionary<string, ToolbarItem> _toolbar = new Dictionary<string, ToolbarItem>();

        public string StatusText { get; private set; }

        public void SelectionChanged(IList<object> selectedObjects)
        {
            Console.WriteLine("selection: " + selectedObjects.Count + " object(s)");
        }

        public void SetStatusbarText(string textLeft, string textRight)
        {
            StatusText = textLeft + " | " + textRight;
            Console.WriteLine("status: " + StatusText);
        }

        public void ShowAppHelp() => Console.WriteLine("help requested");

        public void SuggestContentSelectorWidth(double width) => Console.WriteLine("content selector width: " + width);

        public IAddInToolbarItem GetToolbarItem(string id)
        {
            if (!_toolbar.TryGetValue(id, out ToolbarItem item))
            {
                _toolbar[id] = item = new ToolbarItem { Text = id, IsVisible = true, IsEnabled = true };
            }
            return item;
        }

        public void AddInActivated() => Console.WriteLine("add-in activated");

        public sealed class ToolbarItem : IAddInToolbarItem
        {
            public bool IsVisible { get; set; }
            public bool IsEnabled { get; set; }
            public string Text { get; set; }
            public string ToolTip { get; set; }
        }
    }
}
