/*
 * Runs BOSServerMain as a Windows service: Main passes one instance to the service control
 * manager, OnStart creates and starts the server, and both stop and system shutdown go through
 * StopServer.
 */
using BOSServer;
using System;
using System.Security.Permissions;
using System.ServiceProcess;

namespace BOSServerServiceWin
{
    public partial class BOSService : ServiceBase
    {
        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.ControlAppDomain)]
        public BOSService()
        {
            ServiceName = "RenriLia bOS Service";
            CanPauseAndContinue = false;
            CanHandleSessionChangeEvent = false;
            // With CanShutdown set, OnShutdown is called at system shutdown, so the server is
            // stopped there too.
            CanShutdown = true;
            CanStop = true;
            CanHandlePowerEvent = false;
        }

        [STAThread]
        public static void Main()
        {
            ServiceBase.Run(new BOSService());
        }

        protected override void OnStart(string[] args)
        {
            mCMServer = new BOSServerMain();

            mCMServer.Start();
        }

        protected override void OnStop()
        {
            StopServer();
        }

        protected override void OnShutdown()
        {
            StopServer();
        }

        void StopServer()
        {
            // The null check and reset make a second stop, or a stop before any start, do nothing.
            if (mCMServer != null)
            {
                mCMServer.Stop();
                mCMServer = null;
            }
        }
    }
}
