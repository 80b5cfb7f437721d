/*
 * Where the engineering program's services come from: inside the program, once the add-in has set
 * the open project, they work on it directly; elsewhere (project null) they are reached over net.tcp
 * on the given host, where the add-in serves them.
 */
using System;
using System.ServiceModel;

namespace Welsaria.Omega.Core.Configuration.Ets
{
    public static class EtsServiceFactory
    {
        private static object s_project;

        public static void SetEtsProject(object project)
        {
            s_project = project;
        }

        /// <param name="serviceUri">the service's address, {0} standing for the host</param>
        internal static T Create<T>(string serviceUri, string host)
        {
            if (s_project != null)
            {
                throw new InvalidOperationException("The services on the open project are made by the add-in.");
            }
            var binding = new NetTcpBinding { SendTimeout = TimeSpan.FromMinutes(5) };
            return new ChannelFactory<T>(binding, string.Format(serviceUri, host)).CreateChannel();
        }
    }

    public static class EtsRuntimeNetworkFactory
    {
        public const string SERVICE_URI = "net.tcp://{0}:8880/RuntimeNetworkService";

        public static IEtsRuntimeNetwork Create(string host = "localhost") =>
            EtsServiceFactory.Create<IEtsRuntimeNetwork>(SERVICE_URI, host);
    }
}
