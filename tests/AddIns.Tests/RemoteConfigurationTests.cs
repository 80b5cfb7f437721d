using System.ServiceModel;
using System.Threading.Tasks;
using Welsaria.Omega.Core.Configuration.Ets;
using Welsaria.Omega.Core.Configuration.Ets.App;
using Xunit;

namespace AddIns.Tests
{
    /// <summary>
    /// The design application's side reaching the project manager over net.tcp: the add-in's server
    /// (058's RemotingServer) serves the manager on the project, the client comes from the factory.
    /// </summary>
    [Collection("EtsServiceFactory")]
    public class RemoteConfigurationTests
    {
        /// <summary>
        /// Under Mono the host opens and the client channel is made, but a call of a task-based
        /// operation never returns (Mono's service model does not carry them): Windows only.
        /// </summary>
        [SkippableFact]
        public async Task ClientAddsDeviceThroughTheServerAndReceivesTypedFaults()
        {
            Skip.If(System.Type.GetType("Mono.Runtime") != null, "task-based service operations do not complete under Mono");
            var project = ProjectManagerTests.OpenSite();
            using (var server = new RemotingServer(typeof(IEtsProjectManager), ProjectManagerTests.LocalManager(project), "net.tcp://localhost:8879/ProjectManagerService"))
            {
                server.Start();
                IEtsProjectManager client = EtsProjectManagerFactory.Create("localhost");

                Assert.True(await client.IsAvailableAsync());
                await client.AddDeviceAsync("d1", ProjectManagerTests.H2P, null, "Remote device", 0x11, "TP", 9, null, null, false);
                Assert.Equal("1.1.9", Assert.Single(project.DefaultInstallation.AllDevices).IndividualAddressString);

                var fault = await Assert.ThrowsAsync<FaultException<DeviceNotFoundException>>(() => client.SetParameterAsync("nope", "P-Delay", "1"));
                Assert.Equal("nope", fault.Detail.Id);
                ((ICommunicationObject)client).Abort();
                server.Stop();
            }
        }
    }
}
