using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using JaldeMex.jalneTix;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Controls.Helpers;
using JaldeMex.Omega.Common.Controls.OmegaProduct;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.CommonProtocol;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Configuration.ControllerEnvironment;
using JaldeMex.Omega.Services.Controllers;
using JaldeMex.Omega.Services.ControllerUpgrade;
using JaldeMex.Omega.Services.CytezaTopology;
using JaldeMex.Omega.Services.Standalone;
using JaldeMex.Omega.Services.Standalone.Helper;
using JaldeMex.Omega.Modules.Import;
using JaldeMex.Omega.Services.SutTracking;
using JaldeMex.Omega.UI.Design.Bom.Report;
using JaldeMex.Omega.UI.Services.Standalone;
using JaldeMex.Omega.Zigbee.ConnectionInfo;
using JaldeMex.Omega.Zigbee.ZigbeeHttp;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets;
using JaldeMex.Omega.UI.Dali.Cyteza;
using Xunit;
using DIHelper = JaldeMex.Omega.Infrastructure.DIHelper;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DesignApp.Tests
{
    public class CompositionRootTests
    {
        /// <summary>
        /// Each interface that a built part asks DIHelper for resolves, after the application's
        /// registrations, to that part's implementation.
        /// </summary>
        [Fact]
        public void EveryResolvedServiceGetsThePartsImplementation()
        {
            TestEnvironment.Init();

            AssertImplementation<IConfigSettings, ConfigSettings>();
            AssertImplementation<IDialogService, DialogService>();
            AssertImplementation<IControllerEnvironmentService, ControllerEnvironmentService>();
            AssertImplementation<IProductImageHelper, ProductImageHelper>();
            AssertImplementation<IStringComparerHelper, StringComparerHelper>();
            AssertImplementation<ITreeHelper, TreeHelper>();
            AssertImplementation<IProductParameterHelper, ProductParameterHelper>();
            AssertImplementation<IDefaultPathHelper, DefaultPathHelper>();
            AssertImplementation<IDeviceHelper, DeviceHelper>();
            AssertImplementation<IControllerManager, ControllerManager>();
            AssertImplementation<ICytezaTopologyManager, CytezaTopologyManager>();
            AssertImplementation<IControllerFirmwareImage, ControllerFirmwareImage>();
            AssertImplementation<IRemoteTrackingService, SutTrackingService>();
            AssertImplementation<ICytezaHelper, CytezaHelper>();
            AssertImplementation<IInterfaceHelper, InterfaceHelper>();
            AssertImplementation<IInterfaceUIHelper, InterfaceUIHelper>();
            AssertImplementation<IZigbeeConnectionInfo, ZigbeeConnectionInfo>();
            AssertImplementation<IZigbeeHttpClient, ZigbeeHttpClient>();
            AssertImplementation<IZigbeeWebSocketsClient, ZigbeeWebSocketsClient>();
            AssertImplementation<IDaliCytezaHelperManager, DaliCytezaHelperManager>();
            AssertImplementation<IUserGuideNavigator, UserGuideNavigator>();
            AssertImplementation<IImport, Import>();
            AssertImplementation<IReportCreatorHelper, ReportCreatorHelper>();
            // The older home of DIHelper, which most parts import, reads the same registrations.
            Assert.Same(DIHelper.GetRequiredService<IDialogService>(), JaldeMex.Omega.Configuration.DIHelper.GetRequiredService<IDialogService>());
        }

        /// <summary>
        /// Resolves the service and checks its class. A class with WPF fields does not load under
        /// Mono: for it the registration itself must name the implementation.
        /// </summary>
        private static void AssertImplementation<TService, TImplementation>()
        {
            object service;
            try
            {
                service = DIHelper.GetRequiredService<TService>();
            }
            catch (Exception e) when (e is TypeLoadException || e is BadImageFormatException)
            {
                var services = (IServiceCollection)typeof(DIHelper)
                    .GetProperty("Services", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                Assert.Equal(typeof(TImplementation), services.Last(d => d.ServiceType == typeof(TService)).ImplementationType);
                return;
            }
            Assert.IsType<TImplementation>(service);
        }
    }

    /// <summary>
    /// Points the per-user folders at a temporary directory and registers the services as the
    /// application's start does.
    /// </summary>
    internal static class TestEnvironment
    {
        private static bool ready;

        public static void Init()
        {
            if (ready) return;
            string root = Path.Combine(Path.GetTempPath(), "designapp-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("HOME", root);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(root, "data"));
            Directory.CreateDirectory(root);
            CompositionRoot.RegisterServices();
            ready = true;
        }
    }
}
