using System;
using System.Threading;
using Cyteza.Falcon.Configuration;
using Cyteza.Falcon.Sdk;
using JaldeMex.Omega.Infrastructure;
using JaldeMex.Omega.Services.Standalone;
using JaldeMex.Omega.Services.Standalone.EtsManagement;
using JaldeMex.Omega.Services.Standalone.Helper;
using JaldeMex.Omega.UI.Services.Standalone;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Diagnostics.Tests
{
    /// <summary>
    /// The interface the user selected: the simulated USB interface of the bus stand-in. (The
    /// application's InterfaceHelper stores the selection in the open project, which does not load
    /// under Mono; the screens reach the bus only through GetBusFromInterface.)
    /// </summary>
    internal sealed class SelectedUsbInterface : IInterfaceHelper
    {
        public IFalconHelper FalconHelper => null;
        public bool Enabled { get; set; }
        public DisplayConnectionInterface SelectedInterface { get; set; }
        public event EventHandler SelectedInterfaceChanged { add { } remove { } }
        public event EventHandler<TestResultEventArgs> TestCompleted { add { } remove { } }
        public void Init() { }
        public void OnClose() { }
        public DisplayConnectionInterfaceManager GetDisplayConnectionInterfaceManager() => throw new NotSupportedException();
        public CytezaBus GetBusFromInterface() => new CytezaBus(new UsbConnectorParameters { DevicePath = "usb-sim-1", Name = "Simulated USB interface" });
        public void CheckSelectedInterface(out bool result, out string message) { result = true; message = null; }
        public void RegisterVpnInterfaceProvider(IVpnInterfaceProvider provider) { }
    }

    internal static class BusTestEnvironment
    {
        private static int ready;

        /// <summary>
        /// Registers what the composition root registers for the bus screens.
        /// </summary>
        public static void Init()
        {
            if (Interlocked.Exchange(ref ready, 1) == 1) return;
            DIHelper.AddSingleton<IInterfaceHelper>(new SelectedUsbInterface());
            DIHelper.AddSingleton<ICytezaHelper, CytezaHelper>();
            DIHelper.AddSingleton<IInterfaceUIHelper, InterfaceUIHelper>();
        }
    }
}
