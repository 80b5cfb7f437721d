/*
 * Reports an exception that a screen caught: logs it and shows its message to the user through
 * the registered dialog service (when there is one).
 */
using System;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Infrastructure;
using NLog;

namespace JaldeMex.Omega.Services
{
    public static class ExceptionHandler
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        public static void HandleException(Exception exception)
        {
            logger.Error(exception);
            var dialogService = DIHelper.GetService<IDialogService>() as IDialogService;
            dialogService?.ShowDialog(exception.Message, true, exception.GetType().Name, DialogServiceButtons.OK, DialogServiceIcon.Error);
        }
    }
}
