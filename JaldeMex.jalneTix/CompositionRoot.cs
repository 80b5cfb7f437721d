/*
 * Registers, once at start, the implementation of each service that the screens and services
 * resolve through DIHelper. Every implementation is a class of the parts; a type-registered
 * service is created on its first use.
 */
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Controls.Helpers;
using JaldeMex.Omega.Common.Controls.OmegaProduct;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.CommonProtocol;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Configuration.ControllerEnvironment;
using DIHelper = JaldeMex.Omega.Infrastructure.DIHelper;
using JaldeMex.Omega.Services.Controllers;
using JaldeMex.Omega.Services.ControllerUpgrade;
using JaldeMex.Omega.Services.CytezaTopology;
using JaldeMex.Omega.Services.Standalone;
using JaldeMex.Omega.Services.Standalone.Helper;
using JaldeMex.Omega.Modules.Import;
using JaldeMex.Omega.Services.SutTracking;
using JaldeMex.Omega.UI.Design.Bom.Report;
using JaldeMex.Omega.UI.Services.Standalone;
using JaldeMex.Omega.UI.Dali.Cyteza;
using JaldeMex.Omega.Zigbee.ConnectionInfo;
using JaldeMex.Omega.Zigbee.Net;
using JaldeMex.Omega.Zigbee.ZigbeeHttp;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets;
using JaldeMex.Omega.Zigbee.UI.Controls;

namespace JaldeMex.jalneTix
{
    public static class CompositionRoot
    {
        public static void RegisterServices()
        {
            // Settings and dialogs first: most of the services below read them when created.
            DIHelper.AddSingleton<IConfigSettings, ConfigSettings>();
            DIHelper.AddSingleton<IDialogService, DialogService>();
            DIHelper.AddSingleton<IControllerEnvironmentService, ControllerEnvironmentService>();

            // Toolkit and common controls.
            DIHelper.AddSingleton<IProductImageHelper, ProductImageHelper>();
            DIHelper.AddSingleton<IStringComparerHelper, StringComparerHelper>();
            DIHelper.AddSingleton<ITreeHelper, TreeHelper>();
            DIHelper.AddSingleton<IProductParameterHelper, ProductParameterHelper>();
            DIHelper.AddSingleton<IDefaultPathHelper, DefaultPathHelper>();
            DIHelper.AddSingleton<IUserGuideNavigator, UserGuideNavigator>();
            DIHelper.AddSingleton<IDeviceHelper, DeviceHelper>();

            // Services of the project: controllers, topology, firmware, tracking.
            DIHelper.AddSingleton<IControllerManager, ControllerManager>();
            DIHelper.AddSingleton<ICytezaTopologyManager, CytezaTopologyManager>();
            DIHelper.AddSingleton<IControllerFirmwareImage, ControllerFirmwareImage>();
            DIHelper.AddSingleton<IRemoteTrackingService, SutTrackingService>();

            // Bus interfaces (the selection dialog takes the interface helper).
            DIHelper.AddSingleton<ICytezaHelper, CytezaHelper>();
            DIHelper.AddSingleton<IInterfaceHelper, InterfaceHelper>();
            DIHelper.AddSingleton<IInterfaceUIHelper, InterfaceUIHelper>();
            DIHelper.AddSingleton<IDaliCytezaHelperManager, DaliCytezaHelperManager>();

            // The Zigbee gateway: its connection settings and certificate check feed the client. The
            // settings are one instance, which outlives the rebuilds a tab's own registrations cause
            // (DiagnosticsView), so the gateway set under Panels > Controllers reaches Diagnostics.
            DIHelper.AddSingleton<IZigbeeConnectionInfo>(new ZigbeeConnectionInfo());
            DIHelper.AddSingleton<IZigbeeCertificateValidation, ZigbeeCertificateValidation>();
            DIHelper.AddSingleton<IZigbeeHttpClient, ZigbeeHttpClient>();
            DIHelper.AddSingleton<IZigbeeWebSocketsClient, ZigbeeWebSocketsClient>();

            // The design screen's picture import and report.
            DIHelper.AddSingleton<IImport, Import>();
            DIHelper.AddSingleton<IReportCreatorHelper, ReportCreatorHelper>();

            // The Zigbee screens of 056 resolve their services in markup through DISource.
            DISource.Resolver = type => DIHelper.GetRequiredService(type);
        }
    }
}
