using System;
using System.IO;
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.Sdk;
using Sdk = Cyteza.Ets.Sdk;

namespace EtsSdk.Tests
{
    /// <summary>
    /// The engineering program's part for the tests: it opens the sample project on the object-model
    /// stand-in and starts the SDK as the add-ins do (new Root(project.Root, AddinExecutionContext)),
    /// with the example host's host context (bus connection on the bus stand-in's simulated bus).
    /// </summary>
    internal static class SimulatedHost
    {
        internal static readonly string ProjectFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "house.xml");

        /// <summary>Opens the sample project and starts the SDK for an add-in on it.</summary>
        internal static Sdk.Root OpenProject(out Cyteza.Ets.ObjectModel.Project.Project project)
        {
            project = ProjectFile.Open(new Cyteza.Ets.ObjectModel.Root(), ProjectFilePath);
            return new Sdk.Root(project.Root, new AddinExecutionContext(project, new EtsAddInHost.HostContext(), "EtsSdk.Tests"));
        }
    }
}
