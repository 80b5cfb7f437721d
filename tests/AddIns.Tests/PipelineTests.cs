using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Xml;
using Cyteza.Ets.Sdk.AddIns.AddInViews;
using EtsAddInHost;
using Xunit;
using Sdk = Cyteza.Ets.Sdk;

namespace AddIns.Tests
{
    /// <summary>
    /// The add-in pipeline as the example host joins it: host view (055) -> contract -> add-in view
    /// (044) -> add-in. System.AddIn and WPF are not in Mono: Windows only.
    /// </summary>
    public class PipelineTests
    {
        [SkippableFact]
        public void HostCallsReachTheAddInAndItsNotificationsReachTheHost()
        {
            Skip.If(Type.GetType("Mono.Runtime") != null, "System.AddIn and WPF are not in Mono");
            RunPipeline();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RunPipeline()
        {
            var addIn = new RecordingAddIn();
            var host = Program.Activate(addIn);
            var project = Cyteza.Ets.ObjectModel.ProjectFile.Open(new Cyteza.Ets.ObjectModel.Root(), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "site.xml"));
            var notification = new HostNotification();

            Program.Initialize(host, project, notification);
            host.ToolbarItemClick("refresh");

            Assert.Equal("test-add-in", host.AppId);
            Assert.Equal("Remote site", addIn.Context.Project.Name);
            Assert.Equal("Remote site", addIn.Opened.Name);
            Assert.Equal("refresh", addIn.Clicked);
            addIn.Context.HostNotification.SetStatusbarText("left", "right");
            addIn.Context.HostNotification.GetToolbarItem("refresh").IsEnabled = false;
            Assert.Equal("left | right", notification.StatusText);
            Assert.False(notification.GetToolbarItem("refresh").IsEnabled);
        }

        private sealed class RecordingAddIn : IEts4AddIn
        {
            public IInitializationContext Context { get; private set; }
            public Sdk.Project.Project Opened { get; private set; }
            public string Clicked { get; private set; }

            public string AppId => "test-add-in";
            public XmlDocument Configuration => null;
            public XmlDocument UserConfiguration => null;
            public FrameworkElement GetAddInUI() => null;
            public void Ets4SelectionChanged(IEnumerable<Sdk.DomObject> selectedObjects) { }
            public void ToolbarItemClick(string itemIdentifier) => Clicked = itemIdentifier;
            public void Initialize(IInitializationContext initializationContext) => Context = initializationContext;
            public FrameworkElement GetSidebarControl(IEnumerable<object> selectedObjects) => null;
            public void OnProjectClosing(Sdk.Project.Project closingProject, bool changesSinceProjectOpened) { }
            public void OnProjectOpened(Sdk.Project.Project openedProject) => Opened = openedProject;
            public bool ShowConfigurationDialog(XmlDocument configuration, XmlDocument userConfiguration) => false;
            public void Dispose() { }
        }
    }
}
