using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using JaldeMex.Omega.AppPreferences.AppSettings;
using JaldeMex.Omega.Services.AppSettings.PreferencesView;
using JaldeMex.Omega.UI.Diagnostics.Zigbee;
using JaldeMex.Omega.Zigbee.ConnectionInfo;
using JaldeMex.Omega.Zigbee.ZigbeeHttp;
using Xunit;
using DIHelper = JaldeMex.Omega.Infrastructure.DIHelper;

namespace DesignApp.Tests
{
    /// <summary>
    /// The Zigbee gateway that the controller settings name, as the diagnostics tab reaches it, and
    /// the preferences screen's edits. (The controller, Zigbee device list and DALI gateway view
    /// models hold WPF types, which Mono cannot load; the gateway is therefore set here as the
    /// controller view model sets it.)
    /// </summary>
    public class GatewayAndPreferencesTests
    {
        [Fact]
        public async Task TheGatewayOfTheControllerSettingsIsTheOneDiagnosticsConnectsToAndListsTheDevicesOf()
        {
            TestEnvironment.Init();
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            // The controller tab writes the gateway into the application's connection settings, as
            // ControllerViewModel.UpdateZigbeeConnectionInfo does (here a local gateway without TLS).
            var gateway = (IZigbeeConnectionInfo)DIHelper.GetRequiredService<IZigbeeConnectionInfo>();
            gateway.Secure = false;
            gateway.UserName = "admin";
            gateway.UserPassword = "admin";
            gateway.Host = $"127.0.0.1:{port}";

            // Then the main window makes the diagnostics tab, which registers its view model (as
            // DiagnosticsView does, rebuilding the service provider).
            DIHelper.AddSingleton<DiagnosticsZigbeeViewModel>();
            var diagnostics = (DiagnosticsZigbeeViewModel)DIHelper.GetRequiredService<DiagnosticsZigbeeViewModel>();
            Assert.Equal($"127.0.0.1:{port}", diagnostics.Host);
            Assert.True(diagnostics.ConnectCommand.CanExecute(null));

            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            try
            {
                var answer = Task.Run(async () =>
                {
                    var context = await listener.GetContextAsync();
                    byte[] body = Encoding.UTF8.GetBytes("{\"data\":{\"devices\":[{\"ieeeaddr\":\"0x1\",\"nwkaddr\":1,\"name\":\"Hall socket\",\"model\":\"SOCKET/OUTLET/1\"}],\"time\":1669896120},\"success\":true}");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                });

                var client = (IZigbeeHttpClient)DIHelper.GetRequiredService<IZigbeeHttpClient>();
                var devices = (await client.GetDevicesAsync(CancellationToken.None)).Devices;
                await answer;

                Assert.Equal("Hall socket", devices.Single().Name);
            }
            finally
            {
                listener.Stop();
                DIHelper.Remove<DiagnosticsZigbeeViewModel>();
            }
        }

        [Fact]
        public void PreferencesEditedOnTheScreenAreSavedAndShownAgain()
        {
            TestEnvironment.Init();
            var screen = new PreferencesViewModel(new SaveLogHelper());
            screen.DefaultPreviousPreferences.Execute(null);
            screen.DownSpares.Execute(null);
            Assert.Equal(0, screen.Spares);

            screen.CompanyName = "Acme electrics";
            screen.UpSpares.Execute(null);
            screen.UpSpares.Execute(null);
            screen.SelectedGrpAddressScheme = GroupAddressScheme.Structured;
            screen.AdvancedParametersEnabled = true;

            // The next start reads the preferences file again.
            Preferences.Dispose();
            var again = new PreferencesViewModel(new SaveLogHelper());
            Assert.Equal("Acme electrics", again.CompanyName);
            Assert.Equal(10, again.Spares);
            Assert.Same(GroupAddressScheme.Structured, again.SelectedGrpAddressScheme);
            Assert.True(again.AdvancedParametersEnabled);
            Assert.Equal(10, Preferences.Instance.Infos.Spares);

            // The spares step by five up to 95 at most; restoring the defaults clears the edits.
            for (int i = 0; i < 25; i++)
                again.UpSpares.Execute(null);
            Assert.Equal(95, again.Spares);
            again.DefaultPreviousPreferences.Execute(null);
            Preferences.Dispose();
            var restored = new PreferencesViewModel(new SaveLogHelper());
            Assert.Equal(0, restored.Spares);
            Assert.Same(GroupAddressScheme.Incremental, restored.SelectedGrpAddressScheme);
            Assert.NotEqual("Acme electrics", restored.CompanyName);
        }
    }
}
