/*
 * Handles an unhandled exception by logging it and then doing all user-facing recovery on the UI
 * dispatcher thread. An InvalidProjectException or EmptyProjectException carries project metadata:
 * its dialog names the project, and the project is then tagged as corrupted and closed. Any other
 * exception only gets a generic crash dialog, and the application keeps running. If the recovery
 * itself throws, that second failure is logged, a crash-in-crash dialog is shown, KillETS is
 * called and the application shuts down.
 */
using NLog;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.Services.Resources;
using JaldeMex.Omega.Services.Standalone.EtsManagement;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace JaldeMex.Omega.UI.Services.Standalone
{
    public class CytezaLiteCrashExceptionHandler
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Accepts null. Logging then omits the exception, and the recovery takes the
        /// generic-dialog branch because null fails both type checks.
        /// </summary>
        public static void Standalone_HandleException(Exception exception)
        {
            if (exception != null)
            {
                logger.Error(exception, "An unhandled exception occurred: {0}", exception);
            }
            else
            {
                logger.Error("An unhandled exception occurred");
            }

            // Dispatcher.Invoke is synchronous, so this method returns only after the delegate has
            // finished on the UI thread.
            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(delegate
            {
                // Clears any busy cursor override so the pointer is usable in the dialogs that
                // follow.
                Mouse.OverrideCursor = null;

                try
                {
                    if (exception is InvalidProjectException || exception is EmptyProjectException)
                    {
                        ProjectMetadata projectMetadata;
                        if (exception is InvalidProjectException)
                        {
                            projectMetadata = ((InvalidProjectException)exception).ProjectMetadata;
                        }
                        else
                        {
                            projectMetadata = ((EmptyProjectException)exception).ProjectMetadata;
                        }

                        IDialogService dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;

                        string message = string.Format(Resources_ErrorManagment.msgApplicationCrashDescription, projectMetadata.Name);
                        dialogService.ShowDialog(Resources_ErrorManagment.msgApplicationCrashWindowTitle, message, true, Resources_ErrorManagment.msgApplicationCrashHeader);

                        // Runs only after the dialog call returns. A failure here or in
                        // CloseProject falls into the catch below and ends in shutdown.
                        ProjectManagerService.TagProjectAsCorrupted(projectMetadata);
                        ProjectManagerService.CloseProject();
                    }
                    else
                    {
                        // Generic Exception Handling
                        IDialogService dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
                        dialogService.ShowDialog(Resources_ErrorManagment.msgApplicationCrashWindowTitle, Resources_ErrorManagment.msgUnhandledExceptionDescription, true, Resources_ErrorManagment.msgUnhandledExceptionHeader);
                    }
                }
                catch (Exception crashException)
                {
                    logger.Error(crashException, "An unhandled exception occurred while trying to recover from a crash : {0}", crashException);

                    IDialogService dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
                    dialogService.ShowDialog(Resources_ErrorManagment.msgApplicationCrashWindowTitle, Resources_ErrorManagment.msgApplicationCrashInCrashDescription, true, Resources_ErrorManagment.msgApplicationCrashInCrashHeader);

                    // Kill the running ETS process if any
                    EtsManager.Instance.KillETS();

                    Application.Current.Shutdown();
                }
            }));
        }
    }
}
