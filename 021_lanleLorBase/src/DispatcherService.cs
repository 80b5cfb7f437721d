/*
 * Runs actions on the WPF application dispatcher, either synchronously through Invoke or awaitably
 * through InvokeAsync; both methods make the same three-way choice of thread.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace lanleLor.Base
{
    public class DispatcherService : Interfaces.IDispatcherService
    {
        #region IDispatcherService Members

        public void Invoke(Action action, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            var dispatchObject = Application.Current;
            if (dispatchObject == null)
            {
                // Without a WPF Application, the action goes to the dispatcher of the calling
                // thread.
                Dispatcher.CurrentDispatcher.Invoke(priority, action);
                return;
            }

            var dispacher = dispatchObject.Dispatcher;
            // If the code is already on the UI thread, or there is no dispatcher, the action runs
            // inline and the priority argument is ignored.
            if (dispacher == null || dispacher.CheckAccess())
            {
                action();
                return;
            }

            dispacher.Invoke(priority, action);
        }

        public async Task InvokeAsync(Action action, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            var dispatchObject = Application.Current;
            if (dispatchObject == null)
            {
                await Dispatcher.CurrentDispatcher.InvokeAsync(action, priority);
                return;
            }

            var dispacher = dispatchObject.Dispatcher;
            // As in Invoke, an inline run finishes before the returned task completes.
            if (dispacher == null || dispacher.CheckAccess())
            {
                action();
                return;
            }

            await dispacher.InvokeAsync(action, priority);
        }

        #endregion IDispatcherService Members
    }
}
