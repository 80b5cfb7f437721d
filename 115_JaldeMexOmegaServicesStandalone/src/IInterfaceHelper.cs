/*
 * Declares the contract for the component that holds and checks the user's selected CYTEZA connection
 * interface, exposes the IFalconHelper used for device work, and raises events when the selection
 * changes or a test completes; Init comes before use and OnClose when the form closes.
 */
using System;
using Cyteza.Falcon;
using Cyteza.Falcon.Configuration;
using Cyteza.Falcon.KnxnetIp;
using Cyteza.Falcon.Sdk;
using NLog;
using JaldeMex.Omega.Services.Standalone.EtsManagement;
using JaldeMex.Omega.Services.Standalone.Helper;
using JaldeMex.Omega.Services.Standalone.Properties;

namespace JaldeMex.Omega.Services.Standalone
{
    public interface IInterfaceHelper
    {
        IFalconHelper FalconHelper { get; }

        bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets selected interface.
        /// </summary>
        DisplayConnectionInterface SelectedInterface { get; set; }
        
        /// <summary>
        /// Event raised when selected interface is changed.
        /// </summary>
        event EventHandler SelectedInterfaceChanged;

        event EventHandler<TestResultEventArgs> TestCompleted;

        /// <summary>
        /// Initializes the helper.
        /// </summary>
        void Init();

        /// <summary>
        /// On form closed.
        /// </summary>
        void OnClose();

        DisplayConnectionInterfaceManager GetDisplayConnectionInterfaceManager();

        CytezaBus GetBusFromInterface();

        /// <summary>
        /// Reports the check's outcome and its message through out parameters rather than a return
        /// value or an exception.
        /// </summary>
        void CheckSelectedInterface(out bool result, out string message);

        void RegisterVpnInterfaceProvider(IVpnInterfaceProvider provider);
    }
}
