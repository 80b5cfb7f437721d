/*
 * Lets a screen flush the application's pending rendering and layout work before it goes on.
 */
namespace JaldeMex.Omega.Common.Toolkit
{
    public static class ApplicationExtensions
    {
        /// <summary>
        /// Lets the dispatcher of the application run the work queued so far (rendering, layout)
        /// before returning.
        /// </summary>
        public static void DoEvents(this System.Windows.Application application)
        {
            application.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new System.Action(() => { }));
        }
    }
}
