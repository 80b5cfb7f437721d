using System;
using System.ServiceModel;
using Cyteza.Ets.Sdk.Project;

namespace Welsaria.Omega.Core.Configuration.Ets
{
    /// <summary>
    /// Where the services come from: inside the engineering program, once the add-in has set the open
    /// project, the services work on it directly; elsewhere (project null) they are reached over
    /// net.tcp on the given host.
    /// </summary>
    public static class EtsServiceFactory
    {
        private static Project s_project;

        public static void SetEtsProject(Project project)
        {
            s_project = project;
        }

        /// <param name="local">creates the service on the project</param>
        /// <param name="serviceUri">the service's address, {0} standing for the host</param>
        internal static T Create<T>(Func<Project, T> local, string serviceUri, string host)
        {
            Project project = s_project;
            if (project != null)
            {
                return local(project);
            }
            var binding = new NetTcpBinding { SendTimeout = TimeSpan.FromMinutes(5) };
            return new ChannelFactory<T>(binding, string.Format(serviceUri, host)).CreateChannel();
        }
    }

    public static class EtsProjectManagerFactory
    {
        public static IEtsProjectManager Create(string host = "localhost") =>
            EtsServiceFactory.Create<IEtsProjectManager>(project => new EtsProjectManager(project, false), EtsProjectManager.SERVICE_URI, host);
    }

    public static class EtsRuntimeNetworkFactory
    {
        public static IEtsRuntimeNetwork Create(string host = "localhost") =>
            EtsServiceFactory.Create<IEtsRuntimeNetwork>(project => new EtsRuntimeNetwork(project, false), EtsRuntimeNetwork.SERVICE_URI, host);
    }
}
