using System;
using System.Windows.Threading;
using lanleLor.Base;

namespace lanleLor
{
    /// <summary>Runs an action on the UI thread, for view models that have no IDispatcherService at hand.</summary>
    public static class DispatcherUtil
    {
        public static void Invoke(Action action, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            new DispatcherService().Invoke(action, priority);
        }
    }
}
