using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cyteza.Ets.Sdk.Network;
using Cyteza.Ets.Sdk.Project;

namespace Welsaria.Omega.Core.Configuration.Ets
{
    /// <summary>
    /// The engineering program's bus connection as a service: available when the program can open
    /// its bus interface (never in local mode).
    /// </summary>
    internal class EtsRuntimeNetwork : EtsService, IEtsRuntimeNetwork
    {
        public const string SERVICE_URI = "net.tcp://{0}:8880/RuntimeNetworkService";

        public EtsRuntimeNetwork(object project, bool localMode) : base((Project) project, localMode)
        {
            FaultProviders = new IFaultProvider[0];
        }

        protected override IEnumerable<IFaultProvider> FaultProviders { get; }

        public async Task<bool> IsAvailableAsync()
        {
            if (IsLocalMode)
            {
                return false;
            }
            try
            {
                NetworkManagement networkManagement = Project.Root.CreateNetworkManagement(null);
                if (networkManagement == null)
                {
                    return false;
                }
                await networkManagement.DisposeAsync();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
